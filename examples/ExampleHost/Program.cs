// Example host: does the host's part and no more. It shows the viewer in a window, creates the
// plug-in, sets the settings the run needs, attaches the viewer, prints states, errors and the scans
// it gets back, and takes what a run varies from its command line (README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DentalBaseDotNet;
using DentalConfig;
using DentalScanner;
using DentalScannerPRIDENEX;
using Scanner = DentalScannerPRIDENEX.DentalScannerPRIDENEX;

internal static class Program
{
	/// <summary>
	/// Filled once from the command line and read only through Option; a name given twice keeps its
	/// last value.
	/// </summary>
	private static readonly Dictionary<string, string> s_options = new Dictionary<string, string>();

	/// <summary>
	/// Returns the fallback when the name was not given, so with the default null a caller can test
	/// != null to see whether an option was passed at all.
	/// </summary>
	private static string Option(string name, string otherwise = null) => s_options.TryGetValue(name, out string value) ? value : otherwise;

	[STAThread]
	private static int Main(string[] args)
	{
		// Arguments are taken as name/value pairs, and a last argument with no value after it is
		// ignored. For example "--kind Preparation --teeth 11,12" gives kind=Preparation and
		// teeth=11,12. Leading dashes are stripped, so "-kind" and "--kind" are the same name.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			s_options[args[i].TrimStart('-')] = args[i + 1];
		}

