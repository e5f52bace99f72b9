/*
 * Factory for storages opened from file paths, temporary files, URLs with a download callback, COM
 * IStreams or memory, each returned as read-only or mutable storage.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace LORRONIX.ImageProcessor2.Interop
{
    [ComImport]
    [Guid("2668693D-36BD-44BD-A078-41B648704EA5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IStorageManager {
        /// <summary>
        /// Omitted cache arguments become 0xffffffff (uint.MaxValue) and omitted extra parameters
        /// become null; C# bakes these defaults into each call site.
        /// </summary>
        IConstStorage OpenFileForReading(string FilePath, uint MaxCacheSize = 0xffffffff, uint CacheBlockSize = 0xffffffff, IParamsContainer AdditionalParams = null);
        IMutableStorage OpenFileForWriting(string FilePath, uint MaxCacheSize = 0xffffffff, uint CacheBlockSize = 0xffffffff, IParamsContainer AdditionalParams = null);
        IMutableStorage OpenTemporaryFile(uint MaxCacheSize = 0xffffffff, uint CacheBlockSize = 0xffffffff, IParamsContainer AdditionalParams = null);
        IConstStorage OpenURLForReading(string URL, ICallbackHandler DownloadHandler, uint MaxCacheSize = 0xffffffff, uint CacheBlockSize = 0xffffffff, IParamsContainer AdditionalParams = null);
        IConstStorage UseIStreamAsConstStorage(IStream ComStream, uint MaxCacheSize = 0xffffffff, uint CacheBlockSize = 0xffffffff, IParamsContainer AdditionalParams = null);
        IMutableStorage UseIStreamAsMutableStorage(IStream ComStream, uint MaxCacheSize = 0xffffffff, uint CacheBlockSize = 0xffffffff, IParamsContainer AdditionalParams = null);
        /// <summary>
        /// Both memory variants take a pointer and a pointer-sized length; this one returns mutable
        /// storage, while the view below returns read-only storage.
        /// </summary>
        IMutableStorage CreateMemoryStorage(IntPtr InitialContent, UIntPtr InitialSize);
        IConstStorage CreateMemoryStorageView(IntPtr Content, UIntPtr Size);
    }
}
