/*
 * Tests the plug-in's parts one at a time, mostly through reflection. The job queue rules are
 * checked by planting a list of ScanJob objects into m_jobsToDo and calling its private methods by
 * name; ScanJob's bookkeeping and cloning are tested directly; then come the stylus turnover, the
 * viewer helpers and the exception types. Dialog answers are queued with TestHost.Answer before
 * the call that shows the dialog.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DentalBaseDotNet;
using DentalScanner;
using Xunit;

namespace DentalScannerPRIDENEX.Tests
{
	public class PartsTests
	{
		/// <summary>
		/// Builds a job and sets its private pick-point flag by reflection, so a test can choose
		/// whether the job counts as having its pick points.
		/// </summary>
		private static ScanJob Job(bool pickPointsTaken = false, bool needToScan = false)
		{
			ScanJob job = new ScanJob(false) { NeedToScan = needToScan };
			typeof(ScanJob).GetField("m_pickPointsTaken", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(job, pickPointsTaken);
			return job;
		}

		[Fact]
		public void JobQueueRules()
		{
			using (TestHost host = new TestHost())
			{
				DentalScannerPRIDENEX scanner = host.Scanner;
				List<ScanJob> jobs = new List<ScanJob> { Job(), Job(), Job() };
				// The scanner holds this same list object, so the later Clear, AddRange and Add
				// calls on jobs are seen by its methods without planting the list again.
				typeof(DentalScannerPRIDENEX).GetField("m_jobsToDo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(scanner, jobs);

				// "Scan now" is offered before any pick point, never on the last job.
				Assert.True((bool)TestHost.Call(scanner, "CheckIfToShowScanNowOption", jobs[0]));
				Assert.False((bool)TestHost.Call(scanner, "CheckIfToShowScanNowOption", jobs[2]));
				jobs[0].NeedToScan = true;
				jobs[1] = Job(true);
				// Once the first job is marked to scan and a later job already has its pick
				// points, the option is no longer offered.
				Assert.False((bool)TestHost.Call(scanner, "CheckIfToShowScanNowOption", jobs[0]));
				jobs[0].NeedToScan = false;

				// Marks every job up to and including the given one. With three jobs and the
				// second passed, that gives [true, true, false].
				TestHost.Call(scanner, "SetToScanUpTo", jobs[1]);
				Assert.Equal(new[] { true, true, false }, jobs.Select(job => job.NeedToScan).ToArray());

				// Every job has its pick points and none is marked: nothing qualifies.
				jobs.Clear();
				jobs.AddRange(new[] { Job(true), Job(true) });
				// The console is captured before the call so that the error text written on the
				// way to the cancel can be checked.
				var output = TestHost.CaptureConsole();
				Assert.Throws<ScannerUserCancelException>(() => TestHost.Call(scanner, "GetHighestPriorityJob"));
				Assert.Contains("pridenexGetHighestPriorityJobError", output.ToString());
				// With no job qualifying, this marks all jobs to scan, after which the first job
				// is chosen.
				TestHost.Call(scanner, "CheckIfNeedToScanNeedsActivation");
				Assert.True(jobs.All(job => job.NeedToScan));
				Assert.Same(jobs[0], TestHost.Call(scanner, "GetHighestPriorityJob"));

				ScanJob first = jobs[0];
				jobs.Add(Job());
				// Leaves only the jobs before the given one: of three jobs with the second passed,
				// only the first remains.
				TestHost.Call(scanner, "StopAskingForExtraJobs", jobs[1]);
				Assert.Equal(new[] { first }, jobs.ToArray());

				// The only job asks for an extra job and the user says no: the queue empties and the run ends.
				ScanJob only = new ScanJob(false) { m_Scanner = scanner };
				only.SetExtraJobQuery("another?", "icon.Picture");
				jobs.Clear();
				jobs.Add(only);
				TestHost.Answer(1);
				TestHost.Call(scanner, "DoJobs");
				Assert.Empty(jobs);
			}
		}

		[Fact]
		public void ScanJobBookkeeping()
		{
			using (TestHost host = new TestHost())
			{
				host.AttachAndWaitUntilReady();
				ScanJob job = new ScanJob(false) { m_Scanner = host.Scanner, NeedToScan = true };
				List<string> texts = new List<string> { "first" };
				List<int> teeth = new List<int> { 11 };
				job.SetTextToShowForPickPoints(texts);
				job.SetTeethNumber(teeth);
				texts.Add("second");
				teeth.Add(12);
				// The text list is kept by reference, so an item added afterwards is seen (count
				// 2). The teeth list is copied, so 12 is not.
				Assert.Equal(2, TestHost.Field<List<string>>(job, "m_textToShowForPickPoints").Count);
				Assert.Equal(new[] { 11 }, TestHost.Field<List<int>>(job, "m_teethNumber").ToArray());

				job.SetExtraJobQuery("another?", "icon.Picture");
				// Answer 1 gives false and answer 0 gives true, taken in that order by the two
				// calls.
				TestHost.Answer(1, 0);
				Assert.False(job.AskIfAnExtraJobRequired());
				Assert.True(job.AskIfAnExtraJobRequired());

				ScanJob clone = job.CloneJob();
				// The clone keeps ExtraJobRequired and NeedToScan but starts as neither done nor
				// with pick points. It still shares the text list with the original.
				Assert.True(clone.ExtraJobRequired && clone.NeedToScan && !clone.JobDone() && !clone.PickPointsTaken());
				Assert.Same(texts, TestHost.Field<List<string>>(clone, "m_textToShowForPickPoints"));

				SphereObject marker = TestHost.OnUi(() => host.Scanner.AddSphereToViewer(1, 2, 3));
				TestHost.Field<List<ViewerObject>>(job, "m_jobViewerObjects").Add(marker);
				// Disposing the job removes the viewer objects it holds from the viewer and
				// disposes them.
				job.Dispose();
				Assert.DoesNotContain(marker, host.Viewer.Objects);
				Assert.True(marker.IsDisposedViewerObject);
			}
		}

		[Fact]
		public void StylusTurnsOverAndFollowsTheScanIdentifier()
		{
			using (TestHost host = new TestHost())
			{
				host.AttachAndWaitUntilReady();
				DentalScannerPRIDENEX scanner = host.Scanner;
				Assert.False(scanner.IsTurnedOver());
				scanner.Turnover();
				Assert.True(scanner.IsTurnedOver());
				// Turnover toggles the stylus and moves m_ScanIdentifier from 0 to 2 and back to
				// 0.
				Assert.Equal(2, TestHost.Field<int>(scanner, "m_ScanIdentifier"));
				scanner.Turnover();
				Assert.Equal(0, TestHost.Field<int>(scanner, "m_ScanIdentifier"));

				scanner.ScanIdentifier(scanner.GetScanCapMeasureScanID());
				Assert.True(scanner.IsTurnedOver());
				// The sphere radius follows the scan identifier: 2.0 with the scan cap measure ID
				// and 1.0 with ID 1, whereas right after attach it is 0.5, as the next test shows.
				Assert.Equal(2.0, scanner.AddSphereToViewer(0, 0, 0).Radius);
				scanner.ScanIdentifier(1);
				Assert.False(scanner.IsTurnedOver());
				Assert.Equal(1.0, scanner.AddSphereToViewer(0, 0, 0).Radius);
			}
		}

		[Fact]
		public void ViewerHelpersAddVisibleObjects()
		{
			using (TestHost host = new TestHost())
			{
				host.AttachAndWaitUntilReady();
				SphereObject sphere = TestHost.OnUi(() => host.Scanner.AddSphereToViewer(1, 2, 3));
				Assert.Equal(Color.Red.ToArgb(), sphere.ColorAmbient.ToArgb());
				Assert.Equal(0.5, sphere.Radius);
				Assert.Equal(3, sphere.Center.Z);
				SplineCurveDrawingInterface spline = TestHost.OnUi(() => host.Scanner.AddSplinesToViewer(Color.Blue));
				Assert.True(spline.IsAddedToViewer && spline.Visible);
				Assert.Equal(Color.Blue, spline.ColorOfLine);
				Assert.Contains(sphere, host.Viewer.Objects);
				Assert.Contains(spline, host.Viewer.Objects);
			}
		}

		[Fact]
		public void ExceptionsCarryTheirErrorOrText()
		{
			// Without an argument the exception carries InternalPluginError.
			Assert.Equal(ScannerControllerError.InternalPluginError, new PRIDENEXPluginException().ControllerError);
			Assert.Equal(ScannerControllerError.RepositionError, new PRIDENEXPluginException(ScannerControllerError.RepositionError).ControllerError);
			Assert.Equal("broken", new PRIDENEXInternalLogicException("broken").Message);
		}
	}
}
