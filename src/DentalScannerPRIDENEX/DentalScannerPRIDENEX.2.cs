using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Globalization;
using System.Linq;
using System.Timers;
using DentalScanner;
using DentalConfig.Utils;
using DentalScannerPRIDENEX;
using DentalConfigControl;
using DentalBaseDotNet;
using DentalConfig;
using DentalConfig.ScanManager.Model;

namespace DentalScannerPRIDENEX
{ 
	public partial class DentalScannerPRIDENEX : DentalScannerBase
	{
        public unsafe class SingleScan : DentalBaseDotNet.ViewerObject
        {
            public SingleScan(Viewer viewer)
                : base(viewer)
            {
            }


            #region Finalization

            ~SingleScan()
            {
                Dispose(false);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    try
                    {
                        ReleaseManagedResources();
                        return;
                    }
                    finally
                    {
                        base.Dispose(true);
                    }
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

            private void ReleaseManagedResources()
            {
                ReleaseUnmanagedResources();
            }

            private void ReleaseUnmanagedResources()
            {
            }

            #endregion

        }

        public class ImageInfo
        {
            private string textValue;

            private BitmapSource imageValue;

            public string Text
            {
                get
                {
                    return textValue;
                }
                set
                {
                    textValue = value;
                }
            }

            public BitmapSource Image
            {
                get
                {
                    return imageValue;
                }
                set
                {
                    imageValue = value;
                }
            }

            public ImageInfo(String keyword)
            {
                String text = ConfigBase.Translation[keyword];
                textValue = text;

                String pictureKeyword = keyword + ".Picture";
                BitmapSource bitmap = ConfigBase.Icon[pictureKeyword];
                imageValue = bitmap;
            }
        }

		// non public

		unsafe private IScannerController* m_pScannerController;
		
		unsafe private pridenexScannerStateObserver* m_pScannerStateObserver;

		private TriangulationMode m_TriangulationMode;

		private PRIDENEXExecuteControl m_PRIDENEXExecuteControl;

		private String m_MachinesPath;

		private bool m_KillDoAsync;

		private DentalScanDescription m_AsyncScanRunning;

		private double m_scanProgress;

		private DentalScanner.ScannerState m_State;

		private CultureInfo m_cultureDe;

		private bool m_tryingToInit;

		private DentalScanDescription m_ScanDescription;

		private int m_ScanIdentifier;

        private readonly Dictionary<int, int> m_currentModelScanIndexDictionary = new Dictionary<int, int>();

        private readonly List<SingleScan> m_currentModelScans = new List<SingleScan>();

        private String m_CalibFileName;
		
		private ScanStylus m_Stylus;

        private System.Timers.Timer m_InputTimer;

		private int m_timerInterval;

		private ScanJob m_currentScanJob;
		
		private List<ScanJob> m_jobsToDo;
		
		private TactilePinInfo m_defaultPinType;

		private TactilePinInfo m_currentScanningPinType;

        public unsafe DentalScannerPRIDENEX()
			: base()
		{
		    bool baseDisposed = false;
		    try
		    {
		        DLLSearchPathUtil.RegisterDLLDirectory(ScannerDir);

		        // create scan volume
		        ABox3 boundingBox;
		        Vec3 vec;
		        Vec3 vec2;

		        vec2 = new Vec3(45.0, 45.0, 55.0);
		        vec = new Vec3(-45.0, -45.0, 10.0);
		        boundingBox = new ABox3(vec, vec2);
		        ScanVolume = boundingBox;
		        m_pScannerController = (IScannerController*) 0;
		        m_pScannerStateObserver = (pridenexScannerStateObserver*) 0;
		        m_Stylus = null;
		        m_InputTimer = null;
		        m_timerInterval = 50;
		        m_ScanIdentifier = 0;
		        m_PRIDENEXExecuteControl = new PRIDENEXExecuteControl();
		        m_TriangulationMode = (TriangulationMode) 0;
		        m_jobsToDo = null;

		        PointCloudRenderingSize = ScannerSettings.DentalScanner_PRIDENEX_PointCloudRenderingSize;
		        m_defaultPinType = null;
		        m_currentScanningPinType = null;

		        // The flag is set only once every step has succeeded. If an exception escapes, the
		        // finally block disposes the base class.
		        baseDisposed = true;
		    }
		    finally
		    {
		        if (!baseDisposed)
		            base.Dispose(true);
		    }
		}

        #region Finalization

        ~DentalScannerPRIDENEX()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseManagedResources();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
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

		private void ReleaseManagedResources()
		{
			ReleaseUnmanagedResources();
		}

        private void ReleaseUnmanagedResources()
        {
            DLLSearchPathUtil.UnregisterDLLDirectory(ScannerDir);

            DestroyScannerInterfaceIfNecessary();
        }

        #endregion

        // virtual public

        /// <inheritdoc />
        public override CalibrationState CalibrationCheck()
		{
			if (!this.IsScannerPresent)
			{
				return CalibrationState.NotCalibrated;
			}

		    if (NeedsCalibrationAfterTimeout())
		    {
		        return CalibrationState.NotCalibrated;
		    }

		    return CalibrationState.CalibrationOk;
		}

		/// <inheritdoc />
        public override bool StopScan()
		{
            ScanJob locScanJob;

			ScannerState state = m_State;
            if (state == ScannerState.Scanning || state == ScannerState.Measuring)
			{
                locScanJob = m_currentScanJob;
                if (locScanJob != null)
                {
                    locScanJob.StopJob();
                }
			}

            GC.KeepAlive(this);

			return true;
		}
		
