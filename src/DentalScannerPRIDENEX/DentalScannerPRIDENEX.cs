/*
 * Drives a tactile side scanner through the shared scanner base class. Attaching a viewer creates
 * the stylus and a repeating input timer and initialises the execute control. A scan request
 * handled by DoScanAsync rebuilds a queue of ScanJob objects, and DoJobs works through that queue.
 * On each pass DoJobs takes the job chosen by GetHighestPriorityJob, runs it, and adjusts the
 * queue's NeedToScan flags. A failed step is shown to the user, who can retry it, in which case
 * the job is replaced by a clone, or cancel the scan. Finished scans are kept in
 * m_currentModelScans together with an index map, and pin types come from a database file in the
 * scanner directory, with the last choice stored in user settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows;
using System.Drawing;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using System.Globalization;
using DentalBaseDotNet;
using DentalConfig;
using DentalConfig.ScanManager.Model;
using DentalConfig.Utils;
using DentalConfigControl;
using DentalScanner;
using static DentalConfig.ConfigBase;

namespace DentalScannerPRIDENEX
{

    public partial class DentalScannerPRIDENEX : DentalScannerBase
    {

        /// <summary>
        /// If any step below throws, the finally block calls base.Dispose(true), so the base
        /// releases what it holds before the exception leaves the constructor. The two collections
        /// are created first, outside the try block, so they exist on every path.
        /// </summary>
        public unsafe DentalScannerPRIDENEX()
        {
            m_currentModelScanIndexDictionary = new Dictionary<int, int>();
            m_currentModelScans = new List<SingleScan>();
            bool constructed = false;
            try
            {
                // The scanner directory is registered for native DLL lookup before anything can
                // load a scanner library. ReleaseUnmanagedResources unregisters it on both
                // disposal paths.
                DLLSearchPathUtil.RegisterDLLDirectory(ScannerDir);
                // The scan volume is an axis-aligned box from (-45, -45, 10) to (45, 45, 55),
                // which makes it 90 by 90 by 45 in the viewer's units.
                ScanVolume = new ABox3(new Vec3(-45, -45, 10), new Vec3(45, 45, 55));
                m_pScannerController = null;
                m_pScannerStateObserver = null;
                m_Stylus = null;
                m_InputTimer = null;
                // The interval in milliseconds for the input timer that InitializeScannerViewer
                // creates. It only takes effect the first time that timer is built.
                m_timerInterval = 50;
                m_ScanIdentifier = 0;
                m_PRIDENEXExecuteControl = new PRIDENEXExecuteControl();
                // Back-reference so that the execute control can call into this scanner.
                m_PRIDENEXExecuteControl.m_Scanner = this;
                m_TriangulationMode = TriangulationMode.ActiveTriangulation;
                m_jobsToDo = null;
                PointCloudRenderingSize = ScannerSettings.DentalScanner_PRIDENEX_PointCloudRenderingSize;
                m_defaultPinType = null;
                m_currentScanningPinType = null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Native controller pointer. IsScanDecoratorObject treats null as "no controller" and then
        /// returns false.
        /// </summary>
        private unsafe IScannerController* m_pScannerController;

        private unsafe pridenexScannerStateObserver* m_pScannerStateObserver;

        private TriangulationMode m_TriangulationMode;

        private PRIDENEXExecuteControl m_PRIDENEXExecuteControl;

        private string m_MachinesPath;

        private bool m_KillDoAsync;

        private DentalScanDescription m_AsyncScanRunning;

        private double m_scanProgress;

        /// <summary>
        /// Read by IsScannerPresent, State and StopScan, and set to Ready_AfterScan by
        /// DoAsyncScanFinished.
        /// </summary>
        private ScannerState m_State;

        private CultureInfo m_cultureDe;

        private bool m_tryingToInit;

        private DentalScanDescription m_ScanDescription;

        /// <summary>
        /// Turnover moves this value by 2 in either direction, and ScanIdentifier overwrites it.
        /// </summary>
        private int m_ScanIdentifier;

        /// <summary>
        /// Keyed by scan index. DealWithMalfunctionedJob and SelectAndSetDifferentPinType remove
        /// the entry at PridenexGlobals.CurrentScanIndex, and DiscardScan clears the map.
        /// </summary>
        private readonly Dictionary<int, int> m_currentModelScanIndexDictionary;

        private readonly List<SingleScan> m_currentModelScans;

        private string m_CalibFileName;

        private ScanStylus m_Stylus;

        private System.Timers.Timer m_InputTimer;

        private int m_timerInterval;

        private ScanJob m_currentScanJob;

        /// <summary>
        /// Stays null until CleanInitJobsList runs with initQueue set. AnyJobToDo and the other
        /// queue helpers read Count directly, so the list must exist before DoJobs runs.
        /// </summary>
        private List<ScanJob> m_jobsToDo;

        /// <summary>
        /// Loaded lazily by the DefaultPinType getter and replaced by ChangeDefaultPinType.
        /// </summary>
        private TactilePinInfo m_defaultPinType;

        private TactilePinInfo m_currentScanningPinType;

        #region Finalization

        /// <summary>
        /// Runs only when Dispose was never called, and takes the path that releases unmanaged
        /// resources only.
        /// </summary>
        ~DentalScannerPRIDENEX()
        {
            Dispose(false);
        }

        #endregion

        #region IDisposable Member

        /// <summary>
        /// Managed cleanup, meaning the timer, comes first, followed by the same unmanaged cleanup
        /// that the finalizer path uses.
        /// </summary>
        private void ReleaseResources()
        {
            m_InputTimer?.Dispose();
            ReleaseUnmanagedResources();
        }

        /// <summary>
        /// Shared by both disposal paths. It unregisters the DLL directory, destroys the scanner
        /// interface if one exists, and frees the scan definitions.
        /// </summary>
        private void ReleaseUnmanagedResources()
        {
            DLLSearchPathUtil.UnregisterDLLDirectory(ScannerDir);
            DestroyScannerInterfaceIfNecessary();
            FreeScanDefinitions();
        }

        /// <summary>
        /// With disposing true, both managed and unmanaged resources are released; from the
        /// finalizer, only unmanaged ones are, because managed objects may already have been
        /// collected. In both cases the finally block makes sure the base is disposed even if the
        /// release throws.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }

                return;
            }

            try
            {
                ReleaseUnmanagedResources();
            }
            finally
            {
                base.Dispose(false);
            }

        }

        #endregion

        /// <summary>
        /// Presence is checked first, so a missing scanner is reported as ScannerNotPresent and the
        /// calibration timeout is never consulted.
        /// </summary>
        public override CalibrationState CalibrationCheck()
        {
            if (!IsScannerPresent)
            {
                return CalibrationState.ScannerNotPresent;
            }

            return NeedsCalibrationAfterTimeout() ? CalibrationState.NeedsCalibrationAfterTime : CalibrationState.CalibratedAndPresent;
        }

        /// <summary>
        /// Viewer object that holds one scan result. Its release methods have nothing of their own
        /// to free, so disposal only passes through to the base.
        /// </summary>
        public class SingleScan : ViewerObject
        {
            public SingleScan(Viewer viewer) : base(viewer)
            {
            }

            #region Finalization

            ~SingleScan()
            {
                Dispose(false);
            }

            #endregion

            #region IDisposable Member

            private void ReleaseResources()
            {
                ReleaseUnmanagedResources();
            }

            private void ReleaseUnmanagedResources()
            {
            }

            protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if (disposing)
                {
                    try
                    {
                        ReleaseResources();
                    }
                    finally
                    {
                        base.Dispose(true);
                    }

                    return;
                }

                try
                {
                    ReleaseUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }

            }

            #endregion
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool StopScan()
        {
            // A job is stopped only while scanning or while waiting for the standby move. In every
            // state the method still reports success.
            if (m_State == ScannerState.Scanning || m_State == ScannerState.Waiting_initToStandbyPosition)
            {
                m_currentScanJob?.StopJob();
            }
            // Keeps this object reachable until this point. The same call closes most methods in
            // the class.
            GC.KeepAlive(this);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool DiscardScan()
        {
            // A running asynchronous scan is stopped before the stored scans are disposed. A false
            // result from StopScan aborts the discard and leaves the scans in place.
            if (m_AsyncScanRunning != null && !StopScan())
            {
                return false;
            }

            foreach (ViewerObject sc in m_currentModelScans)
            {
                sc?.Dispose();
            }

            m_currentModelScans.Clear();
            m_currentModelScanIndexDictionary.Clear();
            // The scan index is reset to 0 so that numbering starts again with the next scan.
            PridenexGlobals.CurrentScanIndex = 0;
            GC.KeepAlive(this);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool PauseScan()
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool MoveTo(int a, int b)
        {
            return false;
        }
        
        /// <summary>
        /// A null viewer tears down the scanner interface and stops the input timer before the base
        /// forgets the viewer.
        /// </summary>
        public override void InitializeScannerViewer(Viewer viewer)
        {
            if (viewer == null)
            {
                DestroyScannerInterfaceIfNecessary();
                m_InputTimer?.Stop();
            }

            base.InitializeScannerViewer(viewer);
            if (viewer != null)
            {
                if (ScannerSettings.DentalScanner_ShowAPIDebugMessages)
                {
                    ShowDebugMessage();
                }
                // The stylus is created only once and is then reused by every later viewer.
                m_Stylus ??= new ScanStylus(ViewerForScannerRendering, 0);
                // The timer and the context-menu handler are set up only on the first attach.
                // Later calls only restart the existing timer.
                if (m_InputTimer == null)
                {
                    m_InputTimer = new System.Timers.Timer(m_timerInterval);
                    m_InputTimer.Elapsed += CatchOnInputTimerEvent;
                    // Elapsed events are marshalled onto the viewer's thread. The cast requires
                    // the viewer to implement ISynchronizeInvoke.
                    m_InputTimer.SynchronizingObject = (ISynchronizeInvoke)viewer;
                    viewer.GetContextMenuStripContent += ViewerGetContextMenuStripContent;
                }
                // The timer repeats every interval and is restarted here, because detaching with a
                // null viewer stopped it.
                m_InputTimer.AutoReset = true;
                m_InputTimer.Start();
                m_PRIDENEXExecuteControl.Init();
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// WPF's message box, in a method of its own so that a host without WPF can attach a viewer.
        /// </summary>
        private static void ShowDebugMessage()
        {
            System.Windows.MessageBox.Show("DentalScannerPRIDENEX::InitializeScannerViewer ok");
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SimulateScanningForDebugging()
        {
            return false;
        }

        public override void OnViewerDrawHudAfter()
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool IsScanDecoratorObject(ViewerObject vo)
        {
            if (vo != null && !vo.IsDisposedViewerObject)
            {
                ScanStylus stylus = m_Stylus;
                bool result;
                if (stylus == null) {
                    result = false;
                }
                else
                {
                    result = m_pScannerController != null && stylus.IsScanDecoratorObject(vo);
                }
                GC.KeepAlive(this);
                return result;
            }

            GC.KeepAlive(this);
            return false;
        }

        public void ZoomToScans()
        {
            // The view first zooms to the whole scene and then narrows to the box that encloses
            // the current scans.
            ViewerForScannerRendering.ZoomToFullScene();
            ViewerForScannerRendering.ZoomToBox(CurrentModelScanBox);
            GC.KeepAlive(this);
        }

        public override Vec3 ScannerFrontDirection
        {
            get
            {
                // The scanner's front faces along the negative Y axis.
                Vec3 result = -Vec3.AxisY;
                GC.KeepAlive(this);
                return result;
            }
        }

        public override DevelopmentState ScannerDevelopmentState => DevelopmentState.Productive;

        public override int ScannerManagerVersion1Derived => 3;

        public override bool IsScannerPresent
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => m_State is not ScannerState.Error_Internal and not ScannerState.NotConnected and not ScannerState.Undefined;
        }

        public override ScannerState State => m_State;

        public override string DisplayName => "Renishaw";

        public override ScannerType ScannerType => ScannerType.SideScanner;

        public override bool HasZAxisOrientation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => true;
        }

        public override bool IsProgressEventSupported
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => false;
        }

        public override bool IsMeshingProgressSupported
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => true;
        }

        public override double ScanProgress => m_scanProgress;

        public override bool IsImplantReferenceScanner
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => true;
        }

        public override bool SupportOverviewScan
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => false;
        }

        public override bool PonticScanRequired
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => true;
        }

        public override bool SupportsSingleScanFromCurrentView
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => false;
        }

        public override bool IsCameraPreviewAvailable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => false;
        }

        /// <summary>
        /// Always reports false, and the setter discards whatever value it is given.
        /// </summary>
        public override bool NaturalTeethScanning
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => false;
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
            }
        }

        /// <summary>
        /// Always reports false, and the setter discards whatever value it is given.
        /// </summary>
        public override bool UseRawModelColoring
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => false;
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
            }
        }

        public override List<ViewerObject> CurrentRawModels
        {
            get
            {
                // A new list is returned, so callers can change it without touching
                // m_currentModelScans. The scan objects inside it are the same instances.
                List<ViewerObject> result = new List<ViewerObject>();
                foreach (ViewerObject v in m_currentModelScans)
                {
                    result.Add(v);
                }

                GC.KeepAlive(this);
                return result;
            }
        }

        public ABox3 CurrentModelScanBox
        {
            get
            {
                // The box starts empty and grows by each scan's bounding box. With no scans, the
                // result is ABox3.EmptyBox.
                ABox3 box = ABox3.EmptyBox;
                foreach (SingleScan currentModelScan in m_currentModelScans)
                {
                    box.ExtendBy(currentModelScan.BoundingBox);
                }

                GC.KeepAlive(this);
                return box;
            }
        }

        public TactilePinInfo DefaultPinType
        {
            // The pin type is loaded on first use. LoadDefaultPinType shows its own message when
            // it fails, and the getter turns that false result into ScannerUserCancelException.
            // Setting null makes the next read load the pin type again.
            get
            {
                if (m_defaultPinType != null)
                {
                    return m_defaultPinType;
                }

                if (!LoadDefaultPinType())
                    throw new ScannerUserCancelException();
                return m_defaultPinType;
            }
            set => m_defaultPinType = value;
        }

        public TactilePinInfo CurrentScanningPinType
        {
            get => m_currentScanningPinType;
            set => m_currentScanningPinType = value;
        }

        /// <summary>
        /// The settings provider is fetched through GetSettings on every access.
        /// </summary>
        public static DentalScannerSettingsProviderPRIDENEX ScannerSettings => GetSettings<DentalScannerSettingsProviderPRIDENEX>();

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsTurnedOver()
        {
            // A negative m_Turnedover means the stylus is turned over. m_Stylus is only created by
            // InitializeScannerViewer, so a viewer must be attached before this method, Turnover,
            // CleanInitJobsList or ScanIdentifier is called.
            bool result = m_Stylus.m_Turnedover < 0;
            GC.KeepAlive(this);
            return result;
        }

        public void Turnover()
        {
            // Turning over adds 2 to the identifier and turning back subtracts 2. For example,
            // identifier 1 becomes 3 after one call and returns to 1 after the next, while the
            // sign of m_Turnedover flips each time. If m_Turnedover is 0, negating it leaves it at
            // 0, so every call adds 2.
            if (!IsTurnedOver())
            {
                m_ScanIdentifier += 2;
            }
            else
            {
                m_ScanIdentifier -= 2;
            }

            m_Stylus.m_Turnedover = -m_Stylus.m_Turnedover;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The stylus is re-initialised for the new identifier before the identifier is stored.
        /// </summary>
        public void ScanIdentifier(int id)
        {
            m_Stylus.InitScanStylus(id);
            m_ScanIdentifier = id;
        }

        public int GetBossMeasureScanID() => 2;

        public int GetScanCapMeasureScanID() => 3;

        public SphereObject AddSphereToViewer(double x, double y, double z)
        {
            // The sphere's radius equals the stylus radius, and it is placed at the given point.
            SphereObject result = PridenexGlobals.CreateRedSphere(ViewerForScannerRendering, m_Stylus.m_StylusRadius, new Vec3(x, y, z));
            GC.KeepAlive(this);
            return result;
        }

        public SplineCurveDrawingInterface AddSplinesToViewer(Color color)
        {
            SplineCurveDrawingInterface splineCurve = PridenexGlobals.CreateSplineCurve(ViewerForScannerRendering, color);
            // The curve is marked as added to the viewer and made visible before it is handed
            // back.
            splineCurve.IsAddedToViewer = true;
            splineCurve.Visible = true;
            GC.KeepAlive(this);
            return splineCurve;
        }

        /// <summary>
        /// Pairs a translated caption with the icon stored under the keyword plus ".Picture". The
        /// stylus dialogs identify the user's choice by comparing Text with the translation of the
        /// keyword.
        /// </summary>
        public class ImageInfo
        {
            public string Text { get; set; }

            public BitmapSource Image { get; set; }

            public ImageInfo(string keyword)
            {
                Text = Translation[keyword];
                Image = ConfigBase.Icon[keyword + ".Picture"];
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// For example, a calibration error gives the pridenexError text, then the calibration line and
        /// a newline, then " PRIDENEX-Error-Code: &lt;number&gt;" and a newline, then the restart
        /// message. Errors without their own text start directly with the code line.
        /// </summary>
        private string GetMessageFromScannerControllerError(ScannerControllerError error)
        {
            string message = "";
            // Movement errors and reposition errors share one message text.
            if (error == ScannerControllerError.ScannerMovementException || error == ScannerControllerError.RepositionError)
            {
                message = Translation["TactileScannerMovementError"];
            }
            else if (error == ScannerControllerError.CalibrationDataInvalid)
            {
                message = Translation["ScannerCalibrationRequired"];
            }

            if (!string.IsNullOrEmpty(message))
            {
                message += Environment.NewLine;
            }

            // The enum is cast to int, so the message shows the numeric code rather than the name.
            message += " PRIDENEX-Error-Code: " + (int)error + Environment.NewLine + Translation["ScannerErrorRestartMessage"];
            string result = Translation["pridenexError"] + message;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Takes an object so that it fits the WaitCallback signature. Any input other than a
        /// DentalScanDescription is ignored.
        /// </summary>
        private void DoScanAsync(object o)
        {
            if (o is DentalScanDescription description)
            {
                try
                {
                    // The queue is emptied and recreated, which also turns the stylus back if
                    // needed. The old scan definitions are then freed before new jobs are added.
                    // If AddScanJobs returns false, the scan is cancelled.
                    CleanInitJobsList(true, true);
                    FreeScanDefinitions();
                    if (!AddScanJobs(description))
                    {
                        throw new ScannerUserCancelException();
                    }
                    DoJobs();
                }
                catch (Exception e)
                {
                    // Exceptions are stored on the description instead of being thrown, so that
                    // DoAsyncScanFinished can report them.
                    description.errorException = e;
                }
                finally
                {
                    // The running marker is cleared on every path. The finish handler is posted to
                    // the viewer's thread, and without a viewer no finish events are raised.
                    m_AsyncScanRunning = null;
                    if (ViewerForScannerRendering != null)
                    {
                        ViewerForScannerRendering.BeginInvoke(new System.Threading.WaitCallback(DoAsyncScanFinished), new object[] { o });
                    }
                }

                GC.KeepAlive(this);
            }
        }

        private void DoAsyncScanFinished(object o)
        {
            if (o is DentalScanDescription dentalScanDescription)
            {
                Exception errorException = dentalScanDescription.errorException;
                // UserBreakException is not reported as an error. Any other stored exception is
                // raised through the error event.
                if (errorException != null && !(errorException is UserBreakException))
                {
                    InvokeDentalScannerError(errorException, o);
                }

                // The state-changed event fires only if the state actually changes, while the
                // scan-finished event fires every time.
                if (m_State != ScannerState.Ready_AfterScan)
                {
                    m_State = ScannerState.Ready_AfterScan;
                    InvokeDentalScannerStateChanged();
                }

                InvokeDentalScannerScanFinished(dentalScanDescription);
            }

        }

        private void ViewerGetContextMenuStripContent(ToolStripItemCollection objectItem, ObjectPartInfo objPart)
        {
            if (objPart == null)
            {
                return;
            }

            // Only SingleScan objects get a menu entry. The Tag carries the picked part to
            // ContextMenu_OnMethod, and the item name "DeleteScan" is what that handler checks.
            if (objPart.ViewerObject is not SingleScan selectedScan)
            {
                GC.KeepAlive(this);
            }
            else
            {
                ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(Translation["DeleteScan"] + " " + selectedScan.Name, null, ContextMenu_OnMethod, "DeleteScan")
                {
                    Tag = objPart
                };
                objectItem.Add(toolStripMenuItem);
                GC.KeepAlive(this);
            }
        }

        private void ContextMenu_OnMethod(object sender, EventArgs e)
        {
            if (sender is ToolStripItem toolStripItem && toolStripItem.Tag is ObjectPartInfo objectPartInformation)
            {
                if (objectPartInformation.ViewerObject is SingleScan singleScan)
                {
                    if (toolStripItem.Name == "DeleteScan")
                    {
                        // The scan is removed from the list before it is disposed.
                        m_currentModelScans.Remove(singleScan);
                        singleScan.Dispose();

                        GC.KeepAlive(this);
                    }
                }
            }
        }

        private void DoJobs()
        {
            // The scan index restarts at 0 for each run of the queue. The loop ends when every job
            // reports JobDone, or when a cancel exception leaves the method.
            PridenexGlobals.CurrentScanIndex = 0;
            while (AnyJobToDo())
            {
                try
                {
                    m_currentScanJob = GetHighestPriorityJob();
                    if (m_currentScanJob != null)
                    {
                        bool needExtraDialogBeforeJob = false;
                        bool extraJobRequired = false;
                        // The job receives the show-scan-now choice and the last mesh vertex ID.
                        // It reports back through the two ref flags.
                        m_currentScanJob.DoJob(CheckIfToShowScanNowOption(m_currentScanJob), ref needExtraDialogBeforeJob, ref extraJobRequired, GetLastScanMeshVertexID());
                        if (needExtraDialogBeforeJob)
                        {
                            // The job asked for an extra dialog, so every unfinished job up to and
                            // including this one is marked for scanning.
                            SetToScanUpTo(m_currentScanJob);
                        }

                        // The job expected extra jobs but now reports none, so it and every job
                        // after it are removed from the queue.
                        if (m_currentScanJob.ExtraJobRequired && !extraJobRequired)
                        {
                            StopAskingForExtraJobs(m_currentScanJob);
                        }

                        CheckIfNeedToScanNeedsActivation();
                    }
                }
                catch (ScannerUserCancelException e)
                {
                    // A cancel leaves the loop and reaches the catch block in DoScanAsync.
                    throw e;
                }
                catch (PRIDENEXPinTypeException)
                {
                    // The user chooses a new pin type and the job is replaced by a clone. A cancel
                    // thrown while choosing the pin type leaves DoJobs.
                    SelectAndSetDifferentPinType(m_currentScanJob);
                }
                catch (PRIDENEXPluginException pridenexPluginException)
                {
                    string message = GetMessageFromScannerControllerError(pridenexPluginException.ControllerError);
                    MultiMessageBoxMoveable.Show(message, new string[] { Translation["pridenexOk"] });
                    // Answer 0, which is Yes, retries the step by replacing the job. Any other
                    // answer cancels the whole scan.
                    if (MultiMessageBoxMoveable.Show(Translation["pridenexLastScanStepDidnTWork"], new string[] { Translation["pridenexYes"], Translation["pridenexNo"] }) == 0)
                    {
                        DealWithMalfunctionedJob(m_currentScanJob);
                    }
                    else
                    {
                        throw new ScannerUserCancelException();
                    }
                }
                catch (PRIDENEXInternalLogicException pridenexInternalLogicException)
                {
                    if (MultiMessageBoxMoveable.Show(pridenexInternalLogicException.Message + "\n\n" + Translation["pridenexLastScanStepDidnTWork"], new string[] { Translation["pridenexYes"], Translation["pridenexNo"] }) == 0)
                    {
                        DealWithMalfunctionedJob(m_currentScanJob);
                    }
                    else
                    {
                        throw new ScannerUserCancelException();
                    }
                }
                catch (Exception error)
                {
                    if (MultiMessageBoxMoveable.Show(error.ToString() + "\n\n" + Translation["pridenexLastScanStepDidnTWork"], new string[] { Translation["pridenexYes"], Translation["pridenexNo"] }) == 0)
                    {
                        DealWithMalfunctionedJob(m_currentScanJob);
                    }
                    else
                    {
                        throw new ScannerUserCancelException();
                    }

                }
            }
        }

        /// <summary>
        /// Every queued job is disposed and the list is dropped. With initQueue set, an empty list
        /// takes its place, and a turned-over stylus is turned back, which also takes 2 off
        /// m_ScanIdentifier.
        /// </summary>
        private void CleanInitJobsList([MarshalAs(UnmanagedType.U1)] bool deleteAllJobs, [MarshalAs(UnmanagedType.U1)] bool initQueue)
        {
            if (m_jobsToDo != null)
            {
                for (int i = 0; i < m_jobsToDo.Count; i++)
                {
                    m_jobsToDo[i]?.Dispose();
                }

                m_jobsToDo = null;
            }

            if (initQueue && m_jobsToDo == null)
            {
                m_jobsToDo = new List<ScanJob>();
            }

            if (IsTurnedOver())
            {
                Turnover();
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool AnyJobToDo()
        {
            bool result = false;
            // An empty queue counts as having nothing to do. Otherwise the answer is true as soon
            // as one job is not done, so for example [done, unfinished] gives true.
            if (m_jobsToDo.Count == 0)
            {
                GC.KeepAlive(this);
                return false;
            }

            for (int i = 0; i < m_jobsToDo.Count; i++)
            {
                if (!m_jobsToDo[i].JobDone())
                {
                    result = true;
                    break;
                }
            }

            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIfToShowScanNowOption(ScanJob scanJob)
        {
            // The last job in the queue never gets the show-scan-now option. A job that is marked
            // for scanning and lacks pick points, while the next job already has them, does not
            // get it either.
            int index = m_jobsToDo.IndexOf(scanJob);
            if (index == m_jobsToDo.Count - 1)
            {
                GC.KeepAlive(this);
                return false;
            }

            if (index < m_jobsToDo.Count - 1 && scanJob.NeedToScan && !scanJob.PickPointsTaken() && m_jobsToDo[index + 1].PickPointsTaken())
            {
                GC.KeepAlive(this);
                return false;
            }

            int pickedJobsCount = 0;
            // Returns true at the first job that has pick points, so reaching the final test means
            // that no job in the queue has any.
            for (int i = 0; i < m_jobsToDo.Count; i++)
            {
                if (m_jobsToDo[i].PickPointsTaken())
                {
                    pickedJobsCount++;
                }

                if (pickedJobsCount > 0)
                {
                    return true;
                }
            }

            bool showScanNow = false;
            // For example, with three jobs and no pick points anywhere, the middle job gets the
            // option only if it is not marked NeedToScan.
            if (index < m_jobsToDo.Count - 1 && !scanJob.NeedToScan && !scanJob.PickPointsTaken() && !m_jobsToDo[index + 1].PickPointsTaken())
            {
                showScanNow = true;
            }

            GC.KeepAlive(this);
            return showScanNow;
        }

        private void SetToScanUpTo(ScanJob scanJob)
        {
            // Marks every unfinished job from the first one through the given job. For example,
            // index 2 covers jobs 0, 1 and 2. A job that is not in the queue gives index -1 and
            // changes nothing.
            int index = m_jobsToDo.IndexOf(scanJob);

                int i = 0;
                if (0 <= index)
                {
                    do
                    {
                        if (!m_jobsToDo[i].JobDone())
                        {
                            m_jobsToDo[i].NeedToScan = true;
                        }

                        i++;
                    }

                    while (i <= index);
                }

            GC.KeepAlive(this);
        }

        private void StopAskingForExtraJobs(ScanJob scanJob)
        {
            // The job must be in the queue, because an index of -1 makes RemoveRange throw. Both
            // the job itself and every job after it are removed.
            int index = m_jobsToDo.IndexOf(scanJob);
            m_jobsToDo.RemoveRange(index, m_jobsToDo.Count - index);
            GC.KeepAlive(this);
        }

        private ScanJob GetHighestPriorityJob()
        {
            // Picks the first unfinished job that is either marked NeedToScan or still lacks pick
            // points. For [done, has points but unmarked, no points], the third job is chosen.
            // When no job qualifies, an error is shown and the scan is cancelled.
            if (AnyJobToDo())
            {
                for (int i = 0; i < m_jobsToDo.Count; i++)
                {
                    ScanJob scanJob = m_jobsToDo[i];
                    if (!scanJob.JobDone())
                    {
                        if (scanJob.NeedToScan)
                        {
                            return scanJob;
                        }

                        if (!scanJob.PickPointsTaken())
                        {
                            return scanJob;
                        }
                    }
                }
            }

            string[] extraButtons = {
                Translation["pridenexOk"]
            };
            MultiMessageBoxMoveable.Show(Translation["pridenexGetHighestPriorityJobError"], extraButtons);
            throw new ScannerUserCancelException();
        }

        /// <summary>
        /// Once the last job is unfinished, not yet marked for scanning, and already has its pick
        /// points, every unfinished job is marked for scanning. Without this step, jobs that have
        /// pick points but no scan mark are never chosen by GetHighestPriorityJob. An empty queue
        /// changes nothing.
        /// </summary>
        private void CheckIfNeedToScanNeedsActivation()
        {
            int index = m_jobsToDo.Count - 1;
            if (index >= 0 && !m_jobsToDo[index].JobDone() && !m_jobsToDo[index].NeedToScan && m_jobsToDo[index].PickPointsTaken())
            {
                for (int i = 0; i < m_jobsToDo.Count; i++)
                {
                    if (!m_jobsToDo[i].JobDone())
                    {
                        m_jobsToDo[i].NeedToScan = true;
                    }
                }
            }

            GC.KeepAlive(this);
        }

        private void AddJobToJobsList(ScanJob jobToAdd)
        {
            m_jobsToDo.Add(jobToAdd);
            GC.KeepAlive(this);
        }

        private void ReplaceJobInJobsList(ScanJob thisOne, ScanJob withNewOne)
        {
            // The new job goes into the old job's position, so its priority order is kept. The old
            // job must be in the queue, because RemoveAt(-1) throws.
            int index = m_jobsToDo.IndexOf(thisOne);
            m_jobsToDo.RemoveAt(index);
            m_jobsToDo.Insert(index, withNewOne);
            GC.KeepAlive(this);
        }

        private void DealWithMalfunctionedJob(ScanJob malfunctionedJob)
        {
            // The stored scan is dropped only when the current index points at the last one. For
            // example, with three scans and an index of 2, scan 2 is hidden, removed and disposed,
            // while an index of 1 leaves all three in place.
            if (PridenexGlobals.CurrentScanIndex == m_currentModelScans.Count - 1)
            {
                SingleScan sc = m_currentModelScans[PridenexGlobals.CurrentScanIndex];
                sc.IsAddedToViewer = false;
                m_currentModelScans.Remove(sc);
                m_currentModelScanIndexDictionary.Remove(PridenexGlobals.CurrentScanIndex);
                sc.Dispose();
            }
            // The job is cleaned and cloned, and the clone is put into its slot before the
            // original is disposed, so the queue never holds a disposed job.
            malfunctionedJob.CleanJob();
            ScanJob newJob = malfunctionedJob.CloneJob();
            ReplaceJobInJobsList(malfunctionedJob, newJob);
            malfunctionedJob.Dispose();
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool AskUserForWaxupStylusAndStrategyType(ref int useStylus, ref bool itIsAWithBoundsScan)
        {

            // When both settings are on, one combined dialog asks both questions. Otherwise each
            // enabled question is asked on its own, and a question that is not asked leaves its
            // ref value unchanged.
            if (!ScannerSettings.DentalScanner_PRIDENEX_WaxupAskUserForStylusType || !ScannerSettings.DentalScanner_PRIDENEX_WaxupAskUserForWaxupSamplingStrategy)
            {
                if (ScannerSettings.DentalScanner_PRIDENEX_WaxupAskUserForStylusType && !AskUserForStylusType(ref useStylus))
                {
                    return false;
                }

                if (ScannerSettings.DentalScanner_PRIDENEX_WaxupAskUserForWaxupSamplingStrategy)
                {
                    List<string> buttons = new List<string>
                    {
                        "pridenexIsAHealthyTeethWaxup",
                        "pridenexIsASegmentedWaxupWaxup",
                        "pridenexCancel"
                    };
                    int answer = MultiMessageBoxMoveable.Show(Translation["pridenexSelectSamplingStrategy"], buttons);
                    // Answer 0 marks a with-bounds scan, 1 marks a scan without bounds, and 2
                    // cancels. Any other answer leaves the flag as it was and still returns true.
                    if (answer == 0)
                    {
                        itIsAWithBoundsScan = true;
                    }
                    else
                    {
                        if (answer == 1)
                        {
                            itIsAWithBoundsScan = false;
                        }
                        else
                        {
                            if (answer == 2)
                            {
                                GC.KeepAlive(this);
                                return false;
                            }
                        }
                    }
                }
            }
            else if (!AskUserForWaxupStylusAndStrategyTogether(ref useStylus, ref itIsAWithBoundsScan))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The combined WPF dialog, in a method of its own so that the other waxup questions can be
        /// asked where WPF is absent.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool AskUserForWaxupStylusAndStrategyTogether(ref int useStylus, ref bool itIsAWithBoundsScan)
        {
            // Option B is preselected. The choice is read back by comparing the caption text, not
            // the values list.
            List<ImageInfo> images = new List<ImageInfo>
            {
                new("pridenexStyliAOnly"),
                new("pridenexStyliBOnly")
            };
            List<int> values = new List<int>
            {
                1,
                2
            };
            MultiMessageBoxOptionsSettings<ImageInfo> multiMessageBoxOptionsSettings = new MultiMessageBoxOptionsSettings<ImageInfo>(
                "",
                PridenexGlobals.CreateStylusTemplate(),
                images,
                values)
            {
                UseAsDefaultValue = images[1],
                ItemsPanelTemplate = PridenexGlobals.CreatePanelTemplate(),
            };

            string[] buttons = new[]
            {
                "pridenexIsAHealthyTeethWaxup",
                "pridenexIsASegmentedWaxupWaxup",
                "pridenexCancel"
            };
            MultiMessageBoxWithOptionsResult<ImageInfo> multiMessageBoxWithOptionsResult = MultiMessageBoxWithOptionsMoveable.Show(Translation["pridenexSelectStylusAndSamplingStrategy"], multiMessageBoxOptionsSettings, buttons);
            if (multiMessageBoxWithOptionsResult.Result == 0)
            {
                itIsAWithBoundsScan = true;
            }
            else
            {
                if (multiMessageBoxWithOptionsResult.Result == 1)
                {
                    itIsAWithBoundsScan = false;
                }
                else
                {
                    if (multiMessageBoxWithOptionsResult.Result == 2)
                    {
                        GC.KeepAlive(this);
                        return false;
                    }
                }
            }

            // The stylus choice is read only after the dialog has been answered with one of the
            // first two buttons.
            ImageInfo selectedOption = multiMessageBoxWithOptionsResult.SelectedOption;
            if (selectedOption.Text == Translation["pridenexStyliAOnly"])
            {
                useStylus = 0;
            }
            else
            {
                if (selectedOption.Text == Translation["pridenexStyliBOnly"])
                {
                    useStylus = 1;
                }
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool AskUserForStylusType(ref int useStylus)
        {
            List<ImageInfo> images = new List<ImageInfo>
            {
                new("pridenexStyliAOnly"),
                new("pridenexStyliBOnly")
            };
            List<int> values = new List<int>
            {
                1,
                2
            };
            MultiMessageBoxOptionsSettings<ImageInfo> multiMessageBoxOptionsSettings = new MultiMessageBoxOptionsSettings<ImageInfo>(
                "",
                PridenexGlobals.CreateStylusTemplate(),
                images,
                values)
            {
                UseAsDefaultValue = images[1],
                ItemsPanelTemplate = PridenexGlobals.CreatePanelTemplate(),
            };

            string[] buttons = new[]
            {
                "Ok",
                "pridenexCancel"
            };
            MultiMessageBoxWithOptionsResult<ImageInfo> multiMessageBoxWithOptionsResult = MultiMessageBoxWithOptionsMoveable.Show(Translation["pridenexSelectStylusForSampling"], multiMessageBoxOptionsSettings, buttons);
            // The stylus is read before the cancel check, so useStylus may already have changed
            // when the method returns false.
            ImageInfo selectedOption = multiMessageBoxWithOptionsResult.SelectedOption;
            if (selectedOption.Text == Translation["pridenexStyliAOnly"])
            {
                useStylus = 0;
            }
            else
            {
                if (selectedOption.Text == Translation["pridenexStyliBOnly"])
                {
                    useStylus = 1;
                }
            }

            if (multiMessageBoxWithOptionsResult.Result == 1)
            {
                GC.KeepAlive(this);
                return false;
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool AskUserForSubstructureScanType(ref int substructureScanType)
        {
            string[] extraButtons =
            {
                Translation["pridenexScanBarStructure"],
                Translation["pridenexScanWaxupStructure"],
                Translation["pridenexScanGingivaStructure"],
                "pridenexCancel"
            };
            // Answer 3 cancels the question. Answers 0, 1 and 2 are stored as they are, following
            // the button order: bar, waxup, gingiva.
            int answer = MultiMessageBoxMoveable.Show(Translation["pridenexSelectSubstructureScanType"], extraButtons);
            if (answer == 3)
            {
                GC.KeepAlive(this);
                return false;
            }

            substructureScanType = answer;
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectAndSetDifferentPinType(ScanJob jobToChangePinType)
        {
            // A cancel from the pin dialog leaves this method before the scans or the queue are
            // touched. After a pin type is chosen, the same scan removal and job replacement as
            // DealWithMalfunctionedJob follow, and the result is always true.
            ChangeDefaultPinType();
            if (PridenexGlobals.CurrentScanIndex == m_currentModelScans.Count - 1)
            {
                SingleScan sc = m_currentModelScans[PridenexGlobals.CurrentScanIndex];
                sc.IsAddedToViewer = false;
                m_currentModelScans.Remove(sc);
                m_currentModelScanIndexDictionary.Remove(PridenexGlobals.CurrentScanIndex);
                sc.Dispose();
            }
            jobToChangePinType.CleanJob();
            ScanJob newJob = jobToChangePinType.CloneJob();
            ReplaceJobInJobsList(jobToChangePinType, newJob);
            jobToChangePinType.Dispose();
            GC.KeepAlive(this);
            return true;
        }

        private void ChangeDefaultPinType()
        {
            // LoadPinDatabase has already said that the operation will be aborted.
            List<TactilePinInfo> tactilePinInfos = LoadPinDatabase()?.PinInfos ?? throw new ScannerUserCancelException();
            List<string> pinTypes = new List<string>();
            List<int> values = new List<int>();
            int value = 0;
            // Pin types are listed in database order with values 1 to n, and the first pin type is
            // preselected.
            foreach (TactilePinInfo tpi in tactilePinInfos)
            {
                pinTypes.Add(tpi.PinType);
                value++;
                values.Add(value);
            }

            MultiMessageBoxOptionsSettings<string> multiMessageBoxOptionsSettings = new MultiMessageBoxOptionsSettings<string>(Translation["pridenexPinTypesAvailable"], null, pinTypes, values);
            if (pinTypes.Count > 0)
            {
                multiMessageBoxOptionsSettings.UseAsDefaultValue = pinTypes[0];
            }

            string[] extraButtons = { "Ok", "Cancel" };
            MultiMessageBoxWithOptionsResult<string> multiMessageBoxWithOptionsResult = MultiMessageBoxWithOptionsMoveable.Show(Translation["pridenexSelectPinType"], multiMessageBoxOptionsSettings, extraButtons);
            if (multiMessageBoxWithOptionsResult.Result == 0)
            {
                // The choice is mapped back to a pin by its text, so when two pins share the same
                // PinType the first of them is taken. For example, picking "Y" from [X, Y, Z]
                // gives index 1. Cancelling keeps the current pin type.
                int index = pinTypes.IndexOf(multiMessageBoxWithOptionsResult.SelectedOption);
                TactilePinInfo tactilePinInfo = tactilePinInfos[index];
                m_defaultPinType = tactilePinInfo;
                AddLastSelectedPinTypeToUserSettings(tactilePinInfo.PinType);
            }

            GC.KeepAlive(this);
        }

        private TactilePinInfoDatabase LoadPinDatabase()
        {
            // A missing scanner directory throws an exception. A missing or unreadable database
            // file shows a message and returns null instead, and callers treat that null as a
            // cancel.
            string scannerDir = ScannerDir;
            if (!Directory.Exists(scannerDir))
            {
                throw new DentalScannerException(Translation["pridenexMissingConfigPath"] + scannerDir);
            }

            string pinDatabaseFile = ScannerSettings.DentalScanner_PRIDENEX_PinDatabaseFile;
            // The file is looked for in the "config" subfolder of the scanner directory.
            string pinDatabasePath = scannerDir + "\\config\\" + pinDatabaseFile;
            if (!File.Exists(pinDatabasePath))
            {
                string[] extraButtons =
                {
                    "Ok"
                };
                MultiMessageBoxMoveable.Show(
                    Translation["pridenexNoValidPinDatabaseFileExists"] + pinDatabasePath + "\n" +
                    Translation["pridenexMkaeSureAValidDatabaseExists"] + "\n" + Translation["pridenexOperationWillBeAborted"],
                    extraButtons);
                GC.KeepAlive(this);
                return null;
            }

            OpResult<TactilePinInfoDatabase> opResult = TactilePinInfoDatabase.LoadFromFile(pinDatabasePath);
            if (!opResult.Success)
            {
                string[] extraButtons =
                {
                    "Ok"
                };
                MultiMessageBoxMoveable.Show(
                    Translation["pridenexLoadFromFilePinDatabaseError"] + "\n" + opResult.GetErrorMessage() + "\n" +
                    Translation["pridenexOperationWillBeAborted"], extraButtons);
                GC.KeepAlive(this);
                return null;
            }
            TactilePinInfoDatabase result = opResult.Result;
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadDefaultPinType()
        {
            // Once a pin type is loaded, the method returns true without doing any work.
            if (m_defaultPinType == null)
            {
                string pinType = ScannerSettings.DentalScanner_PRIDENEX_DefaultPinType;
                if (File.Exists(ConfigBase.ApplicationSettings.UserSettingsFileFullName))
                {
                    // A pin type saved earlier in the user settings file wins over the configured
                    // default. If there is no saved value, or no user settings file, the default
                    // is written there.
                    if (Setting.QueryUserConfigFile(ConfigBase.ApplicationSettings.UserSettingsFileFullName, "ApplicationSettingsProviderCAD", "PRIDENEXLastSelectedPinTypeId", typeof(string), out _) is { } value)
                    {
                        pinType = value.ToString();
                    }
                    else
                    {
                        AddLastSelectedPinTypeToUserSettings(pinType);
                    }
                }
                else
                {
                    AddLastSelectedPinTypeToUserSettings(pinType);
                }

                TactilePinInfoDatabase tactilePinInfoDatabase = LoadPinDatabase();
                if (tactilePinInfoDatabase == null)
                {
                    return false;
                }

                if (tactilePinInfoDatabase.PinInfos.Count == 0)
                {
                    string[] extraButtons =
                    {
                        "Ok"
                    };
                    MultiMessageBoxMoveable.Show(Translation["pridenexPinDatabaseEmpty"] + "\n" + Translation["pridenexOperationWillBeAborted"], extraButtons);
                    GC.KeepAlive(this);
                    return false;
                }

                TactilePinInfo pinToSet = null;
                // The first pin whose PinType equals the chosen name becomes the default. An empty
                // database or a name with no match shows a message and returns false.
                foreach (TactilePinInfo current in tactilePinInfoDatabase.PinInfos)
                {
                    if (current.PinType == pinType)
                    {
                        pinToSet = current;
                        break;
                    }
                }

                if (pinToSet == null)
                {
                    string[] extraButtons =
                    {
                        "Ok"
                    };
                    MultiMessageBoxMoveable.Show(Translation.StringFormat("pridenexDefaultPinTypeNotFoundInDatabase", pinType) + "\n" + Translation["pridenexOperationWillBeAborted"], extraButtons);
                    GC.KeepAlive(this);
                    return false;
                }                

                m_defaultPinType = pinToSet;
            }

            return true;
        }

        private void AddLastSelectedPinTypeToUserSettings(string defaultPinTypeToAdd)
        {
            // The setting is marked as changed by the user and is not marked for removal.
            // SelectedValue and CurrentValue both carry the pin type.
            Setting setting = new Setting("PRIDENEXLastSelectedPinTypeId", (List<KeyValuePair<string, string>>)null)
            {
                MarkForRemovalFromUserSettings = false,
                WasModifiedByUser = true,
                SelectedValue = defaultPinTypeToAdd,
                CurrentValue = defaultPinTypeToAdd
            };
            // The result that ApplySetting reports is discarded.
            setting.ApplySetting(out _);
            GC.KeepAlive(this);
        }

    }
}
