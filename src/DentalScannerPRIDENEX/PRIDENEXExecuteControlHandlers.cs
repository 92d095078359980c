using System;

namespace DentalScannerPRIDENEX
{
	/// <summary>
	/// The handlers run on the control's own thread and act on the scanner.
	/// </summary>
	public partial class PRIDENEXExecuteControl
	{
		internal DentalScannerPRIDENEX m_Scanner;

		/// <summary>
		/// Starts the scanner.
		/// </summary>
		private void SafeInit(object sender, EventArgs e)
		{
			m_Scanner.InitScannerInterface();
		}

		/// <summary>
		/// The scanner reached its standby position: the start-up goes on to ready.
		/// </summary>
		private void SafeNext(object sender, EventArgs e)
		{
			m_Scanner.FinishInit();
		}

		/// <summary>
		/// Ends the start-up with its error, or stops the running scan.
		/// </summary>
		private void SafeAbort(object sender, EventArgs e)
		{
			m_Scanner.AbortOperation();
		}

		/// <summary>
		/// The user turned the stylus over as instructed.
		/// </summary>
		private void SafeInstructionActioned(object sender, EventArgs e)
		{
			m_Scanner.Turnover();
		}
	}
}
