/*
 * Adds named transforms, each with optional parameters and its own attribute composer, and Commit
 * yields the frame job.
 */
using System.Runtime.InteropServices;

namespace LORRONIX.ImageProcessor2.Interop
{
    [ComImport]
    [Guid("F4F58649-50C7-4A7B-92A7-9A2958472CCF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IJobComposer {
        IAttributeComposer AddTransform(string Name, IParamsContainer AdditionalParams = null);
        IFrameJob Commit();
    }
}
