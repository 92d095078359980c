/*
 * Exception that carries a ScannerControllerError, exposed through the virtual ControllerError
 * property. Built with no argument, it reports InternalPluginError. Built with an error, it stores
 * that error and passes a null message to the base.
 */
using DentalScanner;

namespace DentalScannerPRIDENEX
{
	public class PRIDENEXPluginException : DentalScannerException
	{
		private ScannerControllerError m_ControllerError;

		public virtual ScannerControllerError ControllerError => m_ControllerError;

		public PRIDENEXPluginException(ScannerControllerError error)
			: base((string)null)
		{
			m_ControllerError = error;
		}

		public PRIDENEXPluginException()
		{
			m_ControllerError = ScannerControllerError.InternalPluginError;
		}
	}
}