		// The settings a run needs: a machine folder with its calibration file, the scanner's name,
		// and any setting given as --set Name=Value[;Name=Value].
		string machines = Option("machines", Path.Combine(Path.GetTempPath(), "PridenexExample", "Machines")) + Path.DirectorySeparatorChar;
		string scannerName = Option("scanner-name", "PRIDENEX-1");
		// The folder is named after the scanner and placed under the machines folder. The
		// separator added to machines above lets the name be joined with a plain +.
		Directory.CreateDirectory(machines + scannerName);
		string calibration = Path.Combine(machines + scannerName, "calibration.dat");
		File.WriteAllText(calibration, "calibration");
		// Moves the calibration file's write time back by the given number of days. For example
		// "--calibration-age-days 30" dates it 30 days ago, and the calibration check printed at
		// Ready then sees an old file. A value that is not a number makes double.Parse throw
		// before the window opens.
		File.SetLastWriteTime(calibration, DateTime.Now.AddDays(-double.Parse(Option("calibration-age-days", "0"))));
		// The settings are a static object of the plug-in class and are written here, before Shown
		// creates the plug-in.
		DentalScannerSettingsProviderPRIDENEX settings = Scanner.ScannerSettings;
		settings.DentalScanner_PRIDENEX_Directory = machines;
		settings.DentalScanner_PRIDENEX_ScannerName = scannerName;
		// Each Name=Value pair sets the public field of that name by reflection, converted to the
		// field's type; for example "DentalScanner_PRIDENEX_InitTimeoutSeconds=0". A name that
		// matches no field, or a pair without '=', throws and ends the run.
		foreach (string assignment in Option("set", "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] pair = assignment.Split('=');
			var field = settings.GetType().GetField(pair[0]);
			field.SetValue(settings, Convert.ChangeType(pair[1], field.FieldType));
		}
		if (Option("user-settings") != null)
		{
			ConfigBase.ApplicationSettings.UserSettingsFileFullName = Option("user-settings");
		}
		// The user's answers to the dialogs, in order.
		foreach (string answer in Option("answers", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			// Each number is the index of the button chosen in one dialog, and the dialogs consume
			// the queue in the order they appear.
			MultiMessageBoxMoveable.Answers.Enqueue(int.Parse(answer));
		}

		Form form = new Form { Text = "Example host", Width = 640, Height = 480 };
		Viewer viewer = new Viewer { Dock = DockStyle.Fill };
		form.Controls.Add(viewer);
		// Null until Shown runs, which is why FormClosed disposes it with ?.
		Scanner scanner = null;
		// Makes only the first entry into Ready start a scan, even if the state comes back to
		// Ready later.
		bool scanStarted = false;
		// The plug-in is created only once the window is shown. All three events are subscribed
		// before InitializeScannerViewer so that the first state changes it causes are printed
		// too.
		form.Shown += (s, e) =>
		{
			scanner = new Scanner();
			Console.WriteLine($"plug-in: {scanner.DisplayName}, {scanner.ScannerType}, volume {scanner.ScanVolume}, point size {scanner.PointCloudRenderingSize}");
			scanner.DentalScannerError += (error, context) => Console.WriteLine("error: " + error.Message);
			scanner.DentalScannerStateChanged += (sender, args2) =>
			{
				Console.WriteLine("state: " + scanner.State);
				if (scanner.State == ScannerState.Ready && !scanStarted)
				{
					scanStarted = true;
					Console.WriteLine("calibration: " + scanner.CalibrationCheck());
					StartScan(form, viewer, scanner);
				}
				else if (scanner.State == ScannerState.Error_Internal)
				{
					// Closing the form on an internal error also disposes the plug-in through
					// FormClosed.
					form.Close();
				}
			};
			scanner.DentalScannerScanFinished += description => Finished(form, viewer, scanner);
			scanner.InitializeScannerViewer(viewer);
		};
		form.FormClosed += (s, e) => scanner?.Dispose();
		Application.Run(form);
		return 0;
	}

	private static void StartScan(Form form, Viewer viewer, Scanner scanner)
	{
		// Without --kind the run only brings the scanner up to Ready and then closes.
		if (Option("kind") == null)
		{
			form.Close();
			return;
		}
		// The kind must match an enum name exactly or Enum.Parse throws. The teeth default to
		// "11", and "11,12" becomes the list [11, 12].
		DentalScanDescription description = new DentalScanDescription
		{
			ScanModelType = (ScanModelType)Enum.Parse(typeof(ScanModelType), Option("kind")),
			TeethNumbers = Option("teeth", "11").Split(',').Select(int.Parse).ToList()
		};
		// Set just before DoScan. Without --simulated-pin the value is null, which removes the
		// variable.
		Environment.SetEnvironmentVariable("PRIDENEX_SIMULATED_PIN_TYPE", Option("simulated-pin"));
		Console.WriteLine($"scan: {description.ScanModelType} of teeth {string.Join(",", description.TeethNumbers)}");
		scanner.DoScan(description);
		if (Option("stop-after-ms") != null)
		{
			// This is the Windows Forms timer, so Tick runs on the UI thread and StopScan is
			// called there. Stop comes first so the timer fires only once.
			Timer stop = new Timer { Interval = int.Parse(Option("stop-after-ms")) };
			stop.Tick += (s, e) =>
			{
				stop.Stop();
				Console.WriteLine("stop");
				scanner.StopScan();
			};
			stop.Start();
		}
	}

	/// <summary>
	/// The order is fixed: print the scans, optionally delete one through its context menu,
	/// optionally discard, then close.
	/// </summary>
	private static void Finished(Form form, Viewer viewer, Scanner scanner)
	{
		Console.WriteLine("finished");
		PrintScans(scanner);
		if (Option("delete") != null)
		{
			// --delete is a zero-based index into the current scans, and an index out of range
			// throws. Items[0] is the first item the plug-in adds to the menu for that scan.
			ViewerObject scan = scanner.CurrentRawModels[int.Parse(Option("delete"))];
			ToolStripItem item = viewer.OpenContextMenu(new ObjectPartInfo(scan)).Items[0];
			Console.WriteLine("context menu: " + item.Text);
			item.PerformClick();
			PrintScans(scanner);
		}
		if (Option("discard") != null)
		{
			Console.WriteLine("discard");
			scanner.DiscardScan();
			PrintScans(scanner);
		}
		form.Close();
	}

	private static void PrintScans(Scanner scanner)
	{
		Console.WriteLine($"scans: {scanner.CurrentRawModels.Count}, box {scanner.CurrentModelScanBox}");
		foreach (ViewerObject scan in scanner.CurrentRawModels)
		{
			Console.WriteLine($"  {scan.Name}: {scan.Vertices.Count} points, box {scan.BoundingBox}");
		}
	}
}