		/// <inheritdoc />
		public override bool DiscardScan()
		{
            // A running asynchronous scan is stopped first. If it cannot be stopped, the existing
            // scans are kept.
            if ((object)m_AsyncScanRunning != null)
            {
                if (StopScan() == false)
                {
                    return false;
                }
            }

			foreach (ViewerObject scan in m_currentModelScans)
			{
				if (scan != null)
				{
                    scan.Dispose();
				}
			}

            m_currentModelScans.Clear();
			m_currentModelScanIndexDictionary.Clear();

			// Resets the index that DealWithMalfunctionedJob and SelectAndSetDifferentPinType
			// compare with the last scan in the list.
			Module1.bjr = 0;

            GC.KeepAlive(this);

			return true;
		}

		/// <inheritdoc />
		public override bool PauseScan()
		{
            // not supported
			return false;
		}

		/// <inheritdoc />
		public override bool MoveTo(int a, int b)
		{
            // not supported
			return false;
		}

		/// <inheritdoc />
		public override void InitializeScannerViewer(Viewer viewer)
		{
			// A null viewer tears down the scanner interface before the base class detaches the
			// viewer.
			if (viewer == null)
			{
				DestroyScannerInterfaceIfNecessary();
			}

			base.InitializeScannerViewer(viewer);
            if (viewer != null) 
            {
                if (ScannerSettings.DentalScanner_ShowAPIDebugMessages == true)
                {
                    System.Windows.MessageBox.Show("DentalScannerPRIDENEX::InitializeScannerViewer ok");
                }
                if (m_Stylus == null)
                {
                    m_Stylus = new ScanStylus(ViewerForScannerRendering, this.ScanModelType);
                }
				// The timer is created only once. Its Elapsed handler then runs on the viewer's
				// thread through SynchronizingObject, and later calls only restart it.
				if (m_InputTimer == null)
				{
				    m_InputTimer = new System.Timers.Timer(m_timerInterval);
				    m_InputTimer.Elapsed += new ElapsedEventHandler(CatchOnInputTimerEvent);
				    m_InputTimer.SynchronizingObject = viewer;
				}

                m_InputTimer.AutoReset = true;
                m_InputTimer.Start();

                GC.KeepAlive(this);
            }
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SimulateScanningForDebugging()
		{
            // not supported
			return false;
		}

		/// <inheritdoc />
		public override void OnViewerDrawHudAfter()
		{
        }

		/// <inheritdoc />
		public override unsafe bool IsScanDecoratorObject(ViewerObject vo)
		{
			if (vo == null || vo.IsDisposedViewerObject)
			{
                GC.KeepAlive(this);
				return false;
			}

			ScanStylus stylus = m_Stylus;
			if (stylus == null)
			{
				return false;
			}
			
            if (m_pScannerController == (IScannerController*)null)
			{
				return false;
			}

			bool result = stylus.IsScanDecoratorObject(vo);
            GC.KeepAlive(this);
			return result;
		}

		// public

        public void ZoomToScans()
        {
            var viewer = ViewerForScannerRendering;
            ABox3 currentModelScanBox = CurrentModelScanBox;
            viewer.ZoomToBox(currentModelScanBox);
            ViewerForScannerRendering.ZoomToFullScene();
            GC.KeepAlive(this);
        }

		// public override

		public override Vec3 ScannerFrontDirection
		{
			get
			{
				Vec3 result = -Vec3.AxisY;
                GC.KeepAlive(this);
				return result;
			}
		}
		
		public override DevelopmentState ScannerDevelopmentState
		{
			get
			{
				return DevelopmentState.Development;
			}
		}

		public override int ScannerManagerVersion1Derived => 3;

        public override bool IsScannerPresent
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result;
                ScannerState state = m_State;
                // States 1, -1 and 6 count as no scanner present. Every other state counts as
                // present.
                if ((int)state != 1 && (int)state != -1 && (int)state != 6)
				{
					result = true;
				}
				else
				{
					result = false;
				}
				return result;
			}
		}

		public override DentalScanner.ScannerState State
		{
			get
			{
				return m_State;
			}
		}

		public override string DisplayName
		{
			get
			{
				return "Renishaw";
			}
		}

		public override DentalScanner.ScannerType ScannerType
		{
			get
			{
				return ScannerType.PRIDENEX;
			}
		}

