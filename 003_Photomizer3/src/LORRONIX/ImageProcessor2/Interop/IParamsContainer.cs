/*
 * Parameter bag keyed by strings that holds text values and COM references, with bulk removal and
 * cloning.
 */
using System;
using System.Runtime.InteropServices;

namespace LORRONIX.ImageProcessor2.Interop
{
    [ComImport]
    [Guid("573C0319-943F-4239-84B1-B4B97ED59891")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IParamsContainer {
        void SetValue(string Key, string ValueStr);
        string GetValue(string Key);
        /// <summary>
        /// References cross as plain IUnknown, so callers cast GetReference results back
        /// themselves.
        /// </summary>
        void SetReference(string Key, [MarshalAs(UnmanagedType.IUnknown)] Object Object);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        Object GetReference(string Key);
        void RemoveAll();
        IParamsContainer Clone();
    }
}
