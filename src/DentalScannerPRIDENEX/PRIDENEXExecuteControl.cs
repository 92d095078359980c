/*
 * A WinForms control that lets callers on any thread queue work onto the thread that owns its
 * handle. Each public method posts a Safe* handler through BeginInvoke and returns without waiting
 * for it to run.
 */
using System;
using System.Windows.Forms;

namespace DentalScannerPRIDENEX
{
	public partial class PRIDENEXExecuteControl : Control
	{
		public PRIDENEXExecuteControl()
		{
			// BeginInvoke needs a window handle, so the handle is created at once. If CreateHandle
			// throws, the control disposes itself before the exception propagates.
			bool handleCreated = false;
			try
			{
				CreateHandle();
				handleCreated = true;
			}
			finally
			{
				if (!handleCreated)
				{
					Dispose(true);
				}
			}
		}

		public void InstructionActioned()
		{
			BeginInvoke(new EventHandler(SafeInstructionActioned), new object[]{this, new EventArgs()});
		}

		public void AbortOperation()
		{
			BeginInvoke(new EventHandler(SafeAbort), new object[]{this, new EventArgs()});
		}

		public void Next()
		{
			BeginInvoke(new EventHandler(SafeNext), new object[]{this, new EventArgs()});
		}

		public void Init()
		{
			BeginInvoke(new EventHandler(SafeInit), new object[]{this, new EventArgs()});
		}
	}
}
