using System.Drawing;
using DentalBaseDotNet;

namespace DentalScannerPRIDENEX
{
	/// <summary>
	/// The stylus of the scanner, shown in the viewer as a sphere at its tip.
	/// </summary>
	internal class ScanStylus
	{
		/// <summary>
		/// Tip radii by scan identifier: 0 stylus A, 1 stylus B, 2 and 3 the same styli turned
		/// over (the boss and the scan-cap measurement).
		/// </summary>
		private static readonly double[] s_StylusRadii = { 0.5, 1.0, 1.5, 2.0 };

		public double m_StylusRadius;

		/// <summary>
		/// Positive while upright, negative while turned over.
		/// </summary>
		public int m_Turnedover;

		private readonly SphereObject m_Tip;

		public ScanStylus(Viewer viewer, int scanIdentifier)
		{
			m_Tip = new SphereObject(viewer, new Vec3(0, 0, 50), 0, false)
			{
				Name = "Stylus",
				ColorAmbient = Color.Silver
			};
			InitScanStylus(scanIdentifier);
			m_Tip.IsAddedToViewer = true;
			m_Tip.Visible = true;
		}

		public void InitScanStylus(int scanIdentifier)
		{
			m_StylusRadius = s_StylusRadii[scanIdentifier];
			m_Turnedover = scanIdentifier < 2 ? 1 : -1;
			m_Tip.Radius = m_StylusRadius;
		}

		public void SetPosition(Vec3 tip)
		{
			m_Tip.Center = tip;
		}

		public bool IsScanDecoratorObject(ViewerObject vo)
		{
			return vo == m_Tip;
		}
	}
}
