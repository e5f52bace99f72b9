/*
 * Declares a COM interface so that .NET code can call methods implemented by an unmanaged COM
 * object rather than by any C# class; its member names cover licenses, features, updates and
 * subscriptions. A caller gets a runtime-callable wrapper from COM and casts it to IEMRegSys3, and
 * every call then passes through the interop marshaler. The marshaler converts .NET strings to
 * BSTRs on the way in and converts returned BSTRs back to strings. Most methods return a double,
 * and the rest return BSTR text, some of it XML. Because the interface is IUnknown-based, callers
 * reach each method by its vtable slot, so the declaration order is part of the contract.
 */
namespace DaltaTra
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The GUID is the interface ID that the runtime passes to QueryInterface when a COM object is
    /// cast to this type; if the object does not support that ID, the cast throws
    /// InvalidCastException. ComImport means no managed class implements this interface.
    /// InterfaceIsIUnknown binds calls through the vtable, not IDispatch.
    /// </summary>
    [GuidAttribute("4ADF112E-7CAE-4AF4-AFFE-D77B50F88703")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IEMRegSys3 : DaltaTra.IEMRegSys2
    {
        
        /// <summary>
        /// The value 65 combines the TypeLibFuncFlags FRestricted (1) and FHidden (64) flags, as
        /// type-library metadata. InternalCall is the runtime's own dispatch for imported COM
        /// methods, and the returned BSTR is converted to a string and then freed by the marshaler.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVersion();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBuildVersion();
        
        /// <summary>
        /// For an [In] ref string, a pointer to a BSTR is passed but the string is never copied
        /// back, so the caller's variable stays the same even if the COM side writes to it. The out
        /// license is a BSTR allocated by the callee, which the marshaler turns into a string and
        /// then frees.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double RegisterSerial([In()] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        
        /// <summary>
        /// This and the other double-returning methods give no .NET exception for a result value;
        /// callers must read the returned number themselves.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetApplicationState();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetRemainingRuntimeDays();
        
        /// <summary>
        /// License dates come back as double here, but subscription dates at
        /// GetSubscriptionStartDate and GetSubscriptionEndDate come back as strings, so the two
        /// kinds of date need different handling.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetLicenseStartDate();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetLicenseEndDate();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLicenseInfoXML();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double RemoveLicense();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureInfo([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In()] [MarshalAs(UnmanagedType.BStr)] ref string strInfoType);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double RegisterFeatureUID([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double IsFeatureUIDRegistered([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetNamedFeaturesTotal([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetNamedFeaturesAvailable([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNamedFeatureValues([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In()] [MarshalAs(UnmanagedType.BStr)] ref string strValueTag);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureCountTotal([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureCountAvailable([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        /// <summary>
        /// lCounts is a 32-bit int, so one call can pass at most 2,147,483,647. Unlike the query
        /// methods beside it, this one takes a count by value.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double DecrementFeatureCount([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In()] int lCounts);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureRunsTotal([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureRunsAvailable([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetFeatureRunsUsed([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double DecrementFeatureRuns([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In()] int lRuns);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateInfoXML();
        
        /// <summary>
        /// The locale is passed as a BSTR, not as a numeric LCID, so the caller must format it as
        /// text. lQuantity travels as a plain 32-bit int.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewsXML([In()] [MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In()] int lQuantity);
        
        /// <summary>
        /// ComAliasName only records the type-library name of the enum for tools. The enum value
        /// itself is marshaled as its underlying integer, so its numbering must match what the COM
        /// side expects.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RequestService([In()] [ComAliasName("EMRegSys42.ERequestType")] DaltaTra.ERequestType ERequestType);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionData();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double IsSubscriptionActive();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionId();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionCurrency();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetRemainingSubscriptionDays();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionStartDate();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionEndDate();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetSubscriptionQuantityTotal();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetSubscriptionQuantityAvailable();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityEndDate([In()] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double IsSubscriptionQuantityRemovable([In()] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double IsSubscriptionQuantityExisting([In()] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double IsSubscriptionQuantityRemoved([In()] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityFeatures();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityNumbers();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double ReactivateSubscriptionQuantity([In()] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        
        /// <summary>
        /// dblCount is passed by pointer as [In], so any change the callee makes to it is not seen
        /// by the caller. The same holds for the quantity methods that follow.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityPrice([In()] ref double dblCount);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double AddSubscriptionQuantity([In()] ref double dblCount);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double DecrementSubscriptionQuantity([In()] ref double dblCount);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double RegisterSubscriptionQuantity([In()] [MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In()] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double RemoveSusbscriptionQuantity([In()] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        
        /// <summary>
        /// The whole array is handed to the COM method in one call, whereas
        /// RemoveSusbscriptionQuantity above takes a single number per call.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double RemoveSusbscriptionQuantities([In()] System.Array strNumbers);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double CancelSubscription();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double ActivateSubscription();
        
        /// <summary>
        /// This works like RegisterSerial but also sends an email string; the license comes back in
        /// the same out-BSTR way.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double PreRegisterSerial([In()] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [In()] [MarshalAs(UnmanagedType.BStr)] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double RemoveLicenseFile();
        
        /// <summary>
        /// All four identifying strings go in by pointer as [In] BSTRs, and none of them is copied
        /// back after the call.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double UnregisterProduct([In()] [MarshalAs(UnmanagedType.BStr)] ref string strSetupUpgradeCode, [In()] [MarshalAs(UnmanagedType.BStr)] ref string strHardwareID, [In()] [MarshalAs(UnmanagedType.BStr)] ref string strUser, [In()] [MarshalAs(UnmanagedType.BStr)] ref string strEmail);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double IsFeatureAvailable([In()] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetCountOfFeatures();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double IsNamedLicenseAvailable([In()] [MarshalAs(UnmanagedType.BStr)] ref string strLicenseName);
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        double GetCountOfNamedLicenses();
        
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNamedLicenseInfo([In()] [MarshalAs(UnmanagedType.BStr)] ref string strLicenseName);
        
        /// <summary>
        /// This is the last slot of the interface, so new methods can only be added after it
        /// without moving the slots of existing callers.
        /// </summary>
        [TypeLibFunc(((short)(65)))]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAvailableLicenseInfoXML();
    }
}
