using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using DentalBaseDotNet;
using DentalScanner;
using static DentalConfig.ConfigBase;

namespace DentalScannerPRIDENEX
{
	public partial class DentalScannerPRIDENEX
	{
		/// <summary>
		/// Points per revolution of a spiral, per section, or around a reference object.
		/// </summary>
		private const uint PointsPerSection = 64;

		private DateTime m_initStarted;

		/// <summary>
		/// The jobs' scan definitions; they stay valid while the jobs live.
		/// </summary>
		private readonly List<IntPtr> m_scanDefinitions = new List<IntPtr>();

		/// <summary>
		/// Runs the scan on a worker thread; the finish event follows on the viewer's thread.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool DoScan(DentalScanDescription scanDescription)
		{
			m_ScanDescription = scanDescription;
			m_AsyncScanRunning = scanDescription;
			m_State = ScannerState.Scanning;
			InvokeDentalScannerStateChanged();
			Thread worker = new Thread(DoScanAsync) { IsBackground = true };
			worker.SetApartmentState(ApartmentState.STA);
			worker.Start(scanDescription);
			GC.KeepAlive(this);
			return true;
		}

		/// <summary>
		/// Creates, connects and configures the controller (SafeInit). The state waits for the
		/// standby position, which CatchOnInputTimerEvent watches.
		/// </summary>
		internal unsafe void InitScannerInterface()
		{
			if (m_pScannerController != null)
			{
				return;
			}

			DentalScannerSettingsProviderPRIDENEX settings = ScannerSettings;
			// The framework is installed on the system drive (under Windows, in its Windows folder).
			string systemDrive = Path.GetPathRoot(typeof(object).Assembly.Location);
			m_MachinesPath = settings.DentalScanner_PRIDENEX_Directory.Replace("?WindowsInstallDrive?", systemDrive) + settings.DentalScanner_PRIDENEX_ScannerName;
			m_CalibFileName = m_MachinesPath + "\\calibration.dat";
			m_pScannerController = PridenexGlobals.CreateScannerController();
			m_pScannerStateObserver = (pridenexScannerStateObserver*)Marshal.AllocHGlobal(sizeof(pridenexScannerStateObserver));
			PridenexGlobals.ConstructStateObserver(&m_pScannerStateObserver->m_Base);
			PridenexGlobals.SetStateObserver(&m_pScannerStateObserver->m_Base);
			m_tryingToInit = true;
			m_initStarted = DateTime.Now;
			m_State = ScannerState.Waiting_initToStandbyPosition;
			InvokeDentalScannerStateChanged();

			ScannerControllerError error;
			fixed (char* name = settings.DentalScanner_PRIDENEX_ScannerName)
			{
				error = PridenexGlobals.ConnectScanner(name);
			}
			if (error == ScannerControllerError.NoError)
			{
				fixed (char* path = m_MachinesPath)
				{
					error = PridenexGlobals.ConfigureScanner(path);
				}
			}
			if (error != ScannerControllerError.NoError)
			{
				InitFailed(error);
			}
		}

		/// <summary>
		/// The controller reached its standby position (SafeNext).
		/// </summary>
		internal void FinishInit()
		{
			if (!m_tryingToInit)
			{
				return;
			}
			m_tryingToInit = false;
			m_State = ScannerState.Ready;
			InvokeDentalScannerStateChanged();
		}

		/// <summary>
		/// During start-up, ends it with the controller's error or the time-out (SafeAbort);
		/// otherwise stops the running scan.
		/// </summary>
		internal unsafe void AbortOperation()
		{
			if (!m_tryingToInit)
			{
				StopScan();
				return;
			}
			IScannerControllerStateObserver observed = m_pScannerStateObserver->m_Base;
			InitFailed(observed.state == ControllerState.Error ? observed.error : ScannerControllerError.InitialisationTimeout);
		}

		private void InitFailed(ScannerControllerError error)
		{
			DestroyScannerInterfaceIfNecessary();
			m_State = ScannerState.Error_Internal;
			InvokeDentalScannerStateChanged();
			InvokeDentalScannerError(new DentalScannerException(GetMessageFromScannerControllerError(error)), this);
		}

