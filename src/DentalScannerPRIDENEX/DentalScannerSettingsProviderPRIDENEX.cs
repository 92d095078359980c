/*
 * Default values for a scanner plugin's settings, held as public fields on a subclass of
 * DentalScannerSettingsProviderBase. They cover calibration and initialisation timeouts, the
 * machine directory, point-cloud rendering size, scan-section separations and helical pitches,
 * stylus and sampling prompts, and the default pin type with its database file.
 */
namespace DentalScannerPRIDENEX
{
	public class DentalScannerSettingsProviderPRIDENEX : DentalScanner.DentalScannerSettingsProviderBase
	{
		public int DentalScanner_PRIDENEX_CalibrationTimeOutDays = 7;

		/// <summary>
		/// The path starts with a token between question marks where a drive letter would normally
		/// be.
		/// </summary>
		public string DentalScanner_PRIDENEX_Directory = "?WindowsInstallDrive?Users\\Public\\Meltazo\\Incise\\Machines\\";

		public string DentalScanner_PRIDENEX_ScannerName = "";

		public double DentalScanner_PRIDENEX_PointCloudRenderingSize = 0.03;

		public int DentalScanner_PRIDENEX_InitTimeoutSeconds = 90;

		/// <summary>
		/// With no initializer this starts false, as does GingivaAskUserForStylusType. The Overview
		/// and Waxup ask-user flags start true instead.
		/// </summary>
		public bool DentalScanner_PRIDENEX_ShowStatingQuads;

		public double DentalScanner_PRIDENEX_BlockHealthyTeethScanBoundingLimitRatio = 0.9;

		public double DentalScanner_PRIDENEX_PonticMaxSectionSeparation = 0.5;

		public double DentalScanner_PRIDENEX_PreparationHelicalPitch = 0.1;

		public double DentalScanner_PRIDENEX_BiteImpressionMaxSectionSeparation = 0.8;

		public double DentalScanner_PRIDENEX_BlockBiteImpressionScanBoundingLimitRatio = 0.9;

		public double DentalScanner_PRIDENEX_ScanAbutmentHelicalPitch = 0.5;

		public int DentalScanner_PRIDENEX_MaxNumberOfReferenceObjects = 20;

		public bool DentalScanner_PRIDENEX_GingivaAskUserForStylusType;

		/// <summary>
		/// Every A/B separation pair here and below (Gingiva, Overview, WaxupWithBounds,
		/// WaxupCurve) defaults to A = 0.2 and B = 0.5.
		/// </summary>
		public double DentalScanner_PRIDENEX_GingivaSectionSeparationA = 0.2;

		public double DentalScanner_PRIDENEX_GingivaSectionSeparationB = 0.5;

		public double DentalScanner_PRIDENEX_GingivaSingleImplantSectionSeparation = 0.2;

		public bool DentalScanner_PRIDENEX_OverviewAskUserForStylusType = true;

		public double DentalScanner_PRIDENEX_OverviewSectionSeparationA = 0.2;

		public double DentalScanner_PRIDENEX_OverviewSectionSeparationB = 0.5;

		public bool DentalScanner_PRIDENEX_WaxupAskUserForStylusType = true;

		public bool DentalScanner_PRIDENEX_WaxupAskUserForWaxupSamplingStrategy = true;

		public double DentalScanner_PRIDENEX_WaxupWithBoundsSectionSeparationA = 0.2;

		public double DentalScanner_PRIDENEX_WaxupWithBoundsSectionSeparationB = 0.5;

		public double DentalScanner_PRIDENEX_WaxupCurveSectionSeparationA = 0.2;

		public double DentalScanner_PRIDENEX_WaxupCurveSectionSeparationB = 0.5;

		public string DentalScanner_PRIDENEX_DefaultPinType = "AA";

		/// <summary>
		/// This is a bare file name with no directory part.
		/// </summary>
		public string DentalScanner_PRIDENEX_PinDatabaseFile = "pin-database.xml";

		/// <summary>
		/// Components with fewer than this many vertices, 10 by default, count as small.
		/// </summary>
		public int DentalScanner_PRIDENEX_RemoveSmallComponentsWhichContainsLessThanThisNumberOfVertices = 10;
	}
}
