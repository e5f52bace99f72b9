/*
 * Moves image data between a native image-processing library and WPF bitmaps, and adds small
 * lookup helpers for storage, encoding, pixel formats and file extensions. To build a bitmap, a
 * frame's size is first checked against a byte budget and the frame is thumbnailed if it is too
 * large. Its pixel format is then converted to one WPF can show, and the bitmap is allocated
 * through the given dispatcher by DeclareMutableBitmap. The bitmap comes back locked inside a
 * LockedWBitmap, and the frame's pixels are copied into its back buffer. UnlockForGui then hands
 * the finished WriteableBitmap to the GUI. Stream and frame COM references that these helpers
 * obtain themselves are released once used.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using LORRONIX.ImageProcessor2.Interop;
using System.Windows;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using PixelFormat = LORRONIX.ImageProcessor2.Interop.PixelFormat;

namespace LORRONIX.ImageProcessor2
{
    /// <summary>
    /// Holds only static members and nested types, so there is no per-instance state and nothing
    /// needs to be constructed.
    /// </summary>
    public class WPFInterop
    {
        #region "Storage adapters"

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public ulong GetStorageSize(IConstStorage ConstStorage)
        {
            // The cast is done before the try block, so if UseStream returns an object without
            // this interface, the InvalidCastException escapes and nothing is released.
            IInputStream Input = (IInputStream) ConstStorage.UseStream();
            try
            {                
                return Input.GetSize();
            }
            finally
            {
                // Releasing in finally drops the COM reference even when GetSize throws.
                Marshal.ReleaseComObject(Input);
            }

        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public ulong GetStorageSize(IMutableStorage MutableStorage)
        {
            // Same pattern as the read-only overload, but through the read-write stream interface
            // that mutable storage exposes.
            IInputOutputStream Stream = (IInputOutputStream) MutableStorage.UseStream();
            try
            {                
                return Stream.GetSize();
            }
            finally
            {
                Marshal.ReleaseComObject(Stream);
            }
            
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public void TruncateStorage(IMutableStorage MutableStorage)
        {
            // Empties the storage by setting its stream length to zero; the stream reference is
            // released in finally whether or not PutSize succeeds.
            IInputOutputStream Stream = (IInputOutputStream) MutableStorage.UseStream();
            try
            {
                Stream.PutSize(0);
            }
            finally
            {
                Marshal.ReleaseComObject(Stream);
            }

        }

        static public uint DefaultMaxBitmapSize
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // Byte limit chosen by process bitness: 134217728 is 128 × 1024 × 1024 and
                // 16777216 is 16 × 1024 × 1024.
                return System.Environment.Is64BitProcess
                    ? (uint) 134217728 /* 128Mb */
                    : (uint) 16777216; /* 16Mb */
            }
        }


        #endregion

        #region "Encoding"

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public void EncodeCompressionQuality(IParamsContainer EncodingParams, float CompressionRatio)
        {
            // Turns a ratio between 0 and 1 into the quality text stored under "JPEGQuality":
            // "BEST" at 0.999 or above, otherwise a dot followed by the first three decimal
            // digits.
            string QualityString;
            
            if (CompressionRatio >= 0.999f)             
            {
                QualityString = "BEST";
            }
            else
            {
                // Each term scales the ratio by a power of ten, truncates it and keeps the last
                // digit, so digits are cut off and not rounded; 0.75 gives 7, 75 % 10 = 5 and 750
                // % 10 = 0, producing ".750".
                QualityString = "." + (int)(CompressionRatio * 10f) % 10
                    + "" + (int)(CompressionRatio * 100f) % 10
                    + "" + (int)(CompressionRatio * 1000f) % 10
                    ;
            }

            EncodingParams.SetValue("JPEGQuality", QualityString);            
        }
        #endregion

        #region "Pixel format conversions"
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public PixelFormat ToHDX4Format(System.Windows.Media.PixelFormat format)
        {
            // WPF PixelFormat is a struct and not a constant, so a switch cannot be used and each
            // known format is compared in turn.
            if(format == PixelFormats.Bgr24)
                return PixelFormat.BGR24;

            if(format == PixelFormats.Bgra32)
                return PixelFormat.BGRA32;

            if(format == PixelFormats.BlackWhite)
                return PixelFormat.BW1;

            if(format == PixelFormats.Gray8)
                return PixelFormat.BW8;

            if(format == PixelFormats.Gray16)
                return PixelFormat.BW16;

            if(format == PixelFormats.Rgb24)
                return PixelFormat.RGB24;

            if(format == PixelFormats.Rgb48)
                return PixelFormat.RGB48;

            if(format == PixelFormats.Rgba64)
                return PixelFormat.RGBA64;

            // Bgr32 has the same 32-bit byte layout as BGRA32, so it is mapped there and its
            // fourth byte is treated as alpha.
            if(format == PixelFormats.Bgr32)
                return PixelFormat.BGRA32;

            // Any other WPF format, such as an indexed one, ends here with an exception, so
            // callers must pass only the formats listed above.
            throw new InvalidOperationException("Unknown PixelFormat convertion: ");
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public System.Windows.Media.PixelFormat? ToWPFFormat(PixelFormat lorronix_format)
        {
            // Returns null instead of throwing when there is no direct WPF counterpart; callers
            // test HasValue to decide whether the frame must be converted first. BGRA32 maps back
            // to Bgra32, not Bgr32.
            switch (lorronix_format)
            {
                case PixelFormat.BGR24: return PixelFormats.Bgr24;
                case PixelFormat.BGRA32: return PixelFormats.Bgra32;
                case PixelFormat.BW1: return PixelFormats.BlackWhite;
                case PixelFormat.BW8: return PixelFormats.Gray8;
                case PixelFormat.BW16: return PixelFormats.Gray16;
                case PixelFormat.RGB24: return PixelFormats.Rgb24;
                case PixelFormat.RGB48: return PixelFormats.Rgb48;
                case PixelFormat.RGBA64: return PixelFormats.Rgba64;

                default:
                    return null;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public PixelFormat ToWPFCompatibleHDX4Format(PixelFormat lorronix_format)
        {
            // Formats WPF can already show are returned unchanged, so the method never converts
            // needlessly.
            if (ToWPFFormat(lorronix_format) != null)
                return lorronix_format;

            switch(lorronix_format)
            {
                // Each fallback keeps the bit depth and whether there is an alpha channel,
                // changing only the channel order. Every result here is accepted by ToWPFFormat,
                // so callers' cPixelFormat.Value after conversion does not fail for these inputs.
                case PixelFormat.BGR48: return PixelFormat.RGB48;
                case PixelFormat.BGRA64: return PixelFormat.RGBA64;
                
                case PixelFormat.ARGB32: return PixelFormat.BGRA32;
                case PixelFormat.ARGB64: return PixelFormat.RGBA64;
                case PixelFormat.RGBA32: return PixelFormat.BGRA32;
            }
            // Formats with no WPF-compatible layout listed here, for example 1-bit or gray
            // variants outside the WPF table, end with this exception.
            throw new InvalidOperationException("Unknown PixelFormat for WPF convertion: ");
        }
        #endregion

        #region "Wrappers for simple operations"

        // Private struct requred only to circumvent the “Managed wrapper class does not support methods with this signature.” exception
        // when marshalling behind-lambda parameters
        private struct Params
        {
            public IImageFrame frame;
            /// <summary>
            /// Pixel dimensions are stored as int because the WriteableBitmap constructor takes
            /// int; callers cast them from the library's uint metrics.
            /// </summary>
            public int pixel_width, pixel_height;
            public double dpi_x, dpi_y;
            public System.Windows.Media.PixelFormat format;

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public Params( IImageFrame _frame, int width, int height, double _dpi_x, double _dpi_y, System.Windows.Media.PixelFormat _format )
            {
                pixel_width = width;
                pixel_height = height;
                dpi_x = _dpi_x;
                dpi_y = _dpi_y;
                frame = _frame;
                format = _format;
            }
        };
        /// <summary>
        /// Delegate type matching DeclareMutableBitmap, so that it can be passed to
        /// Dispatcher.Invoke together with an object[] holding one Params value.
        /// </summary>
        delegate LockedWBitmap CreateWBitmapNoDispatch(Params data);

        /// <summary>
        /// Horizontal and vertical dots per inch of a frame, passed into bitmap creation so the WPF
        /// bitmap keeps the intended physical size.
        /// </summary>
        public struct Resolution
        {
            public double DpiX;
            public double DpiY;

            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public Resolution( double dpiX, double dpiY ) 
            { 
                DpiX = dpiX; 
                DpiY = dpiY; 
            }
        }

        // Creates the bitmap and returns it locked for the direct buffer access
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static LockedWBitmap DeclareMutableBitmap(Params data)
        {
            // WriteableBitmap is a WPF DispatcherObject, so it belongs to the thread that runs
            // this method; CreateWBitmap and CreateThumbnailWBitmap therefore call it through the
            // dispatcher, while CopyContent calls it on its own thread.
            WriteableBitmap mutableBmp;
            try
            {
                // Create the bitmap                 
                mutableBmp = new WriteableBitmap(
                    data.pixel_width,
                    data.pixel_height,
                    data.dpi_x,
                    data.dpi_y,
                    data.format,
                    null);

                // Create WriteableBitmap wrapper    
                LockedWBitmap bitmapWrapper = new LockedWBitmap(mutableBmp);

                // If anything goes wrong, we cannot risk leaving the bitmap
                // locked. Therefore the locking is the very last operation.
                mutableBmp.Lock();

                return bitmapWrapper;
            }
            catch (Exception)
            {
                // Dropping the reference and forcing a collection lets the memory of a partly
                // built bitmap be reclaimed before the exception propagates; the plain throw keeps
                // the original stack trace.
                mutableBmp = null;
                GC.Collect();
                throw;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public bool HasAlphaChannel(PixelFormat Format )
        {
            // Exactly six formats count as having alpha; every other format, including BGR24 and
            // the gray formats, returns false.
            return Format == PixelFormat.ARGB32
                || Format == PixelFormat.ARGB64
                || Format == PixelFormat.BGRA64
                || Format == PixelFormat.BGRA32
                || Format == PixelFormat.RGBA64
                || Format == PixelFormat.RGBA32
                ;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public IImageFrame ReduceAlphaChannel(IHDX4ImageProcessor2 ImageProcessor, IImageFrame TheFrame, System.Windows.Media.Color BackgroundColor)
        {
            uint Width, Height, Stride;
            PixelFormat PixelFormat;

            // The third metric is not used here; only the size and the pixel format matter.
            TheFrame.GetMetrics(out Width, out Height, out Stride, out PixelFormat);

            // Returns the same object when there is no alpha, so a caller must compare the result
            // with its input before releasing either.
            if (!HasAlphaChannel(PixelFormat))
                return TheFrame;

            // The inner block only limits the scope of Transform; that transform's attributes are
            // committed before the job composer itself is committed.
            IJobComposer jobComposer = (IJobComposer) ImageProcessor.CreateJobComposer();
            { 
                IAttributeComposer Transform = jobComposer.AddTransform("BlendAlphaChannel", null);

                Transform.SetAttribute("Mode", "Default");

                // The colour is represented as byte-order red-green-blue, with "-" used as separator
                string ColorString = BitConverter.ToString(new byte[] { BackgroundColor.R, BackgroundColor.G, BackgroundColor.B }).Replace("-", "");

                Transform.SetAttribute("BackgroundColor", ColorString );
                Transform.Commit();
            }

            // The committed job blends the source pixels over the background colour; ExecuteClone
            // below writes the result into a separate frame and leaves the input unchanged.
            IFrameJob FrameJob = (IFrameJob) jobComposer.Commit();

            // Create 24-bit image without the alpha channel
            IImageFrame AlphaRemovedFrame = ImageProcessor.CreateImageFrame(Width, Height, PixelFormat.BGR24);

            // Run the transformation job            
            FrameJob.ExecuteClone(TheFrame, null, AlphaRemovedFrame, null, new DiscardingCallbackHandler());

            // A newly created frame the caller now holds, unlike the early return above, which
            // hands back the caller's own frame.
            return AlphaRemovedFrame;
        }

        // Creates bitmap of the given frame, scaled down to fit the given byte size.
        // Bitmap is not frozen and can be updated later. However it should only be
        // accessed from its owner thread.
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public LockedWBitmap CreateWBitmap(
            SafeDispatcher Dispatcher, 
            IHDX4ImageProcessor2 ImageProcessor, 
            IImageFrame ImageFrame, 
            Resolution FrameResolution,
            ulong MaxByteSize )
        {
            // The third metric is used as bits per pixel in the size calculation below.
            uint Width, Height, BitsPerPixel;
            PixelFormat PixelFormat;
            IImageFrame WorkingFrame;
            System.Windows.Media.PixelFormat? cPixelFormat;

            // Get the native resolution
            ImageFrame.GetMetrics(out Width, out Height, out BitsPerPixel, out PixelFormat);

            double dpi_x = FrameResolution.DpiX, dpi_y = FrameResolution.DpiY;

            //
            // Calculate the max size
            //
            ulong bitmapSize = checked((ulong) BitsPerPixel * (ulong) Width * Height) / 8;

            // Example: 6000 × 4000 at 24 bits is 72,000,000 bytes. With a 16,777,216 byte limit,
            // FitRatio = sqrt(0.233) ≈ 0.4827, giving 2896 × 1930, which is about 16.77 million
            // bytes. The square root is used because the ratio shrinks both sides.
            if ( bitmapSize > MaxByteSize )
            {
                double FitRatio = Math.Sqrt((double) MaxByteSize / (double) bitmapSize);

                Width = checked((uint)(Width * FitRatio));
                Height = checked((uint)(Height * FitRatio));

                // Make thumbnail (just to keep image dimensions reasonable)            
                WorkingFrame = ImageProcessor.CreateThumbnail(ImageFrame, Math.Max(Width, Height), true, null);
                // Metrics are read again because the thumbnail decides the final size and pixel
                // format, not the values computed above.
                WorkingFrame.GetMetrics(out Width, out Height, out BitsPerPixel, out PixelFormat);

                // Scaling the DPI by the same ratio keeps the physical print size; 300 dpi becomes
                // about 144.8.
                dpi_x *= FitRatio;
                dpi_y *= FitRatio;
            }
            else
            {
                WorkingFrame = ImageFrame;
            }

            // Convert the PixelFormat to GUI-compatible format
            cPixelFormat = ToWPFFormat(PixelFormat);
            if (!cPixelFormat.HasValue)
            {
                // The frame is cloned before the in-place ConvertFormatTo, so the caller's
                // ImageFrame is never altered; the new format always maps to a WPF format, so
                // cPixelFormat.Value below succeeds.
                WorkingFrame = WorkingFrame.Clone(null);
                PixelFormat = ToWPFCompatibleHDX4Format(PixelFormat);
                ((IFrameInternals) WorkingFrame).ConvertFormatTo(PixelFormat, null);
                cPixelFormat = ToWPFFormat(PixelFormat);
            }

            //
            // Create media bitmap
            //                        
            LockedWBitmap ReturnBitmap = (LockedWBitmap) Dispatcher.Invoke(
                new CreateWBitmapNoDispatch(DeclareMutableBitmap),
                new object[] { new Params( WorkingFrame, (int) Width, (int) Height, dpi_x, dpi_y, cPixelFormat.Value ) });

            // Copies Stride × Height bytes with Stride as the row pitch. The bitmap stays locked,
            // and the caller must call UnlockForGui on the dispatcher thread before showing it.
            WorkingFrame.CopyToBuffer(ReturnBitmap.BufferPtr, new UIntPtr((ulong) ReturnBitmap.Stride * Height), (uint) ReturnBitmap.Stride, null);

            // Releases only a frame this method created, whether a thumbnail or a converted clone,
            // never the caller's ImageFrame.
            if (WorkingFrame != ImageFrame)
                Marshal.ReleaseComObject(WorkingFrame);

            return ReturnBitmap;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static internal LockedWBitmap CreateThumbnailWBitmap(SafeDispatcher Dispatcher, IHDX4ImageProcessor2 ImageProcessor, IImageFrame ImageFrame, Resolution FrameResolution, uint ThumbSize)
        {
            uint Width, Height, Stride;
            PixelFormat PixelFormat;

            // The thumbnail is a frame this method owns, so it is converted in place without
            // cloning and released after the copy.
            IImageFrame ThumbFrame = ImageProcessor.CreateThumbnail(ImageFrame, ThumbSize, true, null);

            // Get the thumbnail resolution
            ThumbFrame.GetMetrics(out Width, out Height, out Stride, out PixelFormat);

            System.Windows.Media.PixelFormat? cPixelFormat = ToWPFFormat(PixelFormat);
            if (!cPixelFormat.HasValue)
            {
                PixelFormat = ToWPFCompatibleHDX4Format(PixelFormat);
                ((IFrameInternals) ThumbFrame).ConvertFormatTo(PixelFormat, null);
                cPixelFormat = ToWPFFormat(PixelFormat);
            }

            // Only the ratio of the source DPI is kept. For example, 300 × 150 dpi gives scale 2
            // and, with ThumbSize 256, a bitmap DPI of 512 × 256. A zero in either DPI leaves the
            // scale at 1.
            double scale = 1.0;
            if (FrameResolution.DpiX != 0.0 && FrameResolution.DpiY != 0.0)
                scale = FrameResolution.DpiX / FrameResolution.DpiY;

            // We cannot access the thumb pixels from the background threads, therefore
            // the thumb bitmap is allocated directly in the dispatcher
            LockedWBitmap ReturnBitmap = (LockedWBitmap) Dispatcher.Invoke(
                new CreateWBitmapNoDispatch(DeclareMutableBitmap),
                new object[] { new Params( ThumbFrame, (int) Width, (int) Height, scale * ThumbSize, ThumbSize, cPixelFormat.Value ) });

            // The same copy step as in CreateWBitmap; the returned bitmap is still locked and must
            // be unlocked by the caller.
            ThumbFrame.CopyToBuffer(ReturnBitmap.BufferPtr, new UIntPtr((ulong) ReturnBitmap.Stride * Height), (uint) ReturnBitmap.Stride, null);

            Marshal.ReleaseComObject(ThumbFrame);

            return ReturnBitmap;
        }

        
        #endregion

        #region "High level functions"

        /// <summary>
        /// Callback signatures made public for callers of this class; none of the methods shown
        /// here takes them.
        /// </summary>
        public delegate bool ApproveDelegate();
        public delegate void ProgressHandler(float ProgressPercent);
        public delegate bool WarningHandler(string Message, ResultCode WarningCode);
        public delegate void CompletionHandler();

        /// <summary>
        /// A callback handler that accepts every progress and warning report by returning true and
        /// records nothing; ReduceAlphaChannel uses it so its job runs without reporting to a
        /// caller.
        /// </summary>
        private class DiscardingCallbackHandler : ManagedCallbacks.ImageProcessorCallbackHandler
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public DiscardingCallbackHandler()
				: base(1, 1000)
            {
            }
            
            // Called by the Image Processor to report progress
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            override public bool HandleProgress(float ProgressPercent)
            {
                return true;
            }


            // Called by the Image Processor to report warnings per file
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            override public bool HandleWarning(string Message, ResultCode WarningCode, IParamsContainer WarningParams)
            {
                return true;
            }
        }

        /// <summary>
        /// Builds a job with a single BinnedHistogram transform and runs it in place on the frame,
        /// writing the histogram into a new metadata object that is returned. Progress and warnings
        /// go to the caller's handler.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public IImageMetadata CalculateHistogram(IHDX4ImageProcessor2 ImageProcessor, IImageFrame ImageFrame, ICallbackHandler CallbackHandler)
        {
            IJobComposer jobComposer = ImageProcessor.CreateJobComposer();
            jobComposer.AddTransform("BinnedHistogram", null).Commit();

            IImageMetadata Result = ImageProcessor.CreateEmptyImageMetadata();
            (jobComposer.Commit() as IFrameJob).ExecuteInplace(ImageFrame, Result, CallbackHandler);

            return Result;
        }

        #endregion


        /// <summary>
        /// Pairs a WriteableBitmap with its back buffer address and stride, captured once at
        /// construction; writing through BufferPtr is only valid while the bitmap is locked.
        /// </summary>
        public class LockedWBitmap
        {
            WriteableBitmap WBitmap;
            IntPtr BufferPtrAddress;
            int WBitmapStride;
            public IntPtr BufferPtr { [MethodImplAttribute(MethodImplOptions.NoInlining)] get { return BufferPtrAddress; } }
            public int Stride { [MethodImplAttribute(MethodImplOptions.NoInlining)] get { return WBitmapStride; } }

            /// <summary>
            /// Marks the whole bitmap dirty so WPF redraws it, unlocks it and returns it. Like all
            /// WriteableBitmap calls, it must run on the bitmap's owner thread.
            /// </summary>
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public WriteableBitmap UnlockForGui()
            {
                if (WBitmap != null)
                {
                    WBitmap.AddDirtyRect(new Int32Rect(0, 0, WBitmap.PixelWidth, WBitmap.PixelHeight));
                    WBitmap.Unlock();
                }

                var Bitmap =  WBitmap;

                // Prevent accidental use of the invalid buffer pointers
                WBitmap = null; 
                return Bitmap;
            }


            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            public LockedWBitmap( WriteableBitmap _bitmap )
            {
                this.WBitmap = _bitmap;
                // The address and stride are read before DeclareMutableBitmap locks the bitmap,
                // and the same buffer is then written under that lock.
                this.BufferPtrAddress = _bitmap.BackBuffer;
                this.WBitmapStride = _bitmap.BackBufferStride;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public string[] GetAllFormatExtensions(ImageFileFormat FileFormat)
        {
            // Lists extensions in lower case without a dot. Unknown and any value not listed
            // throw. Some of these, such as "dib", "jfif" and "jpe", are not recognised by
            // GetFormatFromPath.
            switch (FileFormat)
            {
                case ImageFileFormat.Bmp: return new string[] { "bmp", "dib" };
                case ImageFileFormat.Icon: return new string[] { "ico" };
                case ImageFileFormat.Jpeg: return new string[] { "jpg", "jpeg", "jfif", "jpe" };
                case ImageFileFormat.Gif: return new string[] { "gif" };
                case ImageFileFormat.Png: return new string[] { "png" };
                case ImageFileFormat.Tiff: return new string[] { "tif", "tiff" };
                case ImageFileFormat.Jpeg_xr: return new string[] { "jpegxr", "hdp", "wdp" };
                case ImageFileFormat.Raw: return new string[] 
                {
                    "raw", "orf", "3fr", "raf", "nrw", "dng", "arw", "nef", "x3f", "srw",
                    "pef", "rw2", "mrw", "mdc", "mef", "cr2", "dcr", "erf", "crw", "mos",
                    "sr2"
                };
                default: throw new InvalidOperationException("Programming bug: unexpected file format: ");
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public bool SuggestAlternateLoader(string FilePath )
        {
            // Takes the text after the last dot. A path with no dot, or one ending in a dot,
            // returns false; a dot inside a folder name yields text that matches no case.
            int LastDotPos = FilePath.LastIndexOf('.');
            string Extension;
            
            if (LastDotPos == -1 || (LastDotPos + 1) >= FilePath.Length)
                return false;

            Extension = FilePath.Substring(LastDotPos + 1).ToLower();
            switch (Extension)
            {
                // These nine extensions are a subset of the raw extensions that GetFormatFromPath
                // maps to Raw.
                case "dng":
                case "x3f":
                case "mrw":
                case "mdc":
                case "mef":
                case "dcr":
                case "erf":
                case "mos":
                case "sr2":
                    return true;

                default:
                    return false;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public ImageFileFormat GetFormatFromPath( string FilePath )
        {
            int LastDotPos = FilePath.LastIndexOf('.');
            string Extension;

            // As in SuggestAlternateLoader, a path without a usable extension gives Unknown and
            // not an exception.
            if (LastDotPos == -1 || (LastDotPos+1) >= FilePath.Length)
                return ImageFileFormat.Unknown;

            // Lower-casing makes matching case-insensitive, so "PHOTO.JPG" maps to Jpeg.
            Extension = FilePath.Substring(LastDotPos+1).ToLower();

            switch (Extension)
            {
                case "bmp": return ImageFileFormat.Bmp;
                case "ico": return ImageFileFormat.Icon;
                case "jpg": return ImageFileFormat.Jpeg;
                case "jpeg": return ImageFileFormat.Jpeg;
                case "gif": return ImageFileFormat.Gif;
                case "png": return ImageFileFormat.Png;
                case "tif": return ImageFileFormat.Tiff;
                case "tiff": return ImageFileFormat.Tiff;
                case "jpegxr": return ImageFileFormat.Jpeg_xr;
                case "hdp": return ImageFileFormat.Jpeg_xr;
                case "wdp": return ImageFileFormat.Jpeg_xr;

                case "raw":
                case "orf":
                case "3fr":
                case "raf":
                case "nrw":
                case "dng":
                case "arw":
                case "nef":
                case "x3f":
                case "srw":
                case "pef":
                case "rw2":
                case "mrw":
                case "mdc":
                case "mef":
                case "cr2":
                case "dcr":
                case "erf":
                case "crw":
                case "mos":
                case "sr2":
                    return ImageFileFormat.Raw;

                default:
                    return ImageFileFormat.Unknown;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static public string GetExtension(ImageFileFormat FileFormat)
        {
            // Returns one preferred extension with its leading dot; Icon, Raw and Unknown have
            // none and give an empty string.
            switch (FileFormat)
            {
                case ImageFileFormat.Bmp: return ".bmp";
                case ImageFileFormat.Jpeg: return ".jpg";
                case ImageFileFormat.Png: return ".png";
                case ImageFileFormat.Gif: return ".gif";
                case ImageFileFormat.Tiff: return ".tif";
                case ImageFileFormat.Jpeg_xr: return ".jpegxr";
                default:
                    return "";
            }
        }        

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void CopyContent( IImageFrame Source, Resolution SourceResolution, ref WriteableBitmap Destination, ulong MaxByteSize )
        {
            uint Width, Height, Stride;
            PixelFormat PixelFormat;

            // The third metric is not used here; the destination's own stride sets the row pitch
            // of each copy.
            Source.GetMetrics(out Width, out Height, out Stride, out PixelFormat);

            //
            // Reallocate if the destination is of different dimensions
            //
            if( Destination == null
            ||  Width != (uint) Destination.PixelWidth
            ||  Height != (uint) Destination.PixelHeight )
            {
                // Called directly rather than through a dispatcher, so the new bitmap belongs to
                // the calling thread. Value throws InvalidOperationException when the source
                // format has no direct WPF equivalent.
                LockedWBitmap NewBitmap = DeclareMutableBitmap(new Params(Source, (int) Width, (int) Height, SourceResolution.DpiX, SourceResolution.DpiY, ToWPFFormat(PixelFormat).Value));
                Source.CopyToBuffer(NewBitmap.BufferPtr, new UIntPtr((ulong) NewBitmap.Stride * Height), (uint) NewBitmap.Stride, null);
                // Replaces the caller's reference through the ref parameter; the previous bitmap,
                // if any, is simply dropped.
                Destination = NewBitmap.UnlockForGui();
            }
            else
            {
                //
                // Paint it
                //
                Destination.Lock();
                // The back buffer is written only between Lock and Unlock, and the dirty rectangle
                // covering the whole image makes WPF redraw the new pixels.
                Source.CopyToBuffer(Destination.BackBuffer, new UIntPtr((ulong) Destination.BackBufferStride * Height), (uint) Destination.BackBufferStride, null);
                Destination.AddDirtyRect(new Int32Rect((int) 0, 0, (int) Width, (int) Height));
                Destination.Unlock();
            }
        }

    }
}
