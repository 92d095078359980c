/*
 * Simulates the host application for the scanner plug-in tests. One shared STA thread runs a
 * WinForms message loop, and every plug-in and viewer call is sent to it through OnUi. Each
 * TestHost makes a new temporary machine folder, resets the static scanner settings to their
 * defaults and records the plug-in's state, error and finish events in lock-guarded lists. Tests
 * queue message box answers with Answer, call Attach or Scan, poll those lists with WaitUntil and
 * dispose the host to release the plug-in and viewer on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DentalBaseDotNet;
using DentalConfig;
using DentalScanner;
using Xunit;
using Scanner = DentalScannerPRIDENEX.DentalScannerPRIDENEX;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DentalScannerPRIDENEX.Tests
{
	/// <summary>
	/// Plays the host as the example does: a WinForms thread with the viewer, the plug-in created
	/// there, a machine folder with its calibration file, and the settings a run needs.
	/// </summary>
	internal sealed class TestHost : IDisposable
	{
		/// <summary>
		/// The GUID gives each host its own folder, and the trailing separator lets later code
		/// build paths as Machines + name.
		/// </summary>
		public readonly string Machines = Path.Combine(Path.GetTempPath(), "pridenex-tests", Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

		/// <summary>
		/// The event handlers fill these lists and tests read them, so every access locks the list
		/// itself.
		/// </summary>
		public readonly List<ScannerState> States = new List<ScannerState>();

		public readonly List<Exception> Errors = new List<Exception>();

		public readonly List<DentalScanDescription> Finished = new List<DentalScanDescription>();

		public Viewer Viewer;

		public Scanner Scanner;

		/// <summary>
		/// The host's UI thread, one for the whole run, and a control to reach it.
		/// </summary>
		private static readonly Control s_ui = StartUiThread();

		/// <summary>
		/// The control is created and its handle forced before the event is set, so Invoke is
		/// usable as soon as this returns. The background flag keeps the thread from holding the
		/// process open.
		/// </summary>
		private static Control StartUiThread()
		{
			Control control = null;
			ManualResetEventSlim created = new ManualResetEventSlim();
			Thread thread = new Thread(() =>
			{
				control = new Control();
				control.CreateControl();
				created.Set();
				Application.Run();
			}) { IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			created.Wait();
			return control;
		}

		public TestHost(string scannerName = "PRIDENEX-T")
		{
			// Drops answers left queued by an earlier test, so message boxes here only see answers
			// this test queues.
			while (MultiMessageBoxMoveable.Answers.TryDequeue(out _))
			{
			}
			Environment.SetEnvironmentVariable("PRIDENEX_SIMULATED_PIN_TYPE", null);
			Environment.SetEnvironmentVariable("PRIDENEX_SIMULATED_FAILURES", null);
			Directory.CreateDirectory(Machines + scannerName);
			File.WriteAllText(Path.Combine(Machines + scannerName, "calibration.dat"), "");
			// The settings are static and shared between hosts, so every public field is copied
			// from a freshly built provider to undo changes made by earlier tests.
			foreach (FieldInfo field in typeof(DentalScannerSettingsProviderPRIDENEX).GetFields())
			{
				field.SetValue(Settings, field.GetValue(new DentalScannerSettingsProviderPRIDENEX()));
			}
			Settings.DentalScanner_PRIDENEX_Directory = Machines;
			Settings.DentalScanner_PRIDENEX_ScannerName = scannerName;
			ConfigBase.ApplicationSettings.UserSettingsFileFullName = Machines + "user-settings.xml";

			// The plug-in and viewer are created on the UI thread so that later OnUi calls reach
			// them on the thread that owns them.
			OnUi(() =>
			{
				Viewer = new Viewer();
				Scanner = new Scanner();
				Scanner.DentalScannerStateChanged += (s, e) => Record(States, Scanner.State);
				Scanner.DentalScannerError += (error, context) => Record(Errors, error);
				Scanner.DentalScannerScanFinished += description => Record(Finished, description);
			});
		}

		public static DentalScannerSettingsProviderPRIDENEX Settings => Scanner.ScannerSettings;

		private static void Record<T>(List<T> list, T item)
		{
			lock (list)
			{
				list.Add(item);
			}
		}

		/// <summary>
		/// Invoke blocks until the delegate has run on the UI thread, and it returns the delegate's
		/// result.
		/// </summary>
		public static T OnUi<T>(Func<T> f) => (T)s_ui.Invoke(f);

		public static void OnUi(Action a) => s_ui.Invoke(a);

		/// <summary>
		/// What the message boxes print from here on.
		/// </summary>
		public static StringWriter CaptureConsole()
		{
			StringWriter output = new StringWriter();
			Console.SetOut(TextWriter.Synchronized(output));
			return output;
		}

		public static void Answer(params int[] answers)
		{
			foreach (int answer in answers)
			{
				MultiMessageBoxMoveable.Answers.Enqueue(answer);
			}
		}

		/// <summary>
		/// Polls every 20 ms. The final check runs the condition once more, so a condition that
		/// becomes true at the deadline still passes.
		/// </summary>
		public static void WaitUntil(Func<bool> condition, int milliseconds = 15000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!condition() && DateTime.Now < end)
			{
				Thread.Sleep(20);
			}
			Assert.True(condition(), "timed out");
		}

		public void Attach() => OnUi(() => Scanner.InitializeScannerViewer(Viewer));

		public void AttachAndWaitUntilReady()
		{
			Attach();
			WaitUntil(() => { lock (States) { return States.Contains(ScannerState.Ready); } });
		}

		/// <summary>
		/// The host's scan request, waited for until its finish event.
		/// </summary>
		public DentalScanDescription Scan(ScanModelType kind, params int[] teeth)
		{
			DentalScanDescription description = new DentalScanDescription { ScanModelType = kind, TeethNumbers = new List<int>(teeth) };
			Assert.True(OnUi(() => Scanner.DoScan(description)));
			// Waits up to 30 s, twice the default wait, for this same description to be raised by
			// the finish event.
			WaitUntil(() => { lock (Finished) { return Finished.Contains(description); } }, 30000);
			return description;
		}

		/// <summary>
		/// Calls one of the plug-in's private members, as the code around it does.
		/// </summary>
		public static object Call(object target, string method, params object[] args)
		{
			try
			{
				return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// Rethrows the member's own exception instead of the reflection wrapper, so tests
				// can assert on its type.
				throw e.InnerException;
			}
		}

		public static T Field<T>(object target, string field) => (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);

		public void Dispose()
		{
			OnUi(() =>
			{
				Scanner.Dispose();
				Viewer.Dispose();
			});
		}
	}
}
