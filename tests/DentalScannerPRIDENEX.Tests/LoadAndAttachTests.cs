/*
 * Checks the plug-in's life from load to dispose. Constructing it through TestHost registers its
 * folder with DLLSearchPathUtil and sets its scan volume, point size and type; disposing removes
 * the folder and stops the input timer. The second test attaches a viewer and expects
 * Waiting_initToStandbyPosition then Ready, with the stylus sphere reaching Z 50. Detaching with a
 * null viewer then leaves NotConnected, ScannerNotPresent, a stylus no longer counted as a
 * decorator and a stopped timer.
 */
using System.Linq;
using DentalBaseDotNet;
using DentalConfig.Utils;
using DentalScanner;
using Xunit;

namespace DentalScannerPRIDENEX.Tests
{
	public class LoadAndAttachTests
	{
		[Fact]
		public void LoadingRegistersTheScannerFolderAndDisposeUndoesIt()
		{
			TestHost host = new TestHost();
			DentalScannerPRIDENEX scanner = host.Scanner;
			Assert.Contains(scanner.ScannerDir, DLLSearchPathUtil.RegisteredDirectories);
			Assert.Equal(-45, scanner.ScanVolume.Min.X);
			Assert.Equal(10, scanner.ScanVolume.Min.Z);
			Assert.Equal(55, scanner.ScanVolume.Max.Z);
			Assert.Equal(TestHost.Settings.DentalScanner_PRIDENEX_PointCloudRenderingSize, scanner.PointCloudRenderingSize);
			Assert.Equal(ScannerType.SideScanner, scanner.ScannerType);
			Assert.False(scanner.SupportOverviewScan);
			host.Attach();
			// Read through reflection before Dispose so that the same timer object can be checked
			// afterwards.
			System.Timers.Timer inputTimer = TestHost.Field<System.Timers.Timer>(scanner, "m_InputTimer");
			host.Dispose();
			Assert.DoesNotContain(scanner.ScannerDir, DLLSearchPathUtil.RegisteredDirectories);
			Assert.False(inputTimer.Enabled);
		}

		[Fact]
		public void AttachingTheViewerStartsTheScannerAndMovesTheStylus()
		{
			using (TestHost host = new TestHost())
			{
				host.AttachAndWaitUntilReady();
				Assert.Equal(new[] { ScannerState.Waiting_initToStandbyPosition, ScannerState.Ready }, host.States.ToArray());
				SphereObject stylus = host.Viewer.Objects.OfType<SphereObject>().Single(vo => host.Scanner.IsScanDecoratorObject(vo));
				TestHost.WaitUntil(() => stylus.Center.Z == 50);

				// Detaching runs on the UI thread, like the other viewer calls in these tests.
				TestHost.OnUi(() => host.Scanner.InitializeScannerViewer(null));
				Assert.Equal(ScannerState.NotConnected, host.Scanner.State);
				Assert.False(host.Scanner.IsScanDecoratorObject(stylus));
				Assert.Equal(CalibrationState.ScannerNotPresent, host.Scanner.CalibrationCheck());
				Assert.False(TestHost.Field<System.Timers.Timer>(host.Scanner, "m_InputTimer").Enabled);
			}
		}
	}
}
