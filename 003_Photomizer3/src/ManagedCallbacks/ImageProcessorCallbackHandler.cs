/*
 * Abstract callback handler that keeps an event mask and an interval given to its constructor and
 * reports them back, either together through GetTraits or one at a time; subclasses supply the
 * progress and warning handling, each of which returns a bool.
 */
namespace ManagedCallbacks { using System; using System.IO; using System.Windows; using System.Diagnostics;
using System.Runtime.CompilerServices;
internal abstract partial class ImageProcessorCallbackHandler : LORRONIX.ImageProcessor2.Interop.ICallbackHandler {
    /// <summary>
    /// Both values are assigned only in the constructor, so every getter returns the values given
    /// there.
    /// </summary>
    uint eventMask; uint interval;
public abstract bool HandleProgress(float p0);
public abstract bool HandleWarning(string p0, LORRONIX.ImageProcessor2.Interop.ResultCode p1, LORRONIX.ImageProcessor2.Interop.IParamsContainer p2);
/// <summary>
/// Writes both stored values into the out parameters unchanged, for example (4, 100) for a handler
/// constructed with (4, 100).
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)] public void GetTraits(out uint e, out uint i) { e=eventMask; i=interval;
}
[MethodImpl(MethodImplOptions.NoInlining)] public ImageProcessorCallbackHandler(uint e, uint i) { 
eventMask=e; interval=i; }
[MethodImpl(MethodImplOptions.NoInlining)] public uint GetEventMask() { return eventMask; }
[MethodImpl(MethodImplOptions.NoInlining)] public uint GetInterval() { return interval; }
[MethodImpl(MethodImplOptions.NoInlining)] internal static bool AlwaysTrue() { return true;}
[MethodImpl(MethodImplOptions.NoInlining)] internal static bool AlwaysFalse() { return false;}
}
}
