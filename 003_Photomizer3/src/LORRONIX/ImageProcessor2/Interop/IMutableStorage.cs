/*
 * Writable storage reached either as an input-output stream or as mapped memory with a
 * pointer-sized address and length, closed with or without committing, and viewable as read-only
 * storage.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace LORRONIX.ImageProcessor2.Interop
{
    [ComImport]
    [Guid("466479B4-3FDF-4310-B66E-FA6361F528A9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IMutableStorage {
        IInputOutputStream UseStream();
        void MapInMemory(out UIntPtr Memory, out UIntPtr Size);
        void UnmapMemory();
        void DiscardMapping();
        void Close();
        void CommitAndClose();
        IConstStorage AsConstStorage();
    }
}