		public override bool HasZAxisOrientation
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return true;
			}
		}

		public override bool IsProgressEventSupported
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		public override bool IsMeshingProgressSupported
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return true;
			}
		}

		public override double ScanProgress
		{
			get
			{
				return m_scanProgress;
			}
		}

		public override bool IsImplantReferenceScanner
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return true;
			}
		}

		public override bool SupportOverviewScan
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		public override bool PonticScanRequired
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return true;
			}
		}

		public override bool SupportsSingleScanFromCurrentView
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		public override bool IsCameraPreviewAvailable
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		public override bool NaturalTeethScanning
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				// not supported
			}
		}

		public override bool UseRawModelColoring
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				// not supported
			}
		}

		public override List<ViewerObject> CurrentRawModels
		{
			get
			{
				List<ViewerObject> result = new List<ViewerObject>();
				foreach (SingleScan singleScan in m_currentModelScans)
				{
					result.Add(singleScan);
				}
                GC.KeepAlive(this);
				return result;
			}
		}

		// non virtual public

		public ABox3 CurrentModelScanBox
		{
			get
			{
				ABox3 result = ABox3.EmptyBox;
				foreach (SingleScan singleScan in m_currentModelScans)
				{
					ABox3 other = singleScan.BoundingBox;
					result.ExtendBy(other);
				}

                GC.KeepAlive(this);
				return result;
			}
		}

		/// <summary>
		/// On first access the default pin is loaded from settings and the database. If that fails,
		/// reading this property throws ScannerUserCancelException rather than returning null.
		/// </summary>
		public TactilePinInfo DefaultPinType
		{
			get
			{
				TactilePinInfo result;
                TactilePinInfo nullableDefaultPinType = m_defaultPinType;
                if ((nullableDefaultPinType == null))
				{
                    // m_defaultPinType hasen't been set manually or via a job yet. We load it from the config file and set it as the default pin type
					if (!this.LoadDefaultPinType())
					{
						throw new ScannerUserCancelException();
					}
                    result = this.m_defaultPinType;
				}
				else
				{
					result = nullableDefaultPinType;
				}
				return result;
			}
			set
			{
                // save the pin type the user selected overriding the default pin
				m_defaultPinType = value;
			}
		}
		
		public TactilePinInfo CurrentScanningPinType
		{
			get
			{
				return m_currentScanningPinType;
			}
			set
			{
				m_currentScanningPinType = value;
			}
		}


        public static DentalScannerSettingsProviderPRIDENEX ScannerSettings
        {
            get { return GetSettings<DentalScannerSettingsProviderPRIDENEX>(); }
        }


		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsTurnedOver()
		{
			// A negative m_Turnedover marks the stylus as turned over. Turnover flips its sign.
			bool result = m_Stylus.m_Turnedover < 0;
			GC.KeepAlive(this);
			return result;
		}
		
		/// <summary>
		/// Turning over shifts m_ScanIdentifier by 2, upward when turning over and downward when
		/// turning back, so the two calls cancel each other.
		/// </summary>
		public void Turnover()
		{
			if (!this.IsTurnedOver())
			{
				int num = this.m_ScanIdentifier + 2;
                this.m_ScanIdentifier = num;
			}
			else
			{
				int num2 = this.m_ScanIdentifier - 2;
                this.m_ScanIdentifier = num2;
			}

			ScanStylus stylus = this.m_Stylus;
			stylus.m_Turnedover = -stylus.m_Turnedover;

			GC.KeepAlive(this);
		}

		public void ScanIdentifier(int id)
		{
			this.m_Stylus.InitScanStylus(id);
            this.m_ScanIdentifier = id;
		}

		public int GetBossMeasureScanID()
		{
			return 2;
		}

		public int GetScanCapMeasureScanID()
		{
			return 3;
		}
		
		public SphereObject AddSphereToViewer(double x, double y, double z)
		{
			double stylusRadius;

			Vec3 vec = new Vec3(x, y, z);
			stylusRadius = m_Stylus.m_StylusRadius;
			SphereObject result = Module1.dvy(ViewerForScannerRendering, stylusRadius, vec);
			GC.KeepAlive(this);
			return result;
		}

		public SplineCurveDrawingInterface AddSplinesToViewer(System.Drawing.Color color)
		{
			SplineCurveDrawingInterface splineObject = Module1.dvw(ViewerForScannerRendering, color);
		    splineObject.IsAddedToViewer = true;
		    splineObject.Visible = true;
			GC.KeepAlive(this);
			return splineObject;
		}

		private string GetMessageFromScannerControllerError(ScannerControllerError error)
		{
			string message = "";
			switch (error)
			{
			case ScannerControllerError.EnableMovementRequired:
			case ScannerControllerError.ScannerControllerResetRequired:
				message = ConfigBase.Translation["TactileScannerMovementError"];
				break;
			case ScannerControllerError.CalibrationRequired:
				message = ConfigBase.Translation["ScannerCalibrationRequired"];
				break;
			}

		    if (string.IsNullOrEmpty(message) == false)
		    {
		        message += Environment.NewLine;
		    }

		    string restartMessage = ConfigBase.Translation["ScannerErrorRestartMessage"];

			message += " PRIDENEX-Error-Code: " + ((int)error) + Environment.NewLine + restartMessage;

            string errorMessage = ConfigBase.Translation["pridenexError"] + message;

            GC.KeepAlive(this);
            return errorMessage;
        }
		
		private void DoScanAsync(object o)
		{
            DentalScanDescription descr = o as DentalScanDescription;

			if (descr != null)
            {
                try
                {
                }
                finally
                {
                    // The running marker is cleared in finally, before completion is posted to the
                    // viewer thread, so DiscardScan never tries to stop a scan that has already
                    // finished.
                    m_AsyncScanRunning = null;
                    if (ViewerForScannerRendering != null)
                    {
                        object[] args = new object[]
                        {
                            o
                        };
                        ViewerForScannerRendering.BeginInvoke(new WaitCallback(DoAsyncScanFinished), args);
                    }
                }
                GC.KeepAlive(this);
            }
        }

		private void DoAsyncScanFinished(object o)
		{
			DentalScanDescription descr = o as DentalScanDescription;

			if (descr != null)
            {
                int count = this.m_currentModelScans.Count;
                Exception errorException = descr.errorException;

                // A user break is not reported as an error, but the state still returns to Idle
                // and the finished event still fires.
                if (errorException != null && (errorException is UserBreakException) == false)
                {
                    this.InvokeDentalScannerError(errorException, descr);
                }

                if (m_State != ScannerState.Idle)
                {
                    m_State = ScannerState.Idle;
                    this.InvokeDentalScannerStateChanged();
                }
                this.InvokeDentalScannerScanFinished(descr);
            }
		}
		
        private void ViewerGetContextMenuStripContent(ToolStripItemCollection objectItem, ObjectPartInfo objPart)
        {
			if (objPart != null)
			{
				SingleScan singleScan = objPart.ViewerObject as SingleScan;
                if (singleScan == null)
                {
                    GC.KeepAlive(this);
                    return;
                }

				ObjectPartInfo objPartTagCopy = objPart;
                var item = new ToolStripMenuItem(ConfigBase.Translation["DeleteScan"] + " " + singleScan.Name, null, this.ContextMenu_OnMethod, "DeleteScan") { Tag = objPartTagCopy };
                objectItem.Add(item);
                GC.KeepAlive(this);
			}
        }

		private void ContextMenu_OnMethod(object sender, EventArgs e)
		{
            var obj = sender as ToolStripItem;
			if (obj != null)
			{
                ObjectPartInfo objectPartInfo = obj.Tag as ObjectPartInfo;
				if (objectPartInfo != null)
				{
					ViewerObject viewerObject = objectPartInfo.ViewerObject;
					object obj2 = objectPartInfo.obj;

					SingleScan scan = viewerObject as SingleScan;
					string delScanStr = "DeleteScan";
					if (obj.Name == delScanStr)
					{
						if (scan != null)
						{
							// Removes the scan from the list only.
							// m_currentModelScanIndexDictionary is left unchanged here.
							this.m_currentModelScans.Remove(scan);
							scan.Dispose();
						}
						GC.KeepAlive(this);
					}
				}
			}
		}
		
		private void DoJobs()
		{
			ScanJob currentJob;
			string[] btnLabels2;
			string[] btnLabels;

            ScannerUserCancelException ex = null;
		    PRIDENEXInternalLogicException pridenexInternalLogicException = null;
            PRIDENEXPluginException pridenexPluginException = null;
			PRIDENEXPinTypeException pridenexPinTypeException = null;
            Exception exception = null;

			Module1.bjr = 0;
			// Each pass picks one job, runs it and updates the queue. The loop ends only when
			// every job reports JobDone, or when a ScannerUserCancelException escapes to the
			// caller.
			while (AnyJobToDo()) // Main Job Loop
			{
                try
				{
					// Throws ScannerUserCancelException after showing a message when no job
					// qualifies. A queue whose remaining jobs are not done but neither need
					// scanning nor lack pick points therefore ends the loop.
					currentJob = GetHighestPriorityJob();
					m_currentScanJob = currentJob;

					if (currentJob != null)
					{
                        bool jobDone = false;
                        bool shouldKeepDoingJob = false;

                        int lastScanMeshVertexID = GetLastScanMeshVertexID();
					    // The last scan mesh vertex id is read before DoJob runs. The job then
					    // receives the vertex count from before its own scan is added.
					    currentJob.DoJob(CheckIfToShowScanNowOption(m_currentScanJob), ref jobDone,
					        ref shouldKeepDoingJob, lastScanMeshVertexID);

						// true if below scanJob scan selection happened or if scanJob scan selection question wasn't displayed because there weren't any pick points
                        if (jobDone)
                        {
                            SetToScanUpTo(m_currentScanJob);
                        }

                        // keep adding jobs is last job was successfully measuring
						if (m_currentScanJob.ExtraJobRequired && shouldKeepDoingJob == false)
						{
							// stop adding jobs if last job had an error: eg Pickpionts not found
							StopAskingForExtraJobs(m_currentScanJob);
						}

						// This runs after the truncation above, so it checks whichever job is now
						// last in the list.
						CheckIfNeedToScanNeedsActivation();
					}
				}
                catch (ScannerUserCancelException userCancelException)
                {
                    ex = userCancelException;
                    // Note: m_currentScanJob might be null when Cancel is pressed
                    throw ex;
                }
				catch (PRIDENEXPinTypeException pridenexPinTypeException2)
				{
					// The job is not counted as failed. The user picks another pin, and the job is
					// replaced by a clean clone that the next pass runs again.
					pridenexPinTypeException = pridenexPinTypeException2;

					pridenexPinTypeException = null;
					// rinse & repeat the job

				    SelectAndSetDifferentPinType(m_currentScanJob);
				}
				catch (PRIDENEXPluginException pridenexPluginException2)
				{
					pridenexPluginException = pridenexPluginException2;
					string errorMessage = GetMessageFromScannerControllerError(pridenexPluginException.ControllerError);
					btnLabels = new string[]
					{
						ConfigBase.Translation["pridenexOk"]
					};
					MultiMessageBoxMoveable.Show(errorMessage, btnLabels);

					btnLabels2 = new string[]
						{
							ConfigBase.Translation["pridenexYes"],
							ConfigBase.Translation["pridenexNo"]
						};
					
					// Button index 0 is "Yes". Yes retries the job through a fresh clone, and any
					// other answer cancels the queue.
					if (MultiMessageBoxMoveable.Show(ConfigBase.Translation["pridenexLastScanStepDidnTWork"], btnLabels2) == 0)
					{
						DealWithMalfunctionedJob(m_currentScanJob);
					}
					else
					{
						throw new ScannerUserCancelException();
					}
				}
				catch (PRIDENEXInternalLogicException pridenexInternalLogicException2)
				{
					pridenexInternalLogicException = pridenexInternalLogicException2;
					btnLabels2 = new string[]
					{
						ConfigBase.Translation["pridenexYes"],
						ConfigBase.Translation["pridenexNo"]
					};
					if (MultiMessageBoxMoveable.Show(pridenexInternalLogicException.Message + "\n\n" + ConfigBase.Translation["pridenexLastScanStepDidnTWork"], btnLabels2) == 0)
					{
						DealWithMalfunctionedJob(m_currentScanJob);
					}
					else
					{
						throw new ScannerUserCancelException();
					}
				}
				catch (Exception exception2)
				{
					exception = exception2;
					btnLabels2 = new string[]
					{
						ConfigBase.Translation["pridenexYes"],
						ConfigBase.Translation["pridenexNo"]
					};

					if (MultiMessageBoxMoveable.Show(exception.ToString() + "\n\n" + ConfigBase.Translation["pridenexLastScanStepDidnTWork"], btnLabels2) == 0)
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
		/// Disposes every queued job before dropping the list. With initQueue false the queue stays
		/// null afterward, and AnyJobToDo would then throw on it. The stylus is also turned back,
		/// so a new queue always starts un-turned.
		/// </summary>
		private void CleanInitJobsList(bool deleteAllJobs, bool initQueue)
		{
			if (m_jobsToDo != null)
			{
				for (int i = 0; i < m_jobsToDo.Count; i++)
				{
					ScanJob job = m_jobsToDo[i];
                    if (job != null)
					{
                        job.Dispose();
					}
				}
				IDisposable disposableQueue = m_jobsToDo as IDisposable;
                if (disposableQueue != null)
				{
                    disposableQueue.Dispose();
				}

				m_jobsToDo = null;
			}

			if (initQueue && m_jobsToDo == null)
			{
				m_jobsToDo = new List<ScanJob>();
			}

			// Turnover also lowers m_ScanIdentifier by 2, so the identifier returns to its base
			// value together with the stylus.
			if (IsTurnedOver())
			{
				Turnover();
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool AnyJobToDo()
		{
			int num;
			bool result = false;
			
			// An empty queue means nothing to do. A queue is otherwise busy as long as at least
			// one job is not done.
			if (m_jobsToDo.Count == 0)
			{
                GC.KeepAlive(this);
                return false;
			}

		    for (num = 0; num < m_jobsToDo.Count; num++)
		    {
		        if (!m_jobsToDo[num].JobDone())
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
			bool result = false;
			// Decides whether the running job may offer a "scan now" choice. The last job in the
			// queue never offers it.
			int num = m_jobsToDo.IndexOf(scanJob);
			if (num == m_jobsToDo.Count - 1)
			{
                GC.KeepAlive(this);
				return false;
			}
			
			// This job still needs to scan without pick points while the next job already has
			// them. The choice would come too early, so it is not offered.
			if (num < m_jobsToDo.Count - 1 && scanJob.NeedToScan && !scanJob.PickPointsTaken() && m_jobsToDo[num + 1].PickPointsTaken())
			{
                GC.KeepAlive(this);
				return false;
			}

		    int num4 = 0;
		    // Once any job in the queue has pick points, the option is shown. The loop returns on
		    // the first match, and the check below only runs when no job has pick points.
		    for (int i = 0; i < m_jobsToDo.Count; i++)
		    {
		        if (m_jobsToDo[i].PickPointsTaken())
		        {
		            num4++;
		        }
		        if (num4 > 0)
		        {
		            return true;
		        }
		    }

		    // When no job has pick points, the option is shown for a job that is not marked to
		    // scan only if the following job also has none.
		    if (num < m_jobsToDo.Count - 1 && !scanJob.NeedToScan && !scanJob.PickPointsTaken())
		    {
		        result = !m_jobsToDo[num + 1].PickPointsTaken();
		    }
            GC.KeepAlive(this);
		    return result;
		}

		/// <summary>
		/// Marks every unfinished job up to and including scanJob to be scanned. Jobs after it are
		/// left untouched. IndexOf returns -1 for a job not in the queue, and then nothing is
		/// marked.
		/// </summary>
		private void SetToScanUpTo(ScanJob scanJob)
		{
			int num = m_jobsToDo.IndexOf(scanJob);

            for (int i = 0; i <= num; i++)
			{
				ScanJob job = m_jobsToDo[i];
				if (!job.JobDone())
				{
					job.NeedToScan = true;
				}
			}

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Removes scanJob and every job after it. For example, with 5 jobs and scanJob at index 2,
		/// count is 3 and indexes 2 to 4 are removed. A job not in the queue gives index -1, which
		/// RemoveRange rejects.
		/// </summary>
		private void StopAskingForExtraJobs(ScanJob scanJob)
		{
			int index = m_jobsToDo.IndexOf(scanJob);
			// Kept alongside the removal so the two stay in step.
			int count = m_jobsToDo.Count - index;
			m_jobsToDo.RemoveRange(index, count);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns the first unfinished job in queue order that is marked to scan or still lacks
		/// pick points. Position in the list is the priority.
		/// </summary>
		private ScanJob GetHighestPriorityJob()
		{
			if (AnyJobToDo())
			{
				for (int i = 0; i < m_jobsToDo.Count; i++)
				{
					ScanJob job = m_jobsToDo[i];
					if (!job.JobDone() && (job.NeedToScan || !job.PickPointsTaken()))
					{
                        return job;
					}
				}
			}

            string[] btnLabels = new string[]
            {
                ConfigBase.Translation["pridenexOk"]
            };
            MultiMessageBoxMoveable.Show(ConfigBase.Translation["pridenexGetHighestPriorityJobError"], btnLabels);
            throw new ScannerUserCancelException();
        }

		/// <summary>
		/// Once the last job has pick points but is not yet marked to scan, all unfinished jobs are
		/// switched to scanning. Collecting pick points is then complete. Requires a non-empty
		/// queue, because index Count - 1 is read directly.
		/// </summary>
		private void CheckIfNeedToScanNeedsActivation()
		{
			int num = m_jobsToDo.Count - 1;
			ScanJob job = m_jobsToDo[num];
			
			if (!job.JobDone() && !job.NeedToScan && job.PickPointsTaken())
			{
				for (int i = 0; i < m_jobsToDo.Count; i++)
				{
					ScanJob job2 = m_jobsToDo[i];
					if (!job2.JobDone())
					{
						job2.NeedToScan = true;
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

		/// <summary>
		/// Keeps the replacement at the same index, so its priority in GetHighestPriorityJob is
		/// unchanged.
		/// </summary>
		private void ReplaceJobInJobsList(ScanJob thisOne, ScanJob withNewOne)
		{
			int index = m_jobsToDo.IndexOf(thisOne);
			m_jobsToDo.RemoveAt(index);
			m_jobsToDo.Insert(index, withNewOne);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The last model scan is dropped only when Module1.bjr points at the final entry in
		/// m_currentModelScans. The job is then cleaned, cloned into its own slot and disposed, and
		/// the clone runs on a later pass.
		/// </summary>
		private void DealWithMalfunctionedJob(ScanJob malfunctionedJob)
		{
			if (Module1.bjr == m_currentModelScans.Count - 1)
			{
				SingleScan singleScan = m_currentModelScans[Module1.bjr];
                singleScan.IsAddedToViewer = false;

				m_currentModelScans.Remove(singleScan);
                m_currentModelScanIndexDictionary.Remove(Module1.bjr);
                if (singleScan != null) singleScan.Dispose();
            }

			malfunctionedJob.CleanJob();
			// The clone is taken after CleanJob, so it starts from the cleaned state of the failed
			// job.
			ScanJob withNewOne = malfunctionedJob.CloneJob();
			ReplaceJobInJobsList(malfunctionedJob, withNewOne);
            if (malfunctionedJob != null) malfunctionedJob.Dispose();
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool AskUserForWaxupStylusAndStrategyType(ref int useStylus, ref bool itIsAWithBoundsScan)
		{
		    // When both questions are enabled, a single dialog asks for stylus and strategy
		    // together. Otherwise each enabled question gets its own dialog.
		    if (ScannerSettings.DentalScanner_PRIDENEX_WaxupAskUserForStylusType && ScannerSettings.DentalScanner_PRIDENEX_WaxupAskUserForWaxupSamplingStrategy)
		    {
		        List<ImageInfo> item = new List<ImageInfo>()
                {
                    new ImageInfo("pridenexStyliAOnly"),
                    new ImageInfo("pridenexStyliBOnly"),
                };

            
		        List<int> widthValues = new List<int>()
                {
                    1, 2
                };

			
                MultiMessageBoxOptionsSettings<ImageInfo> settings = new MultiMessageBoxOptionsSettings<ImageInfo>("", Module1.CreateStylusTemplate(), item, widthValues)
                {
                    UseAsDefaultValue = item[1],
                    ItemsPanelTemplate = Module1.CreatePanelTemplate()
                };
			
                String[] btnLabels = new String[] { "pridenexIsAHealthyTeethWaxup", "pridenexIsASegmentedWaxupWaxup", "pridenexCancel" };

                MultiMessageBoxWithOptionsResult<ImageInfo> result = MultiMessageBoxWithOptionsMoveable.Show<ImageInfo>(ConfigBase.Translation["pridenexSelectStylusAndSamplingStrategy"], settings, btnLabels);
                // Button 0 means a with-bounds (healthy teeth) scan, button 1 a segmented one, and
                // button 2 cancels. Any other result leaves the value the caller passed in.
                if (result.Result == 0)
                {
                    itIsAWithBoundsScan = true;
                }
                else if (result.Result == 1)
                {
                    itIsAWithBoundsScan = false;
                }
                else if (result.Result == 2)
                {
                    GC.KeepAlive(this);
                    return false;
                }

                ImageInfo selectedOption = result.SelectedOption;
                // The stylus is found by comparing translated text. useStylus is 0 for stylus A
                // and 1 for stylus B. A text matching neither leaves the caller's value.
                if (selectedOption.Text == ConfigBase.Translation["pridenexStyliAOnly"])
                {
                    useStylus = 0;
                }
                else if (selectedOption.Text == ConfigBase.Translation["pridenexStyliBOnly"])
                {
                    useStylus = 1;
                }
            }
		    else
		    {
                if (ScannerSettings.DentalScanner_PRIDENEX_WaxupAskUserForStylusType)
		        {
		            if (!AskUserForStylusType(ref useStylus))
		            {
						return false;
					}
				}

		        if (ScannerSettings.DentalScanner_PRIDENEX_WaxupAskUserForWaxupSamplingStrategy)
		        {
		            List<string> repeatedMessageKeywords = new List<string>()
                    {
                        "pridenexIsAHealthyTeethWaxup",
                        "pridenexIsASegmentedWaxupWaxup",
                        "pridenexCancel"
                    };

					int num = MultiMessageBoxMoveable.Show(
						ConfigBase.Translation["pridenexSelectSamplingStrategy"],
						repeatedMessageKeywords);
				if (num == 0)
					{
						itIsAWithBoundsScan = true;
					}
					else if (num == 1)
					{
						itIsAWithBoundsScan = false;
					}
					else if (num == 2)
					{
						GC.KeepAlive(this);
						return false;
					}
				}
			}

			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool AskUserForStylusType(ref int useStylus)
		{
			List<ImageInfo> item = new List<ImageInfo>
			{
				new ImageInfo("pridenexStyliAOnly"),
				new ImageInfo("pridenexStyliBOnly")
			};
			List<int> widthValues = new List<int>
			{
				1,
				2
			};
			MultiMessageBoxOptionsSettings<ImageInfo> settings = new MultiMessageBoxOptionsSettings<ImageInfo>("", Module1.CreateStylusTemplate(), item, widthValues);
			settings.UseAsDefaultValue = item[1];
			settings.ItemsPanelTemplate = Module1.CreatePanelTemplate();

			string[] btnLabels = new string[]
			{
				"Ok",
				"pridenexCancel"
			};
			
			MultiMessageBoxWithOptionsResult<ImageInfo> multiMessageBoxWithOptionsResult = MultiMessageBoxWithOptionsMoveable.Show<ImageInfo>(ConfigBase.Translation["pridenexSelectStylusForSampling"], settings, btnLabels);
			// The selection is read before the cancel check. useStylus is therefore set even when
			// the call returns false.
			ImageInfo selectedOption = multiMessageBoxWithOptionsResult.SelectedOption;
			if (selectedOption.Text == ConfigBase.Translation["pridenexStyliAOnly"])
			{
				useStylus = 0;
            }
            else if (selectedOption.Text == ConfigBase.Translation["pridenexStyliBOnly"])
			{
				useStylus = 1;
			}

		    if (multiMessageBoxWithOptionsResult.Result == 1)
		    {
		        GC.KeepAlive(this);
                return false;
		    }
            return true;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		private bool AskUserForSubstructureScanType(ref int SubstructureScanType)
		{
			string[] btnLabels = new string[]
			{
				ConfigBase.Translation["pridenexScanBarStructure"],
				ConfigBase.Translation["pridenexScanWaxupStructure"],
				ConfigBase.Translation["pridenexScanGingivaStructure"],
				"pridenexCancel"
			};
			int num = MultiMessageBoxMoveable.Show(ConfigBase.Translation["pridenexSelectSubstructureScanType"], btnLabels);
			
			// Button 3 is cancel. Buttons 0 to 2 are returned as the scan type: bar, waxup or
			// gingiva.
			if (num == 3)
			{
				GC.KeepAlive(this);
				return false;
			}

			SubstructureScanType = num;
			return true;
		}
		
        [return: MarshalAs(UnmanagedType.U1)]
		private bool SelectAndSetDifferentPinType(ScanJob jobToChangePinType)
		{
            // The user picks the new pin before the job is rebuilt. The clone made below then runs
            // with the updated default pin.
            ChangeDefaultPinType();
			
			if (Module1.bjr == m_currentModelScans.Count - 1)
			{
				SingleScan singleScan = m_currentModelScans[Module1.bjr];
			    singleScan.IsAddedToViewer = false;
				m_currentModelScans.Remove(singleScan);
				m_currentModelScanIndexDictionary.Remove(Module1.bjr);
			    if (singleScan != null) singleScan.Dispose();
			}

			jobToChangePinType.CleanJob();
			ScanJob withNewOne = jobToChangePinType.CloneJob();
			ReplaceJobInJobsList(jobToChangePinType, withNewOne);
            if (jobToChangePinType != null) jobToChangePinType.Dispose();

            GC.KeepAlive(this);

			return true;
		}

		private void ChangeDefaultPinType()
		{
            // The dialog options follow the order of the database. The selected text is mapped
            // back to a pin through its index, so two pins with the same PinType name resolve to
            // the first one.
            var items = LoadPinDatabase().PinInfos;

		    List<string> repeatedMessageKeywords = new List<string>();
		    List<int> widthValues = new List<int>();
		    int count = 0;

		    foreach (TactilePinInfo pinDatabase in items)
		    {
			    repeatedMessageKeywords.Add((string) pinDatabase.PinType);
			    count++;
			    widthValues.Add(count);
            }

		    MultiMessageBoxOptionsSettings<string> settings = new MultiMessageBoxOptionsSettings<string>(ConfigBase.Translation["pridenexPinTypesAvailable"], null, repeatedMessageKeywords, widthValues);
		    if (repeatedMessageKeywords.Count > 0)
		    {
		        settings.UseAsDefaultValue = repeatedMessageKeywords[0];
		    }

		    string[] btnLabels = new string[]
		    {
		        "Ok",
		        "Cancel"
		    };
		    MultiMessageBoxWithOptionsResult<string> multiMessageBoxWithOptionsResult = MultiMessageBoxWithOptionsMoveable.Show<string>(ConfigBase.Translation["pridenexSelectPinType"], settings, btnLabels);
		    // Only "Ok" (index 0) changes the default pin and stores it in user settings. On
		    // cancel the previous default stays in place and the job is still retried.
		    if (multiMessageBoxWithOptionsResult.Result == 0)
		    {
		        int index = repeatedMessageKeywords.IndexOf(multiMessageBoxWithOptionsResult.SelectedOption);

		        TactilePinInfo pinInfo = items[index];

		        m_defaultPinType = pinInfo;

                // Save the pin the user selected for future use
		        AddLastSelectedPinTypeToUserSettings(pinInfo.PinType);
		    }

			GC.KeepAlive(this);
		}

		private TactilePinInfoDatabase LoadPinDatabase()
        {
            string machinePath = ScannerDir;
            if (System.IO.Directory.Exists(machinePath) == false)
            {
                throw new DentalScanner.DentalScannerException(ConfigBase.Translation["pridenexMissingConfigPath"] + machinePath);
            }

            string @config = ScannerSettings.DentalScanner_PRIDENEX_PinDatabaseFile;
            // The database file is looked up under the config folder of the scanner directory,
            // using the file name taken from the scanner settings.
            string fullConfigFilePath = machinePath + @"\config\" + @config;
            if (File.Exists(fullConfigFilePath) == false)
			{
				string[] btnLabels = new string[]
				{
					"Ok"
				};
				MultiMessageBoxMoveable.Show(ConfigBase.Translation["pridenexNoValidPinDatabaseFileExists"] + fullConfigFilePath + "\n" + ConfigBase.Translation["pridenexMkaeSureAValidDatabaseExists"] + "\n" + ConfigBase.Translation["pridenexOperationWillBeAborted"], btnLabels);
                GC.KeepAlive(this);
				// Returns null after telling the user, both here and for a failed load. Callers
				// must check for null.
				return null;
			}

            var loadResult = TactilePinInfoDatabase.LoadFromFile(fullConfigFilePath);
            if (loadResult.Success == false)
			{
				string[] btnLabels = new string[]
				{
					"Ok"
				};
                MultiMessageBoxMoveable.Show(ConfigBase.Translation["pridenexLoadFromFilePinDatabaseError"] + "\n" + loadResult.GetErrorMessage() + "\n" + ConfigBase.Translation["pridenexOperationWillBeAborted"], btnLabels);
                GC.KeepAlive(this);
				return null;
			}

            var result = loadResult.Result;
			
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadDefaultPinType()
		{
			// This runs only while no default pin is set. Once one is chosen, it stays until it is
			// replaced.
			if (m_defaultPinType == null)
			{
                // check the settings whether a specific pin type should always be used from now on
				string pinType = ScannerSettings.DentalScanner_PRIDENEX_DefaultPinType;

                // A pin id stored in user settings takes precedence over the configured default.
                // If the id is missing, the configured default is written to user settings, so
                // later runs read it from there.
                String userConfigFile = ConfigBase.ApplicationSettings.UserSettingsFileFullName;
			    if (File.Exists(userConfigFile))
			    {
			        bool gotValueFromFile = false;

			        object lastSelectedPinTypeFromUserSettings =
			            Setting.QueryUserConfigFile(
                            ConfigBase.ApplicationSettings.UserSettingsFileFullName,
			                "ApplicationSettingsProviderCAD",
			                "PRIDENEXLastSelectedPinTypeId",
			                typeof (string),
			                out gotValueFromFile);

			        if (lastSelectedPinTypeFromUserSettings == null)
			        {
			            AddLastSelectedPinTypeToUserSettings(pinType);
			                // save the value in user settings for future user access
					}
			        else
			        {
			            pinType = lastSelectedPinTypeFromUserSettings.ToString();
			        }
			    }
			    else
			    {
			        AddLastSelectedPinTypeToUserSettings(pinType);
			            // save the value in user settings for future user access
				}

			    var db = LoadPinDatabase();
				if (db == null)
				{
					return false;
				}

                if (db.PinInfos.Count == 0)
                {
                    string[] btnLabels = new string[]
					{
						"Ok"
					};
					MultiMessageBoxMoveable.Show(ConfigBase.Translation["pridenexPinDatabaseEmpty"] + "\n" + ConfigBase.Translation["pridenexOperationWillBeAborted"], btnLabels);
					GC.KeepAlive(this);
					return false;
				}

                TactilePinInfo candidatePinInfo = null;

			    foreach (TactilePinInfo pinInfo in db.PinInfos)
			    {
			        // Matches on exact PinType text, and the first match in the database wins.
			        if (pinInfo.PinType == pinType)
			        {
			            candidatePinInfo = pinInfo;
			            break;
			        }
			    }

                if (candidatePinInfo == null)
				{
					string[] btnLabels = new string[]
					{
						"Ok"
					};
					MultiMessageBoxMoveable.Show(ConfigBase.Translation.StringFormat("pridenexDefaultPinTypeNotFoundInDatabase", pinType) + "\n" + ConfigBase.Translation["pridenexOperationWillBeAborted"], btnLabels);
					GC.KeepAlive(this);
					return false;
				}

                m_defaultPinType = candidatePinInfo;
			}
			return true;
		}

        private void AddLastSelectedPinTypeToUserSettings(String defaultPinTypeToAdd)
		{
		    // Marked as modified by the user and not for removal, so the chosen pin id is kept in
		    // the user settings file and LoadDefaultPinType finds it on the next load.
		    Setting setting = new
                Setting("PRIDENEXLastSelectedPinTypeId", null)
		    {
		        MarkForRemovalFromUserSettings = false,
                WasModifiedByUser = true,
		        SelectedValue = defaultPinTypeToAdd,
		        CurrentValue = defaultPinTypeToAdd
		    };
		    bool success = false;
            setting.ApplySetting(out success);

            GC.KeepAlive(this);

		}
	}
}
