/*
 * Declares a managed view of a native COM interface so .NET code can call license, feature-count,
 * subscription and update queries on a native object through a runtime callable wrapper. Each
 * declared member maps by position to a slot in the native vtable. The runtime marshals strings as
 * BSTRs and turns a failing HRESULT into an exception, so each method hands back its double or
 * string as an ordinary return value. All calls act on whatever state the one native object holds,
 * and nothing on the managed side enforces an order between them.
 */
namespace DaltaTra {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This GUID is the interface identifier. Casting a wrapper to this interface queries the
    /// native object for it, and an object that lacks it makes the cast throw InvalidCastException.
    /// </summary>
    [Guid("4ADF112E-7CAE-4AF4-AFFE-D77B50F88702")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
    [ComImport()]
    public interface IEMRegSys2 : IEMRegSys {
        
        /// <summary>
        /// InternalCall, here and on every member below, leaves the body to the runtime's COM call
        /// path. The restricted and hidden flags only hide the member in type-library browsers and
        /// do not stop managed callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVersion();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBuildVersion();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [Out] [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetApplicationState();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetRemainingRuntimeDays();
        
        /// <summary>
        /// Dates in this group come back as plain doubles with no conversion applied, unlike the
        /// subscription dates further down, which are returned as strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetLicenseStartDate();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetLicenseEndDate();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLicenseInfoXML();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RemoveLicense();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureInfo([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strInfoType);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RegisterFeatureUID([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double IsFeatureUIDRegistered([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetNamedFeaturesTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetNamedFeaturesAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNamedFeatureValues([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strValueTag);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureCountTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureCountAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double DecrementFeatureCount([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureRunsTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureRunsAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureRunsUsed([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        /// <summary>
        /// This takes the same argument shape as DecrementFeatureCount but sits in its own vtable
        /// slot, so the two must not be confused when adding overloads nearby.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double DecrementFeatureRuns([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateInfoXML();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewsXML([In] [MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RequestService([In] [ComAliasName("EMRegSys42.ERequestType")] ERequestType ERequestType);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionData();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double IsSubscriptionActive();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionId();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionCurrency();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetRemainingSubscriptionDays();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionStartDate();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionEndDate();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetSubscriptionQuantityTotal();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetSubscriptionQuantityAvailable();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityEndDate([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double IsSubscriptionQuantityRemovable([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double IsSubscriptionQuantityExisting([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double IsSubscriptionQuantityRemoved([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityFeatures();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityNumbers();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double ReactivateSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityPrice([In] ref double dblCount);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double AddSubscriptionQuantity([In] ref double dblCount);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double DecrementSubscriptionQuantity([In] ref double dblCount);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RegisterSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In] [MarshalAs(UnmanagedType.BStr)] ref string strName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RemoveSusbscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RemoveSusbscriptionQuantities([In] System.Array strNumbers);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double CancelSubscription();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double ActivateSubscription();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double PreRegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [In] [MarshalAs(UnmanagedType.BStr)] ref string strEmail, [Out] [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RemoveLicenseFile();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double UnregisterProduct([In] [MarshalAs(UnmanagedType.BStr)] ref string strSetupUpgradeCode, [In] [MarshalAs(UnmanagedType.BStr)] ref string strHardwareID, [In] [MarshalAs(UnmanagedType.BStr)] ref string strUser, [In] [MarshalAs(UnmanagedType.BStr)] ref string strEmail);
    }
}
