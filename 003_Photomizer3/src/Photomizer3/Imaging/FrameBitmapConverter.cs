/*
 * Converts image frames from an imaging interop library to and from System.Drawing bitmaps.
 * ToBitmap asks GetCompatibleFormat for a format that ToDrawingPixelFormat can map to GDI+. When
 * that format differs from the frame's own, it converts a clone before copying pixels into a
 * locked bitmap. FromBitmap and CopyBitmapToFrame go the other way: they lock the bitmap's bits
 * and hand the buffer to the processor, translating the format through FromDrawingPixelFormat.
 * CopyBitmapToFrame also uses GetFormatName, since it drives a "ConvertFormat" job whose target
 * format is given as a string.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Photomizer3.Imaging
{
    using LORRONIX.ImageProcessor2.Interop;

    
    class FrameBitmapConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PixelFormat GetCompatibleFormat( PixelFormat format )
        {
            // Formats with 16 bits per channel, or with R before B, collapse to BGR24 when opaque
            // and to BGRA32 when they carry alpha. Every other format comes back unchanged, so BW8
            // stays BW8 and is later rejected by ToDrawingPixelFormat.
            switch(format)
            {
                case PixelFormat.BW16:
                case PixelFormat.BGR48:
                case PixelFormat.RGB24:
                case PixelFormat.RGB48:
                    return PixelFormat.BGR24;

                case PixelFormat.BGRA64:
                case PixelFormat.ARGB32:
                case PixelFormat.ARGB64:
                case PixelFormat.RGBA32:
                case PixelFormat.RGBA64:
                    return PixelFormat.BGRA32;

                default:
                    return format;
            }
        }
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.Drawing.Imaging.PixelFormat ToDrawingPixelFormat(PixelFormat format)
        {
            // Only BGR24 and BGRA32 are accepted, which are the two outputs GetCompatibleFormat
            // produces for colour frames. GDI+ 24bpp and 32bpp layouts store bytes in B,G,R(,A)
            // order in memory, matching these names.
            switch( format )
            {
                case PixelFormat.BGR24:
                    return System.Drawing.Imaging.PixelFormat.Format24bppRgb;
                case PixelFormat.BGRA32:
                    return System.Drawing.Imaging.PixelFormat.Format32bppArgb;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PixelFormat FromDrawingPixelFormat( System.Drawing.Imaging.PixelFormat format )
        {
            // Any GDI+ format not listed, such as indexed or 16bpp formats, yields Unknown rather
            // than throwing.
            switch( format )
            {
                case System.Drawing.Imaging.PixelFormat.Format24bppRgb: 
                    return PixelFormat.BGR24;
                case System.Drawing.Imaging.PixelFormat.Format32bppArgb: 
                    return PixelFormat.BGRA32;
                case System.Drawing.Imaging.PixelFormat.Format48bppRgb: 
                    return PixelFormat.RGB48;
                case System.Drawing.Imaging.PixelFormat.Format64bppArgb: 
                    return PixelFormat.RGBA64;
            }
            return PixelFormat.Unknown;
        }
        
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap ToBitmap( object frame )
        {
            uint width, height, stride;
            IImageFrame    source;
            PixelFormat    frameFormat, targetFormat;
            System.Drawing.Imaging.PixelFormat   drawingFormat;
            System.Drawing.Bitmap    bitmap;
            BitmapData     data;

            ((IImageFrame)frame).GetMetrics( out width, out height, out stride, out frameFormat );
            // Resolving the drawing format here makes an unsupported source format throw
            // ArgumentOutOfRangeException before any clone or bitmap is created.
            targetFormat = GetCompatibleFormat( frameFormat );
            drawingFormat = ToDrawingPixelFormat( targetFormat );

            source = (IImageFrame)frame;
            if( targetFormat != frameFormat )
            {
                // The caller's frame is never converted in place; a clone takes the conversion,
                // and source then differs from frame, which decides the release below.
                source = ((IImageFrame)frame).Clone( null );
                var internals = (IFrameInternals)source;
                internals.ConvertFormatTo( targetFormat, null );
            }

            // Checked casts make a width or height above int.MaxValue throw OverflowException
            // instead of wrapping to a negative size.
            bitmap = checked(new System.Drawing.Bitmap( (int)width, (int)height ));
            // Locking in drawingFormat, rather than the bitmap's default 32bpp ARGB, lets GDI+
            // hand out a buffer laid out like the frame's data and convert it back on UnlockBits.
            data = bitmap.LockBits( checked(new System.Drawing.Rectangle(0, 0, (int)width, (int)height)), System.Drawing.Imaging.ImageLockMode.WriteOnly, drawingFormat );
            try
            {
                // The buffer size is Stride times Height; for example a 101-pixel-wide BGR24 row
                // needs 303 bytes, which pads to a stride of 304, so 50 rows give 15200 bytes.
                source.CopyToBuffer( data.Scan0, (UIntPtr)(ulong)checked(data.Stride * data.Height), checked((uint)data.Stride), null );
            }
            finally
            {
                bitmap.UnlockBits( data );
            }
            // Only the clone made above is released; the caller's frame stays under the caller's
            // ownership.
            if( (object)source != frame )
                Marshal.ReleaseComObject( source );
            return bitmap;
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IImageFrame FromBitmap( object processor, object image )
        {
            PixelFormat format;
            BitmapData  data;

            format = FromDrawingPixelFormat( ((System.Drawing.Image)image).PixelFormat );

            // The bits are locked in the bitmap's own format, so no GDI+ conversion happens, and
            // they stay locked until the create call has returned.
            data = ((System.Drawing.Bitmap)image).LockBits( new System.Drawing.Rectangle(0, 0, ((System.Drawing.Image)image).Width, ((System.Drawing.Image)image).Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, ((System.Drawing.Image)image).PixelFormat );
            
            try {
                return (IImageFrame)((IHDX4ImageProcessor2)processor).CreateImageFrameFromBuffer( checked((UIntPtr)((ulong)data.Stride * (ulong)data.Height)), data.Scan0, checked((uint)data.Stride), checked((uint)data.Width),
                                                                                        checked((uint)data.Height), format
                                                                                      );
            } finally {
                ((System.Drawing.Bitmap)image).UnlockBits( data );
            }
        }
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetFormatName( PixelFormat format )
        {
            // The returned strings are the names passed as the "Format" attribute of the
            // ConvertFormat transform in CopyBitmapToFrame.
            switch(format)
            {
                case PixelFormat.BW8: return "BW8";
                case PixelFormat.BW16: return "BW16";
                case PixelFormat.BGR24: return "BGR24";
                case PixelFormat.BGR48: return "BGR48";
                case PixelFormat.RGB24: return "RGB24";
                case PixelFormat.RGB48: return "RGB48";
                case PixelFormat.BGRA32: return "BGRA32";
                case PixelFormat.BGRA64: return "BGRA64";
                case PixelFormat.RGBA32: return "RGBA32";
                case PixelFormat.RGBA64: return "RGBA64";
                case PixelFormat.ARGB32: return "ARGB32";
                case PixelFormat.ARGB64: return "ARGB64";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopyBitmapToFrame( object processor, ref System.Drawing.Bitmap bitmap, object target )
        {
            uint width, height, stride;
            PixelFormat targetFormat;
            // The outer finally disposes the bitmap and nulls the caller's variable through the
            // ref parameter, whether the copy succeeds or throws.
            try
            {
                ((IImageFrame)target).GetMetrics( out width, out height, out stride, out targetFormat );
                PixelFormat sourceFormat = FromDrawingPixelFormat( bitmap.PixelFormat );
                BitmapData  data = bitmap.LockBits( new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, bitmap.PixelFormat ); 
                try
                {
                    // The input view reads from the locked buffer, so the job must run before
                    // UnlockBits in the inner finally.
                    var source = (IImageFrame)((IHDX4ImageProcessor2)processor).CreateFrameInputView( data.Scan0, checked((uint)data.Width), checked((uint)data.Height), sourceFormat, checked((uint)data.Stride) );
                    var composer = (IJobComposer)((IHDX4ImageProcessor2)processor).CreateJobComposer();
                    // The job converts into the target frame's own format as read from GetMetrics,
                    // whatever the bitmap's format was.
                    var transform = composer.AddTransform( "ConvertFormat", null );
                    transform.SetAttribute( "Format", GetFormatName(targetFormat) );
                    transform.Commit();
                    var job = (IFrameJob)composer.Commit();
                    job.ExecuteClone( source, null, (IImageFrame)target, null, new ProgressCallback() );
                }
                finally
                {
                    bitmap.UnlockBits( data );
                }
            }
            finally
            {
                bitmap.Dispose();
                bitmap = null;
            }
        }
        
        
        /// <summary>
        /// A fixed callback that returns true for every progress report and every warning, with
        /// constant trait values, handed to ExecuteClone.
        /// </summary>
        private class ProgressCallback : ICallbackHandler
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool HandleProgress(float progress)
            {
                return true;
            }
            
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void GetTraits(out uint first, out uint second)
            {
                first = 1;
                second = 200;
            }
            
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool HandleWarning( string message, ResultCode code, IParamsContainer parameters )
            {
                return true;
            }
        }
    }
}
