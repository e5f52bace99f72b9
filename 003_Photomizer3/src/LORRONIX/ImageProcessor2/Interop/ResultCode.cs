/*
 * HRESULT-style status codes backed by uint: error values have the top bit set, warnings start
 * with 0x2, and Success is zero.
 */
namespace LORRONIX.ImageProcessor2.Interop
{
	public enum ResultCode: uint {
		ErrorNullPtr             = 0x80004003,
		ErrorNotImplemented      = 0x80004001,
		ErrorOutOfMemory         = 0x8007000E,
		ErrorInvalidArgument     = 0x80070057,
		/// <summary>
		/// Has the same value as ErrorNotImplemented, so the two compare equal and cannot both
		/// label cases in one switch.
		/// </summary>
		ErrorUnsupported         = 0x80004001,
		ErrorOperationBlocked    = 0x80070005,
		ErrorUnclassified        = 0x8000FFFF,
		ErrorUnknown             = 0x80004005,
		ErrorAborted             = 0x80004004,
		ErrorUserCanceled        = 0xA0000100,
		ErrorThreadCanceled      = 0xA0000200,
		ErrorIpp                 = 0xA0000001,
		ErrorExiv2               = 0xA0000002,
		ErrorLibRaw              = 0xA0000003,
		WarningIpp               = 0x20000001,
		WarningMetadata          = 0x20000002,
		WarningLibRaw            = 0x20000003,
		WarningTiming            = 0x20000010,
		WarningAlphaLoss         = 0x20000800,
		WarningFalse             = 0x1,
		Success                  = 0x0,
	}
}
