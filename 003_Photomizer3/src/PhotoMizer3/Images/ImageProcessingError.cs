/*
 * Groups an error category, an exception, an interop result code and the affected image.
 */
using System;

namespace PhotoMizer3.Images
{
    internal struct ImageProcessingError {
        public IP2ViewModel.IP2Error ErrorType;
        public Exception Exception;
        public LORRONIX.ImageProcessor2.Interop.ResultCode Code;
        public ImageViewModel Image;
    }
}
