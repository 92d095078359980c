/*
 * Holds the state of one scan job. This covers a pointer to a native scan definition, tooth
 * numbers, pick points with their labels and icons, and viewer objects. It also keeps flags for
 * done, pick points taken, need to scan and extra job required. SetExtraJobQuery stores a prompt
 * that AskIfAnExtraJobRequired later shows in a message box. Dispose(true) removes and disposes
 * the viewer objects, then calls fcl.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DentalBaseDotNet;
using DentalConfig;
using DentalConfig.ScanManager.Model;

namespace DentalScannerPRIDENEX
{
	internal partial class ScanJob : IDisposable
	{
		public unsafe pridenexScanDefinition* m_pScanDefinition;

		private bool m_jobDone;

		private bool m_pickPointsTaken;

		private bool m_needToScan;

		private List<int> m_teethNumber;

		private List<Vec3> m_jobPickPoints;

		private List<string> m_textToShowForPickPoints;

		private List<string> m_iconToShowForPickPoints;

		private List<ViewerObject> m_jobViewerObjects;

		public TactilePinInfo m_PinTypeUsed;

		private bool m_needsNormalsAfterScan;

		private bool m_extraJobRequired;

		private string m_extraJobIcon;

		private string m_extraJobText;

		private int m_startScanMeshVertexID;

		/// <summary>
		/// Every flag starts false, each list starts empty, and the pointer and pin info start
		/// null.
		/// </summary>
		public unsafe ScanJob([MarshalAs(UnmanagedType.U1)] bool needsNormalsAfterScan)
		{
			m_jobDone = false;
			m_pickPointsTaken = false;
			m_needToScan = false;
			m_needsNormalsAfterScan = needsNormalsAfterScan;
			m_pScanDefinition = null;
			m_teethNumber = new List<int>();
			m_jobPickPoints = new List<Vec3>();
			m_textToShowForPickPoints = new List<string>();
			m_iconToShowForPickPoints = new List<string>();
			m_jobViewerObjects = new List<ViewerObject>();
			m_extraJobRequired = false;
			m_extraJobIcon = null;
			m_extraJobText = null;
			// Starts at -10 rather than 0 and stays there until StartScanMeshVertexID is set.
			m_startScanMeshVertexID = -10;
			m_PinTypeUsed = null;
		}

		private void ReleaseViewerObjects()
		{
			if (m_jobViewerObjects != null)
			{
				foreach (ViewerObject item in m_jobViewerObjects)
				{
					// Each object is removed from its own viewer before being disposed, so the
					// viewer never keeps a disposed object.
					item.Viewer.RemoveObject(item, bDelete: true);
					item.Dispose();
				}
			}
			this.fcl();
		}

		public void SetTextToShowForPickPoints(List<string> textToShowForPickPoints)
		{
			// The old list is cleared and then replaced by the caller's list itself, not a copy,
			// so later changes the caller makes show up here. SetIconToShowForPickPoints works the
			// same way.
			m_textToShowForPickPoints.Clear();
			m_textToShowForPickPoints = textToShowForPickPoints;
		}

		public void SetIconToShowForPickPoints(List<string> iconToShowForPickPoints)
		{
			m_iconToShowForPickPoints.Clear();
			m_iconToShowForPickPoints = iconToShowForPickPoints;
		}

		public unsafe void SetScanDefinition(pridenexScanDefinition* scanDefinition)
		{
			m_pScanDefinition = scanDefinition;
		}

		public void SetTeethNumber(List<int> teethNumber)
		{
			// Unlike the text and icon setters, this copies the values one by one, so the caller's
			// list stays separate.
			m_teethNumber.Clear();
			for (int i = 0; i < teethNumber.Count; i++)
			{
				m_teethNumber.Add(teethNumber[i]);
			}
			GC.KeepAlive(this);
		}

		public void SetExtraJobQuery(string textToShow, string iconToShow)
		{
			m_extraJobRequired = true;
			m_extraJobText = textToShow;
			m_extraJobIcon = iconToShow;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool AskIfAnExtraJobRequired()
		{
			// The buttons go in the order icon, yes, no.
			List<string> buttons = new List<string>();
			buttons.Add(m_extraJobIcon);
			buttons.Add(ConfigBase.Translation["pridenexYes"]);
			buttons.Add(ConfigBase.Translation["pridenexNo"]);
			// Returns true only when Show returns 0. Any other result gives false.
			if (MultiMessageBoxMoveable.Show(m_extraJobText, buttons) == 0)
			{
				GC.KeepAlive(this);
				return true;
			}
			return false;
		}

		public void CleanJob()
		{
			// Only the done and pick-points flags reset. NeedToScan, the extra-job state and the
			// collected lists keep their values.
			m_jobDone = false;
			m_pickPointsTaken = false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool JobDone()
		{
			return m_jobDone;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool PickPointsTaken()
		{
			return m_pickPointsTaken;
		}

		public bool NeedToScan
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_needToScan;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_needToScan = value;
			}
		}

		public bool ExtraJobRequired
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_extraJobRequired;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_extraJobRequired = value;
			}
		}

		public int StartScanMeshVertexID
		{
			get
			{
				return m_startScanMeshVertexID;
			}
			set
			{
				m_startScanMeshVertexID = value;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// On the disposing path ReleaseViewerObjects also calls fcl. The other path calls fcl
			// alone and touches no managed objects.
			if (disposing)
			{
				this.ReleaseViewerObjects();
				return;
			}
			this.fcl();
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// Cleanup already ran, so the finalizer is suppressed.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
