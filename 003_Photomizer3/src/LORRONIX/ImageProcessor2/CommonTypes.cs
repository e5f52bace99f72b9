namespace LORRONIX {
    namespace ImageProcessor2 {
        using LORRONIX.ImageProcessor2.Interop;
        using System.Threading.Tasks;

        public enum ApprovalOptions {
            None = 0,
            Frame = 1,
            Bitmap = 2,
            Thumbnail = 4,
            Metadata = 8,
            Exif = Metadata,
            Format = Frame,
            CreateLoader = Bitmap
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

        // Names of the engine's transforms and their attributes used by the managed wrappers.
        public static class ImageProcessing {
            public static readonly UniformResizeTransform UniformResize = new UniformResizeTransform();

            public sealed class UniformResizeTransform {
                public readonly string WidthZoomParam = "WidthZoom";
                public readonly string HeightZoomParam = "HeightZoom";

                public static implicit operator string(UniformResizeTransform transform) {
                    return "UniformResize";
                }
            }

            public static class OutputResolution {
                public const string ResolutionParam = "OutputResolution";
            }
        }

        // Base of the metadata visitors that read only some value types: every other type throws.
        public abstract class UnimplementedVisitor : IMetadataVisitor {
            public virtual void VisitUInt8(string Key, byte Number) { throw new System.NotImplementedException(); }
            public virtual void VisitSInt8(string Key, sbyte Number) { throw new System.NotImplementedException(); }
            public virtual void VisitUInt16(string Key, ushort Number) { throw new System.NotImplementedException(); }
            public virtual void VisitSInt16(string Key, short Number) { throw new System.NotImplementedException(); }
            public virtual void VisitUInt32(string Key, uint Number) { throw new System.NotImplementedException(); }
            public virtual void VisitSInt32(string Key, int Number) { throw new System.NotImplementedException(); }
            public virtual void VisitURatio(string Key, uint Numerator, uint Denominator) { throw new System.NotImplementedException(); }
            public virtual void VisitSRatio(string Key, int Numerator, int Denominator) { throw new System.NotImplementedException(); }
            public virtual void VisitFloat32(string Key, float Number) { throw new System.NotImplementedException(); }
            public virtual void VisitFloat64(string Key, double Number) { throw new System.NotImplementedException(); }
            public virtual void VisitDate(string Key, int Year, uint Month, uint Day) { throw new System.NotImplementedException(); }
            public virtual void VisitTime(string Key, uint Hour, uint Minute, uint Second) { throw new System.NotImplementedException(); }
            public virtual void VisitDateTime(string Key, int Year, uint Month, uint Day, uint Hour, uint Minute, uint Second) { throw new System.NotImplementedException(); }
            public virtual void VisitString(string Key, string Text) { throw new System.NotImplementedException(); }
            public virtual void VisitUInt8Array(string Key, uint Count, byte[] Data) { throw new System.NotImplementedException(); }
            public virtual void VisitSInt8Array(string Key, uint Count, sbyte[] Data) { throw new System.NotImplementedException(); }
            public virtual void VisitUInt16Array(string Key, uint Count, ushort[] Data) { throw new System.NotImplementedException(); }
            public virtual void VisitSInt16Array(string Key, uint Count, short[] Data) { throw new System.NotImplementedException(); }
            public virtual void VisitUInt32Array(string Key, uint Count, uint[] Data) { throw new System.NotImplementedException(); }
            public virtual void VisitSInt32Array(string Key, uint Count, int[] Data) { throw new System.NotImplementedException(); }
            public virtual void VisitURatioArray(string Key, uint Count, URational[] Data) { throw new System.NotImplementedException(); }
            public virtual void VisitSRatioArray(string Key, uint Count, SRational[] Data) { throw new System.NotImplementedException(); }
            public virtual void VisitFloat32Array(string Key, uint Count, float[] Data) { throw new System.NotImplementedException(); }
            public virtual void VisitFloat64Array(string Key, uint Count, double[] Data) { throw new System.NotImplementedException(); }
        }
    }
}
