/*
 * Read-write COM stream that moves bytes through raw pointers, with resizing, seeking, and views
 * as an input-only stream or a COM IStream.
 */
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System;

namespace LORRONIX.ImageProcessor2.Interop
{
    [ComImport]
    [Guid("BDD6A66F-CCA0-49B8-ACCA-3C343DC761CC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IInputOutputStream {
        ulong GetSize();
        void PutSize(ulong NewSize);
        /// <summary>
        /// Origin is the interop SeekOrigin, where Begin is -1, not System.IO's enum.
        /// </summary>
        void Seek(long ToMove, SeekOrigin Origin, out ulong NewPosition);
        void Read(IntPtr Data, uint BytesToRead, out uint BytesRead);
        void Write(IntPtr Data, uint BytesToWrite);
        IInputStream AsInputStream();
        IStream AsIStream();
    }
}
