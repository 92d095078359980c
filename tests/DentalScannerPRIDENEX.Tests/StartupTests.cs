/*
 * Drives the plug-in's startup into each failure and checks the error it reports, then covers the
 * install drive token, the calibration file's age and the execute control. AssertStartupFails
 * attaches, waits for Error_Internal and a single reported error, and checks that the message
 * carries the controller error code and that the scanner no longer reports itself present. Each
 * failure comes from one input: the TestHost argument, a scanner name with no machine folder, or a
 * zero init timeout.
 */
using System;
using System.IO;
using System.Linq;
using DentalScanner;
using Xunit;

namespace DentalScannerPRIDENEX.Tests
{
	public class StartupTests
	{
		private static void AssertStartupFails(TestHost host, int errorCode)
		{
			host.Attach();
			TestHost.WaitUntil(() => host.Scanner.State == ScannerState.Error_Internal);
			TestHost.WaitUntil(() => host.Errors.Count == 1);
			// The newline after the code makes the match exact, so a code of 1 cannot match a
			// message that carries 12.
			Assert.Contains(" PRIDENEX-Error-Code: " + errorCode + Environment.NewLine, host.Errors[0].Message);
			Assert.False(host.Scanner.IsScannerPresent);
		}

		[Fact]
		public void ConnectFailureGivesTheControllerError()
		{
			using (TestHost host = new TestHost(""))
			{
				AssertStartupFails(host, (int)ScannerControllerError.ConnectionFailed);
			}
		}

		[Fact]
		public void ConfigureFailureForAMissingMachineFolder()
		{
			using (TestHost host = new TestHost())
			{
				TestHost.Settings.DentalScanner_PRIDENEX_ScannerName = "NoSuchMachine";
				AssertStartupFails(host, (int)ScannerControllerError.ConfigurationFailed);
			}
		}

		[Fact]
		public void StartupTimesOut()
		{
			using (TestHost host = new TestHost())
			{
				TestHost.Settings.DentalScanner_PRIDENEX_InitTimeoutSeconds = 0;
				AssertStartupFails(host, (int)ScannerControllerError.InitialisationTimeout);
			}
		}

		[Fact]
		public void TheInstallDriveTokenBecomesTheSystemDrive()
		{
			using (TestHost host = new TestHost())
			{
				string root = Path.GetPathRoot(host.Machines);
				// The drive root of the machine folder is replaced by the token. For example
				// C:\tmp\Machines\ becomes ?WindowsInstallDrive?tmp\Machines\, so startup reaches
				// Ready only if the token resolves to that same drive.
				TestHost.Settings.DentalScanner_PRIDENEX_Directory = "?WindowsInstallDrive?" + host.Machines.Substring(root.Length);
				host.AttachAndWaitUntilReady();
			}
		}

		[Fact]
		public void CalibrationCheckFollowsTheCalibrationFilesAge()
		{
			using (TestHost host = new TestHost())
			{
				host.AttachAndWaitUntilReady();
				Assert.Equal(CalibrationState.CalibratedAndPresent, host.Scanner.CalibrationCheck());
				string calibration = Path.Combine(host.Machines + TestHost.Settings.DentalScanner_PRIDENEX_ScannerName, "calibration.dat");
				// Dates the file one day past the calibration timeout, which turns the check to
				// NeedsCalibrationAfterTime.
				File.SetLastWriteTime(calibration, DateTime.Now.AddDays(-TestHost.Settings.DentalScanner_PRIDENEX_CalibrationTimeOutDays - 1));
				Assert.Equal(CalibrationState.NeedsCalibrationAfterTime, host.Scanner.CalibrationCheck());
			}
		}

		[Fact]
		public void ExecuteControlActsOnTheScannerFromItsOwnThread()
		{
			using (TestHost host = new TestHost())
			{
				// The execute control is taken from a private field and driven directly, with no
				// viewer attached yet.
				PRIDENEXExecuteControl control = TestHost.Field<PRIDENEXExecuteControl>(host.Scanner, "m_PRIDENEXExecuteControl");
				bool onControlThread = false;
				// Records whether the state change was raised on the thread that owns the control,
				// which is where InvokeRequired is false.
				host.Scanner.DentalScannerStateChanged += (s, e) => onControlThread = !control.InvokeRequired;
				control.Init();
				TestHost.WaitUntil(() => host.Scanner.State == ScannerState.Waiting_initToStandbyPosition);
				TestHost.WaitUntil(() => onControlThread);
				control.Next();
				TestHost.WaitUntil(() => host.Scanner.State == ScannerState.Ready);

				host.Attach();
				// After attaching, InstructionActioned turns the stylus over. The empty OnUi call
				// then lets the UI thread run what was queued before it, so the checks after the
				// abort see its result: still Ready and no error.
				control.InstructionActioned();
				TestHost.WaitUntil(() => TestHost.OnUi(() => host.Scanner.IsTurnedOver()));
				control.AbortOperation();
				TestHost.OnUi(() => { });
				Assert.Equal(ScannerState.Ready, host.Scanner.State);
				Assert.Empty(host.Errors);
			}
		}
	}
}
