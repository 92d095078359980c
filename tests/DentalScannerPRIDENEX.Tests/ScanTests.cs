/*
 * Runs whole scans through TestHost.Scan against an attached viewer and checks what comes back:
 * the names and number of raw models, the state after a scan, PridenexGlobals.CurrentScanIndex,
 * errors reported through DentalScannerError and the errorException left on the description. Each
 * test queues the dialog answers it needs before the scan, in the order the dialogs come.
 * Controller failures and a stop are brought about through PRIDENEX_SIMULATED_FAILURES and a small
 * helical pitch, both set before attaching.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DentalBaseDotNet;
using DentalScanner;
using Xunit;

namespace DentalScannerPRIDENEX.Tests
{
	public class ScanTests
	{
		[Fact]
		public void ScanGivesAScanPerToothWhosePointsFollowTheSettings()
		{
			using (TestHost host = new TestHost())
			{
				host.AttachAndWaitUntilReady();
				TestHost.Answer(0, 0);
				DentalScanDescription description = host.Scan(ScanModelType.Preparation, 11, 12);
				Assert.Null(description.errorException);
				Assert.Equal(ScannerState.Ready_AfterScan, host.Scanner.State);
				Assert.Contains(ScannerState.Scanning, host.States);
				// Each tooth gets its own scan named after it, in the order the teeth were given.
				Assert.Equal(new[] { "pridenexPreparationScan 11", "pridenexPreparationScan 12" }, host.Scanner.CurrentRawModels.Select(scan => scan.Name).ToArray());
				// The index counts scan runs, not teeth: 1 after this run of two teeth and 2 after
				// the next run.
				Assert.Equal(1, PridenexGlobals.CurrentScanIndex);
				Assert.All(host.Scanner.CurrentRawModels, scan => Assert.Contains(scan, host.Viewer.Objects));
				// Called on the UI thread. Zooming to the scans leaves the viewer with a non-empty
				// zoom box.
				TestHost.OnUi(() => host.Scanner.ZoomToScans());
				Assert.False(host.Viewer.ZoomBox.IsEmpty);

				// A spiral at a larger pitch (the abutment's) gives fewer points.
				host.Scan(ScanModelType.Abutment, 13);
				var scans = host.Scanner.CurrentRawModels;
				Assert.Equal(3, scans.Count);
				// New scans are appended, so scans[2] is the abutment scan and scans[0] the first
				// preparation scan.
				Assert.True(scans[2].Vertices.Count < scans[0].Vertices.Count);
				Assert.Equal(2, PridenexGlobals.CurrentScanIndex);
			}
		}

		[Fact]
		public void SubstructureDialogChoosesTheScanOrCancels()
		{
			using (TestHost host = new TestHost())
			{
				host.AttachAndWaitUntilReady();
				TestHost.Answer(0);
				host.Scan(ScanModelType.Substructure, 11);
				ViewerObject bar = host.Scanner.CurrentRawModels.Single();
				Assert.Equal("pridenexBarScan 11", bar.Name);

				// Answer 3 cancels the dialog. The cancel is reported once as an error, and the
				// bar scan from the first run is kept.
				TestHost.Answer(3);
				DentalScanDescription cancelled = host.Scan(ScanModelType.Substructure, 11);
				Assert.IsType<ScannerUserCancelException>(cancelled.errorException);
				Assert.Single(host.Errors);
				Assert.Single(host.Scanner.CurrentRawModels);
			}
		}

		[Fact]
		public void ControllerErrorIsRetriedWithACleanCloneOrCancelled()
		{
			using (TestHost host = new TestHost())
			{
				// Set before attaching, so both scans below meet a controller error.
				Environment.SetEnvironmentVariable("PRIDENEX_SIMULATED_FAILURES", "2");
				host.AttachAndWaitUntilReady();
				// Pick point, error shown, no to "the last step didn't work": the cancel ends the scan and is reported.
				TestHost.Answer(0, 0, 1);
				DentalScanDescription cancelled = host.Scan(ScanModelType.Preparation, 12);
				Assert.IsType<ScannerUserCancelException>(cancelled.errorException);
				// This cancel is reported through DentalScannerError as the same exception left on
				// the description, unlike the stop in StopEndsTheScanWithoutAnError.
				Assert.Same(cancelled.errorException, host.Errors.Single());
				Assert.Empty(host.Scanner.CurrentRawModels);

				// Pick point, error shown, yes, the clone's pick point.
				var output = TestHost.CaptureConsole();
				TestHost.Answer(0, 0, 0, 0);
				DentalScanDescription retried = host.Scan(ScanModelType.Preparation, 11);
				Assert.Null(retried.errorException);
				Assert.Contains(" PRIDENEX-Error-Code: " + (int)ScannerControllerError.ScannerMovementException, output.ToString());
				// The pick-point dialog appears twice: once for the original job and once for its
				// clone after the retry.
				Assert.Equal(2, output.ToString().Split('\n').Count(line => line.Contains("pridenexPreparationScanPickPoint")));
				Assert.Single(host.Scanner.CurrentRawModels);
			}
		}

		[Fact]
		public void StopEndsTheScanWithoutAnError()
		{
			using (TestHost host = new TestHost())
			{
				// A small pitch gives more points and a longer scan, so that the scan is still
				// running when StopScan comes a second later.
				TestHost.Settings.DentalScanner_PRIDENEX_PreparationHelicalPitch = 0.02;
				host.AttachAndWaitUntilReady();
				DentalScanDescription description = new DentalScanDescription { ScanModelType = ScanModelType.Preparation, TeethNumbers = { 11 } };
				// DoScan returns before the scan ends, so the test waits up to 5000 ms for the
				// finished event to carry this description.
				TestHost.OnUi(() => host.Scanner.DoScan(description));
				System.Threading.Thread.Sleep(1000);
				Assert.True(TestHost.OnUi(() => host.Scanner.StopScan()));
				TestHost.WaitUntil(() => host.Finished.Contains(description), 5000);
				// A stop leaves UserBreakException on the description. It reports no error, keeps
				// no scans and still ends in Ready_AfterScan.
				Assert.IsType<UserBreakException>(description.errorException);
				Assert.Empty(host.Errors);
				Assert.Empty(host.Scanner.CurrentRawModels);
				Assert.Equal(ScannerState.Ready_AfterScan, host.Scanner.State);
			}
		}

		[Fact]
		public void DiscardAndDeleteRemoveScans()
		{
			using (TestHost host = new TestHost())
			{
				host.AttachAndWaitUntilReady();
				host.Scan(ScanModelType.Pontic, 11, 12);
				ViewerObject first = host.Scanner.CurrentRawModels[0];

				ContextMenuStrip menu = TestHost.OnUi(() => host.Viewer.OpenContextMenu(new ObjectPartInfo(first)));
				// A scan's context menu holds one delete item named after the scan, while the
				// stylus gets an empty menu.
				Assert.Equal("DeleteScan pridenexPonticScan 11", menu.Items.Cast<ToolStripItem>().Single().Text);
				TestHost.OnUi(() => menu.Items[0].PerformClick());
				Assert.DoesNotContain(first, host.Scanner.CurrentRawModels);
				Assert.True(first.IsDisposedViewerObject);
				ViewerObject stylus = host.Viewer.Objects.Single(vo => host.Scanner.IsScanDecoratorObject(vo));
				Assert.Empty(TestHost.OnUi(() => host.Viewer.OpenContextMenu(new ObjectPartInfo(stylus))).Items);

				ViewerObject second = host.Scanner.CurrentRawModels.Single();
				// Discarding disposes every remaining scan, removes it from the viewer and resets
				// the scan index to 0.
				Assert.True(TestHost.OnUi(() => host.Scanner.DiscardScan()));
				Assert.Empty(host.Scanner.CurrentRawModels);
				Assert.True(second.IsDisposedViewerObject);
				Assert.DoesNotContain(second, host.Viewer.Objects);
				Assert.Equal(0, PridenexGlobals.CurrentScanIndex);
			}
		}

		[Fact]
		public void ReferenceObjectsAreScannedWhileTheUserWantsAnother()
		{
			using (TestHost host = new TestHost())
			{
				host.AttachAndWaitUntilReady();
				// Boss and scan cap of the first object, yes to another, its boss and scan cap, no to a third.
				TestHost.Answer(0, 0, 0, 0, 0, 1);
				// Each "yes" adds another boss and scan cap pair, all named after the same tooth.
				host.Scan(ScanModelType.ReferenceObjects, 21);
				Assert.Equal(new[] { "pridenexBossScan 21", "pridenexScanCapScan 21", "pridenexBossScan 21", "pridenexScanCapScan 21" }, host.Scanner.CurrentRawModels.Select(scan => scan.Name).ToArray());
			}
		}
	}
}
