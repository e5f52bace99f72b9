using System;

namespace IP2Processing
{
    internal struct IP2ErrorInfo {
        public IP2ViewModel.IP2Error Error;
        public Exception Exception;
        public LORRONIX.ImageProcessor2.Interop.ResultCode Result;
        public BatchOperationType BatchType;
    }
}
