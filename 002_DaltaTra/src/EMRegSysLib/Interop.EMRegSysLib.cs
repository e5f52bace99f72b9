// Interop of EMRegSysLib, the maker's licence server of the older registration models (IEMRegSys7), which
// Ralbevel/Registration/RegSys/RegSys.cs calls. It declares only the shape of the interface RegSys.cs uses: the server itself is a
// host that registers its own classes; there is no stand-in. No file of the repo names its GUIDs: the three
// GUIDs below (IEMRegSys7, EMRegSysClass, ERequestType) are placeholders.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EMRegSysLib
{
    [ComImport]
    [Guid("2C6E8F01-8F92-496F-89AC-489D64E09498")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEMRegSys7
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetProductStateEx([In][MarshalAs(UnmanagedType.BStr)] ref string strProductKey, [In] int lMaxFreeDemoDays, [In] int lMaxRegisteredDemoDays);

        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetRemainingUpdateDays([In][MarshalAs(UnmanagedType.BStr)] ref string strProductKey);

        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetMaxDemoDays([In][MarshalAs(UnmanagedType.BStr)] ref string strProductKey, [In] int lMaxFreeDemoDays);

        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetProductRemainigDemoDays([In][MarshalAs(UnmanagedType.BStr)] ref string strProductKey, [In] int lMaxFreeDemoDays, [In] int lMaxRegisteredDemoDays);

        [MethodImpl(MethodImplOptions.InternalCall)]
        double RegisterProduct([In][MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [In][MarshalAs(UnmanagedType.BStr)] ref string strProductKey);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateURL([In][MarshalAs(UnmanagedType.BStr)] ref string strProductKey);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RequestService([In][MarshalAs(UnmanagedType.BStr)] ref string strProductKey, [In] ERequestType eRequestType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureFlags([In][MarshalAs(UnmanagedType.BStr)] ref string strProductKey);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateInfoXML([In][MarshalAs(UnmanagedType.BStr)] ref string strInfo, [In][MarshalAs(UnmanagedType.BStr)] ref string strVersion);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewsXML([In][MarshalAs(UnmanagedType.BStr)] ref string strProductKey, [In][MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);
    }

    [ComImport]
    [Guid("2C6E8F01-8F92-496F-89AC-489D64E09498")]
    [CoClass(typeof(EMRegSysClass))]
    public interface EMRegSys : IEMRegSys7
    {
    }

    [ComImport]
    [Guid("3691F207-D7F7-4C3B-AF92-890D6C91D79B")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class EMRegSysClass
    {
    }

    [Guid("9C6137E6-9EFC-4CAE-8E4C-8C275D09DDCE")]
    public enum ERequestType
    {
        eREQUESTTYPE_SERVICE = 0,
        eREQUESTTYPE_UPGRADE = 1,
        eREQUESTTYPE_PLUGIN = 2,
    }

    /// <summary>
    /// Licence states of the older models, in the order of RegSys.RegStates (REGISTERED = FULL)
    /// </summary>
    public enum ApplicationState
    {
        FULL,
        REGISTEREDDEMO,
        FREEDEMO,
        FREEDEMO_EXPIRED,
        REGISTEREDDEMO_EXPIRED,
        UNREGISTERED
    }
}