		private unsafe void DestroyScannerInterfaceIfNecessary()
		{
			if (m_pScannerController == null)
			{
				return;
			}
			PridenexGlobals.SetStateObserver(null);
			PridenexGlobals.DestroyStateObserver(&m_pScannerStateObserver->m_Base);
			Marshal.FreeHGlobal((IntPtr)m_pScannerStateObserver);
			m_pScannerStateObserver = null;
			PridenexGlobals.ShutdownNative();
			m_pScannerController = null;
			m_tryingToInit = false;
			m_State = ScannerState.NotConnected;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool NeedsCalibrationAfterTimeout()
		{
			return DateTime.Now - File.GetLastWriteTime(m_CalibFileName) > TimeSpan.FromDays(ScannerSettings.DentalScanner_PRIDENEX_CalibrationTimeOutDays);
		}

		/// <summary>
		/// On the viewer's thread: moves the stylus with the controller's, and leads the start-up
		/// on to ready, or to its error or time-out, through the execute control.
		/// </summary>
		private unsafe void CatchOnInputTimerEvent(object sender, ElapsedEventArgs e)
		{
			if (m_pScannerController == null)
			{
				return;
			}
			double x, y, z;
			if (PridenexGlobals.GetStylusPosition(&x, &y, &z) == ScannerControllerError.NoError)
			{
				m_Stylus.SetPosition(new Vec3(x, y, z));
			}
			if (m_tryingToInit)
			{
				ControllerState state = m_pScannerStateObserver->m_Base.state;
				if (state == ControllerState.Standby)
				{
					m_PRIDENEXExecuteControl.Next();
				}
				else if (state == ControllerState.Error || (DateTime.Now - m_initStarted).TotalSeconds > ScannerSettings.DentalScanner_PRIDENEX_InitTimeoutSeconds)
				{
					m_PRIDENEXExecuteControl.AbortOperation();
				}
			}
		}

		/// <summary>
		/// Vertices are numbered across the scans; -1 when there are none.
		/// </summary>
		private int GetLastScanMeshVertexID()
		{
			int count = 0;
			foreach (SingleScan scan in m_currentModelScans)
			{
				count += scan.Vertices.Count;
			}
			return count - 1;
		}

		/// <summary>
		/// A job's points become a scan in the viewer and in the scans; the index map keeps its
		/// first vertex.
		/// </summary>
		internal void AddScan(string name, List<Vec3> points, int startScanMeshVertexID)
		{
			SingleScan scan = new SingleScan(ViewerForScannerRendering) { Name = name };
			scan.Vertices.AddRange(points);
			scan.IsAddedToViewer = true;
			scan.Visible = true;
			m_currentModelScans.Add(scan);
			PridenexGlobals.CurrentScanIndex = m_currentModelScans.Count - 1;
			m_currentModelScanIndexDictionary[PridenexGlobals.CurrentScanIndex] = startScanMeshVertexID;
		}

		/// <summary>
		/// Builds the jobs of the description's kind from its settings; false when the user
		/// cancels a dialog.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool AddScanJobs(DentalScanDescription description)
		{
			DentalScannerSettingsProviderPRIDENEX settings = ScannerSettings;
			List<int> teeth = description.TeethNumbers;
			switch (description.ScanModelType)
			{
				case ScanModelType.Preparation:
				case ScanModelType.Abutment:
					double pitch = description.ScanModelType == ScanModelType.Preparation ? settings.DentalScanner_PRIDENEX_PreparationHelicalPitch : settings.DentalScanner_PRIDENEX_ScanAbutmentHelicalPitch;
					foreach (int tooth in teeth)
					{
						AddJob("pridenex" + description.ScanModelType + "Scan", new List<int> { tooth }, ScanType.Spiral, PickPointType.Centre, 1, pitch, 1, 0);
					}
					return true;
				case ScanModelType.Pontic:
					foreach (int tooth in teeth)
					{
						AddJob("pridenexPonticScan", new List<int> { tooth }, ScanType.Sections, PickPointType.Boundary, 2, settings.DentalScanner_PRIDENEX_PonticMaxSectionSeparation, 1, 0);
					}
					return true;
				case ScanModelType.BiteImpression:
					AddJob("pridenexBiteImpressionScan", teeth, ScanType.Sections, PickPointType.Boundary, 2, settings.DentalScanner_PRIDENEX_BiteImpressionMaxSectionSeparation, settings.DentalScanner_PRIDENEX_BlockBiteImpressionScanBoundingLimitRatio, 0);
					return true;
				case ScanModelType.HealthyTeeth:
					// Sampled as a waxup with bounds, which the waxup dialog calls a healthy teeth waxup.
					AddJob("pridenexHealthyTeethScan", teeth, ScanType.Sections, PickPointType.Boundary, 2, settings.DentalScanner_PRIDENEX_WaxupWithBoundsSectionSeparationA, settings.DentalScanner_PRIDENEX_BlockHealthyTeethScanBoundingLimitRatio, 0);
					return true;
				case ScanModelType.Gingiva:
					return AddGingivaJob(teeth);
				case ScanModelType.GingivaSingleImplant:
					AddJob("pridenexGingivaSingleImplantScan", teeth, ScanType.Sections, PickPointType.Boundary, 2, settings.DentalScanner_PRIDENEX_GingivaSingleImplantSectionSeparation, 1, 0);
					return true;
				case ScanModelType.Waxup:
					return AddWaxupJob(teeth);
				case ScanModelType.Substructure:
					int substructureScanType = 0;
					if (!AskUserForSubstructureScanType(ref substructureScanType))
					{
						return false;
					}
					if (substructureScanType == 1)
					{
						return AddWaxupJob(teeth);
					}
					if (substructureScanType == 2)
					{
						return AddGingivaJob(teeth);
					}
					AddJob("pridenexBarScan", teeth, ScanType.Curve, PickPointType.CurvePoint, 3, settings.DentalScanner_PRIDENEX_WaxupCurveSectionSeparationA, 1, 0);
					return true;
				case ScanModelType.ReferenceObjects:
					// From the second object on, each is scanned only while the user wants another.
					for (int i = 0; i < settings.DentalScanner_PRIDENEX_MaxNumberOfReferenceObjects; i++)
					{
						ScanJob boss = AddJob("pridenexBossScan", teeth, ScanType.ReferenceObject, PickPointType.Centre, 1, 0, 1, GetBossMeasureScanID());
						if (i > 0)
						{
							boss.SetExtraJobQuery(Translation["pridenexScanAnotherReferenceObject"], "pridenexReferenceObject.Picture");
						}
						AddJob("pridenexScanCapScan", teeth, ScanType.ReferenceObject, PickPointType.Centre, 1, 0, 1, GetScanCapMeasureScanID());
					}
					return true;
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool AddGingivaJob(List<int> teeth)
		{
			int useStylus = 0;
			if (ScannerSettings.DentalScanner_PRIDENEX_GingivaAskUserForStylusType && !AskUserForStylusType(ref useStylus))
			{
				return false;
			}
			double separation = useStylus == 0 ? ScannerSettings.DentalScanner_PRIDENEX_GingivaSectionSeparationA : ScannerSettings.DentalScanner_PRIDENEX_GingivaSectionSeparationB;
			AddJob("pridenexGingivaScan", teeth, ScanType.Sections, PickPointType.Boundary, 2, separation, 1, useStylus);
			return true;
		}

		/// <summary>
		/// A waxup with bounds is sampled in sections, one without along a curve.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool AddWaxupJob(List<int> teeth)
		{
			int useStylus = 0;
			bool itIsAWithBoundsScan = true;
			if (!AskUserForWaxupStylusAndStrategyType(ref useStylus, ref itIsAWithBoundsScan))
			{
				return false;
			}
			DentalScannerSettingsProviderPRIDENEX settings = ScannerSettings;
			if (itIsAWithBoundsScan)
			{
				AddJob("pridenexWaxupWithBoundsScan", teeth, ScanType.Sections, PickPointType.Boundary, 2, useStylus == 0 ? settings.DentalScanner_PRIDENEX_WaxupWithBoundsSectionSeparationA : settings.DentalScanner_PRIDENEX_WaxupWithBoundsSectionSeparationB, 1, useStylus);
			}
			else
			{
				AddJob("pridenexWaxupCurveScan", teeth, ScanType.Curve, PickPointType.CurvePoint, 3, useStylus == 0 ? settings.DentalScanner_PRIDENEX_WaxupCurveSectionSeparationA : settings.DentalScanner_PRIDENEX_WaxupCurveSectionSeparationB, 1, useStylus);
			}
			return true;
		}

		private unsafe ScanJob AddJob(string name, List<int> teeth, ScanType scanType, PickPointType pickPointType, int numberOfPickPoints, double separation, double boundingLimitRatio, int scanIdentifier)
		{
			pridenexScanDefinition* definition = (pridenexScanDefinition*)Marshal.AllocHGlobal(sizeof(pridenexScanDefinition));
			m_scanDefinitions.Add((IntPtr)definition);
			definition->m_ScanType = scanType;
			definition->m_PickPointType = pickPointType;
			definition->m_Count = PointsPerSection;
			definition->m_Separation = separation;
			definition->m_BoundingLimitRatio = boundingLimitRatio;
			definition->m_ScanIdentifier = scanIdentifier;

			ScanJob job = new ScanJob(false)
			{
				m_Scanner = this,
				m_JobName = Translation[name]
			};
			job.SetScanDefinition(definition);
			job.SetTeethNumber(teeth);
			List<string> texts = new List<string>();
			List<string> icons = new List<string>();
			for (int i = 1; i <= numberOfPickPoints; i++)
			{
				texts.Add(Translation.StringFormat(name + "PickPoint", i, numberOfPickPoints));
				icons.Add(name + "PickPoint.Picture");
			}
			job.SetTextToShowForPickPoints(texts);
			job.SetIconToShowForPickPoints(icons);
			AddJobToJobsList(job);
			return job;
		}

		/// <summary>
		/// Called once the jobs that use them are disposed.
		/// </summary>
		private void FreeScanDefinitions()
		{
			foreach (IntPtr definition in m_scanDefinitions)
			{
				Marshal.FreeHGlobal(definition);
			}
			m_scanDefinitions.Clear();
		}
	}
}
