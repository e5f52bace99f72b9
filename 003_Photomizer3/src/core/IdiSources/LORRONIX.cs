namespace LORRONIX {
    namespace ImageProcessor2 {
        using LORRONIX.ImageProcessor2.Interop;
        using System.Threading.Tasks;

        public enum ApprovalOptions {
            None = 0,
            Frame = 1,
            Bitmap = 2,
            Thumbnail = 4
        }

        public interface CancelableOperation {
            void SignalCancelation();

            IHDX4ImageProcessor2 TheImageProcessor {
                get;
            }

            Task CurrentTask {
                get;
            }
        }
    }
}
