/*
 * Exception type for pin-type problems, derived from DentalScannerException.
 */
using DentalScanner;

namespace DentalScannerPRIDENEX
{
	public class PRIDENEXPinTypeException : DentalScannerException
	{
		public PRIDENEXPinTypeException(ScannerControllerError error)
			: base((string)null)
		{
		}

		public PRIDENEXPinTypeException()
		{
		}
	}
}
