/*
 * Read-only counterpart of the input-output stream: size, seeking and pointer-based reads, plus a
 * COM IStream view. The methods map to native vtable slots in declaration order, so they must not
 * be reordered.
 */
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System;

namespace LORRONIX.ImageProcessor2.Interop
{
    [ComImport]
    [Guid("4A3416B3-AE16-4A39-AF19-2F608E3C58C9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IInputStream {
        ulong GetSize();
        void Seek(long ToMove, SeekOrigin Origin, out ulong NewPosition);
        void Read(IntPtr Data, uint BytesToRead, out uint BytesRead);
        IStream AsIStream();
    }
}
