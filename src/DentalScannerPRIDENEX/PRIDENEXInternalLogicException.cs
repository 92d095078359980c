/*
 * Exception type for internal logic errors that carries only a message string.
 */
using DentalScanner;

namespace DentalScannerPRIDENEX
{
	public class PRIDENEXInternalLogicException : DentalScannerException
	{
		public PRIDENEXInternalLogicException(string error)
			: base(error)
		{
		}
	}
}
