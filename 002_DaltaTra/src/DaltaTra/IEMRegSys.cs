/*
 * Declares a COM interface through which managed code calls a native object that handles serial
 * registration, license and feature queries, named-feature counters and subscriptions. The runtime
 * calls each method through the object's vtable in declaration order. Strings cross as BSTRs, and
 * most results, including yes/no answers and dates, come back as doubles. A caller gets an object,
 * casts it to IEMRegSys, which queries for the Guid below, then calls the methods.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DaltaTra
{
    /// <summary>
    /// ComImport with InterfaceIsIUnknown means calls go through vtable slots that follow IUnknown
    /// in declaration order, not through IDispatch. Inserting, removing or reordering a member
    /// shifts every later slot and calls the wrong native function. The Guid must equal the
    /// interface ID the native object answers in QueryInterface, or the cast throws
    /// InvalidCastException. The TypeLibType and TypeLibFunc values are type-library metadata and
    /// do not change dispatch.
    /// </summary>
    [TypeLibType((short)0x180),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("4ADF112E-7CAE-4AF4-AFFE-D77B50F88701"),
    ComImport()]
    public interface IEMRegSys
    {
        /// <summary>
        /// PreserveSig is not set, so a failing HRESULT from the native side is thrown as an
        /// exception and the declared return is the method's retval. The returned BSTR is copied
        /// into a managed string by the marshaler.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVersion();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBuildVersion();

        /// <summary>
        /// strSerialKey is ref with [In], so the native side gets a BSTR pointer but any change it
        /// makes is not copied back. strLicense is an [Out] parameter and is only written on
        /// return.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double RegisterSerial([MarshalAs(UnmanagedType.BStr), In] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr), Out] out string strLicense);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetApplicationState();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetRemainingRuntimeDays();

        /// <summary>
        /// License start and end dates are doubles here, while the subscription dates further down
        /// are strings, so callers must convert the two kinds differently.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetLicenseStartDate();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetLicenseEndDate();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLicenseInfoXML();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double RemoveLicense();

        /// <summary>
        /// Both names go in as ref [In] BSTRs, and the answer comes back as a double whatever
        /// strInfoType asks for.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureInfo([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr), In] ref string strInfoType);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double RegisterFeatureUID([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr), In] ref string strFeatureUID);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double IsFeatureUIDRegistered([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr), In] ref string strFeatureUID);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetNamedFeaturesTotal([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetNamedFeaturesAvailable([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNamedFeatureValues([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr), In] ref string strValueTag);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureCountTotal([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureCountAvailable([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName);

        /// <summary>
        /// lCounts is passed by value as a 32-bit int, unlike the subscription quantity methods
        /// below, which pass a double by reference.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double DecrementFeatureCount([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName, [In] int lCounts);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureRunsTotal([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureRunsAvailable([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName);

        /// <summary>
        /// Runs have Total, Available and Used queries, while counts above have only Total and
        /// Available.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureRunsUsed([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double DecrementFeatureRuns([MarshalAs(UnmanagedType.BStr), In] ref string strFeatureName, [In] int lRuns);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateInfoXML();

        /// <summary>
        /// strLCID is passed as a string, not as an integer locale ID, and lQuantity is passed by
        /// value as a 32-bit int.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewsXML([MarshalAs(UnmanagedType.BStr), In] ref string strLCID, [In] int lQuantity);

        /// <summary>
        /// The enum crosses as its underlying int, so the native side receives 0, 1 or 2 for the
        /// real kinds. eREQUESTTYPE_UNKOWN arrives as -1 and eREQUESTTYPE_COUNT as 3, since nothing
        /// on the managed side rejects them.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RequestService([ComAliasName("DaltaTra.ERequestType"), In] ERequestType ERequestType);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionData();

        /// <summary>
        /// Predicates such as this return a double rather than a bool, and the native object
        /// decides which values stand for true and false.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double IsSubscriptionActive();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionId();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionCurrency();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetRemainingSubscriptionDays();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionStartDate();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionEndDate();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetSubscriptionQuantityTotal();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double GetSubscriptionQuantityAvailable();

        /// <summary>
        /// Quantities are looked up by strName in these queries but by strNumber when reactivating,
        /// registering or removing them.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityEndDate([MarshalAs(UnmanagedType.BStr), In] ref string strName);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double IsSubscriptionQuantityRemovable([MarshalAs(UnmanagedType.BStr), In] ref string strName);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double IsSubscriptionQuantityExisting([MarshalAs(UnmanagedType.BStr), In] ref string strName);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double IsSubscriptionQuantityRemoved([MarshalAs(UnmanagedType.BStr), In] ref string strName);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityFeatures();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityNumbers();

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double ReactivateSubscriptionQuantity([MarshalAs(UnmanagedType.BStr), In] ref string strNumber);

        /// <summary>
        /// dblCount is a ref [In] double, so the callee reads it through a pointer but the caller's
        /// variable is never updated afterwards. The same holds for the add and decrement calls
        /// below.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityPrice([In] ref double dblCount);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double AddSubscriptionQuantity([In] ref double dblCount);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double DecrementSubscriptionQuantity([In] ref double dblCount);

        /// <summary>
        /// Registration takes both a number and a name, tying the two keys used by the other
        /// quantity methods.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double RegisterSubscriptionQuantity([MarshalAs(UnmanagedType.BStr), In] ref string strNumber, [MarshalAs(UnmanagedType.BStr), In] ref string strName);

        /// <summary>
        /// The method name never reaches the native side, because calls go by vtable slot, so
        /// renaming it affects only managed callers.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double RemoveSusbscriptionQuantity([MarshalAs(UnmanagedType.BStr), In] ref string strNumber);

        /// <summary>
        /// strNumbers is typed only as System.Array, so the compiler accepts any element type, and
        /// the native side decides which ones it handles.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double RemoveSusbscriptionQuantities([In] Array strNumbers);

        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double CancelSubscription();

        /// <summary>
        /// This is the last slot. Any member added here must match a slot the native object really
        /// has, in the same position, or the calls land on the wrong function.
        /// </summary>
        [TypeLibFunc((short)0x41), MethodImpl(MethodImplOptions.InternalCall)]
        double ActivateSubscription();
    }
}
