using System.Runtime.InteropServices;

namespace DentalScannerPRIDENEX
{
	/// <summary>
	/// What a scan job asks of the controller: the kind of scan, its pick points and its values.
	/// ScanJob carries them into the controller's own scan definition.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct pridenexScanDefinition
	{
		public ScanType m_ScanType;

		public PickPointType m_PickPointType;

		/// <summary>
		/// Points per revolution of a spiral, or per section.
		/// </summary>
		public uint m_Count;

		/// <summary>
		/// The helical pitch of a spiral, or the separation of sections.
		/// </summary>
		public double m_Separation;

		public double m_BoundingLimitRatio;

		public int m_ScanIdentifier;
	}

	/// <summary>
	/// The controller reports its state and its last error into the observer's base.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct pridenexScannerStateObserver
	{
		public IScannerControllerStateObserver m_Base;
	}
}
