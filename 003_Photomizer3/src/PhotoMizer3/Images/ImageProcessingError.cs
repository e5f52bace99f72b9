using System;

namespace PhotoMizer3.Images
{
    internal struct ImageProcessingError {
        public IP2ViewModel.IP2Error JOOAIALNNLBIOFMHMOFBNFLCCJKGHLKCCPHK;
        public Exception JNJHCNOLOOFGNNFPMPNHAEHALLAJNCKBKHOA;
        public LORRONIX.ImageProcessor2.Interop.ResultCode HDHIPFBGOPFFFKJPLNGLHFDJEBACIBHEDBAL;
        public ImageViewModel MBNFJBFJFPPLDPJEEHOMOFGAJLDBDFHNJGIN;
    }
}
