// Stand-in for the host CAD program's scanner interface (DentalScanner; a CAD system: not rebuilt):
// the base class that a scanner plug-in derives from, its settings base, descriptions and exceptions.
using System;
using System.Collections.Generic;
using System.IO;
using DentalBaseDotNet;

namespace DentalScanner
{
	public enum ScannerState
	{
		Undefined,
		NotConnected,
		Waiting_initToStandbyPosition,
		Ready,
		Scanning,
		Ready_AfterScan,
		Error_Internal
	}

	public enum CalibrationState
	{
		ScannerNotPresent,
		NeedsCalibrationAfterTime,
		CalibratedAndPresent
	}

	public enum ScannerType
	{
		SideScanner
	}

	public enum DevelopmentState
	{
		Productive
	}

	public enum TriangulationMode
	{
		ActiveTriangulation
	}

	/// <summary>The kinds of scan the host asks for.</summary>
	public enum ScanModelType
	{
		Preparation,
		Abutment,
		Pontic,
		BiteImpression,
		HealthyTeeth,
		Gingiva,
		GingivaSingleImplant,
		Waxup,
		Substructure,
		ReferenceObjects
	}

	public class DentalScanDescription
	{
		public ScanModelType ScanModelType;

		public List<int> TeethNumbers = new List<int>();

		/// <summary>Filled by the scanner when the scan failed.</summary>
		public Exception errorException;
	}

	public class DentalScannerException : Exception
	{
		public DentalScannerException(string message)
			: base(message)
		{
		}

		public DentalScannerException()
		{
		}
	}

	public class ScannerUserCancelException : DentalScannerException
	{
	}

	/// <summary>The user stopped the scan: a cancel that the host does not report.</summary>
	public class UserBreakException : ScannerUserCancelException
	{
	}

	public class DentalScannerSettingsProviderBase
	{
		public bool DentalScanner_ShowAPIDebugMessages;
	}

	public abstract class DentalScannerBase : IDisposable
	{
		public event EventHandler DentalScannerStateChanged;

		public event Action<Exception, object> DentalScannerError;

		public event Action<DentalScanDescription> DentalScannerScanFinished;

		/// <summary>The plug-in's own folder.</summary>
		public string ScannerDir => Path.GetDirectoryName(GetType().Assembly.Location);

		public ABox3 ScanVolume { get; set; }

		public double PointCloudRenderingSize { get; set; }

		public Viewer ViewerForScannerRendering { get; private set; }

		public virtual void InitializeScannerViewer(Viewer viewer) => ViewerForScannerRendering = viewer;

		protected void InvokeDentalScannerStateChanged() => DentalScannerStateChanged?.Invoke(this, EventArgs.Empty);

		protected void InvokeDentalScannerError(Exception error, object context) => DentalScannerError?.Invoke(error, context);

		protected void InvokeDentalScannerScanFinished(DentalScanDescription description) => DentalScannerScanFinished?.Invoke(description);

		public abstract CalibrationState CalibrationCheck();

		public abstract bool DoScan(DentalScanDescription scanDescription);

		public abstract bool StopScan();

		public abstract bool PauseScan();

		public abstract bool DiscardScan();

		public abstract bool MoveTo(int a, int b);

		public abstract bool SimulateScanningForDebugging();

		public abstract void OnViewerDrawHudAfter();

		public abstract bool IsScanDecoratorObject(ViewerObject vo);

		public abstract Vec3 ScannerFrontDirection { get; }

		public abstract DevelopmentState ScannerDevelopmentState { get; }

		public abstract int ScannerManagerVersion1Derived { get; }

		public abstract bool IsScannerPresent { get; }

		public abstract ScannerState State { get; }

		public abstract string DisplayName { get; }

		public abstract ScannerType ScannerType { get; }

		public abstract bool HasZAxisOrientation { get; }

		public abstract bool IsProgressEventSupported { get; }

		public abstract bool IsMeshingProgressSupported { get; }

		public abstract double ScanProgress { get; }

		public abstract bool IsImplantReferenceScanner { get; }

		public abstract bool SupportOverviewScan { get; }

		public abstract bool PonticScanRequired { get; }

		public abstract bool SupportsSingleScanFromCurrentView { get; }

		public abstract bool IsCameraPreviewAvailable { get; }

		public abstract bool NaturalTeethScanning { get; set; }

		public abstract bool UseRawModelColoring { get; set; }

		public abstract List<ViewerObject> CurrentRawModels { get; }

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
