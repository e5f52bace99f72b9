/*
 * Wraps an out-of-process or in-process COM licensing server so managed code can call it like an
 * ordinary class. EMRegSysClass has no managed bodies: each extern member is routed by the runtime
 * to the registered COM object, and strings cross as BSTRs. Each operation appears up to three
 * times: a public virtual version plus explicit versions for IEMRegSys2 and IEMRegSys. A call
 * therefore reaches the same COM object whichever interface reference the caller holds. EMRegSys
 * pairs IEMRegSys3 with the event interface and names EMRegSysClass as its coclass, so code can
 * create the server by writing new EMRegSys().
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace DaltaTra;
/// <summary>
/// ComImport together with the Guid makes this class stand for the COM class with that CLSID.
/// Constructing it asks COM to create that object, and if the CLSID is not registered on the
/// machine the constructor throws a COMException. The resulting instance is a runtime callable
/// wrapper whose COM reference is released on finalization or through Marshal.ReleaseComObject.
/// ComSourceInterfaces takes a NUL-separated list of event interface names, and the trailing NULs
/// end that list. FCanCreate records in the type library that clients may create instances
/// directly.
/// </summary>
[ComImport]
[ClassInterface(ClassInterfaceType.None)]
[ComSourceInterfaces("EMRegSys42._IEMRegSysEvents\0\0")]
[Guid("4ADF112E-7CAE-4AF4-AFFE-D77B50F88700")]
[TypeLibType(TypeLibTypeFlags.FCanCreate)]
public class EMRegSysClass : IEMRegSys3, EMRegSys, _IEMRegSysEvents_Event, IEMRegSys2, IEMRegSys
{
	/// <summary>
	/// InternalCall on a ComImport member means the runtime forwards the call through the COM
	/// interface slot rather than to managed IL. Without PreserveSig, a failing HRESULT from the
	/// server surfaces as an exception instead of as a return value. The BStr return is converted
	/// to a managed string, and the marshaler frees the native BSTR afterwards.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetVersion();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetBuildVersion();

	/// <summary>
	/// The ref parameter carries [In], so the serial key is marshaled to the server only and
	/// changes the server makes to it are not copied back. The license text comes back only through
	/// the out parameter. The double result is whatever the server's retval holds, and its meaning
	/// is fixed by the server, not by this class.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double RegisterSerial([In][MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

	/// <summary>
	/// The state is returned as a double rather than an enum, so callers compare against values the
	/// server defines; nothing here maps it to named states.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetApplicationState();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetRemainingRuntimeDays();

	/// <summary>
	/// License dates come back as doubles, unlike the subscription dates further down, which are
	/// strings. A caller that needs a DateTime must convert the value using the encoding the server
	/// uses.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetLicenseStartDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetLicenseEndDate();

	/// <summary>
	/// The XML arrives as a plain string, and any parsing or schema checking is left to the caller.
	/// If the server returns a null BSTR, the managed result is null rather than an empty string.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetLicenseInfoXML();

	/// <summary>
	/// RemoveLicense and RemoveLicenseFile are separate entry points on the server, so calling one
	/// gives no guarantee about what the other would do.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double RemoveLicense();

	/// <summary>
	/// Both the feature name and the info type are in-only BSTRs. The caller must still pass
	/// variables, because ref requires an assignable location, even though nothing is written back.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetFeatureInfo([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strInfoType);

	/// <summary>
	/// Registration and the lookup in IsFeatureUIDRegistered take the same pair of feature name and
	/// UID. A caller checking an earlier registration should pass the identical pair, because
	/// matching is done by the server.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double RegisterFeatureUID([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double IsFeatureUIDRegistered([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);

	/// <summary>
	/// The Total and Available getters for named features are separate round trips to the server. A
	/// pair of calls can therefore see different states if another client changes the license
	/// between them.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetNamedFeaturesTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetNamedFeaturesAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	/// <summary>
	/// The value tag chooses which values come back for the named feature, and the result is a
	/// single string whose format the server decides.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetNamedFeatureValues([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strValueTag);

	/// <summary>
	/// Count totals and availability come back as doubles even though DecrementFeatureCount takes
	/// an int. A caller comparing them should not assume the double always holds a whole number
	/// without checking.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetFeatureCountTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetFeatureCountAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	/// <summary>
	/// lCounts is a 32-bit int, matching a COM long. Whether the server accepts zero or negative
	/// values is decided on the server side, because no check happens here.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double DecrementFeatureCount([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);

	/// <summary>
	/// The runs getters mirror the count getters: total, available and, in GetFeatureRunsUsed,
	/// used. Each is fetched in its own call.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetFeatureRunsTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetFeatureRunsAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetFeatureRunsUsed([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	/// <summary>
	/// lRuns is an in-only 32-bit value. The double result is the server's retval, and a failing
	/// HRESULT turns into an exception before any value is returned.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double DecrementFeatureRuns([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);

	/// <summary>
	/// The update information comes back as an XML string for the caller to parse. This class makes
	/// no network or file access of its own.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetUpdateInfoXML();

	/// <summary>
	/// The locale is passed as a string, not as a numeric LCID, and lQuantity is a 32-bit in-only
	/// value bounding how many entries the caller asks for.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetNewsXML([In][MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);

	/// <summary>
	/// ComAliasName keeps the type library's alias for the enum, so tools that read metadata see
	/// the original COM type name. The value itself crosses as the enum's underlying integer.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string RequestService([In][ComAliasName("EMRegSys42.ERequestType")] ERequestType ERequestType);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetSubscriptionData();

	/// <summary>
	/// Activity is reported as a double, not a bool. Callers must test it against the values the
	/// server returns instead of treating it as a managed Boolean.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double IsSubscriptionActive();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetSubscriptionId();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetSubscriptionCurrency();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetRemainingSubscriptionDays();

	/// <summary>
	/// Subscription start and end dates arrive as strings. Any date parsing, with its culture and
	/// format, is the caller's job.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetSubscriptionStartDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetSubscriptionEndDate();

	/// <summary>
	/// The quantity Total and Available values are independent calls. Their difference only gives a
	/// consistent count if nothing changes in between.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetSubscriptionQuantityTotal();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetSubscriptionQuantityAvailable();

	/// <summary>
	/// strName identifies the quantity entry, and it is the same key that the Removable, Existing
	/// and Removed checks below take.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetSubscriptionQuantityEndDate([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double IsSubscriptionQuantityRemovable([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double IsSubscriptionQuantityExisting([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double IsSubscriptionQuantityRemoved([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetSubscriptionQuantityFeatures();

	/// <summary>
	/// The numbers come back packed into one string. These are the identifiers that
	/// ReactivateSubscriptionQuantity, RegisterSubscriptionQuantity and the removal calls take as
	/// strNumber.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetSubscriptionQuantityNumbers();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double ReactivateSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber);

	/// <summary>
	/// dblCount is passed by reference but marked [In], so the price query cannot change the
	/// caller's count; the price itself comes back as a string.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetSubscriptionQuantityPrice([In] ref double dblCount);

	/// <summary>
	/// AddSubscriptionQuantity and DecrementSubscriptionQuantity take the same in-only double. Any
	/// rounding of a fractional count, and the handling of zero, are left to the server.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double AddSubscriptionQuantity([In] ref double dblCount);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double DecrementSubscriptionQuantity([In] ref double dblCount);

	/// <summary>
	/// A quantity is registered under both a number and a name. Later removals go by number, while
	/// the Is…/EndDate queries go by name.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double RegisterSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	/// <summary>
	/// The member name is spelled Susbscription here and in the two matching explicit declarations.
	/// Searches for the usual spelling will not find any of them.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double RemoveSusbscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber);

	/// <summary>
	/// The numbers are passed as an untyped System.Array, so the signature does not fix the element
	/// type. The caller must build the array in the form the server expects.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double RemoveSusbscriptionQuantities([In] Array strNumbers);

	/// <summary>
	/// Cancel and Activate take no arguments and act on the server's current subscription. Any
	/// order between them is enforced by the server, not by this wrapper.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double CancelSubscription();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double ActivateSubscription();

	/// <summary>
	/// Like RegisterSerial, this sends the key, and here also an email address, as in-only BSTRs
	/// and receives the license text through the out parameter.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double PreRegisterSerial([In][MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [In][MarshalAs(UnmanagedType.BStr)] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double RemoveLicenseFile();

	/// <summary>
	/// All four identifying strings are in-only. Every one must be a variable because of ref, even
	/// when the caller has nothing to send and passes an empty value.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double UnregisterProduct([In][MarshalAs(UnmanagedType.BStr)] ref string strSetupUpgradeCode, [In][MarshalAs(UnmanagedType.BStr)] ref string strHardwareID, [In][MarshalAs(UnmanagedType.BStr)] ref string strUser, [In][MarshalAs(UnmanagedType.BStr)] ref string strEmail);

	/// <summary>
	/// This member and the five after it have no explicit counterpart for IEMRegSys2 or IEMRegSys
	/// in this class. They are reached through the class itself or its public virtual surface.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double IsFeatureAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetCountOfFeatures();

	/// <summary>
	/// Named licenses have their own availability check and count, separate from the feature
	/// queries above.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double IsNamedLicenseAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strLicenseName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern double GetCountOfNamedLicenses();

	/// <summary>
	/// The license name picks one entry, and its details come back as a single string for the
	/// caller to interpret.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetNamedLicenseInfo([In][MarshalAs(UnmanagedType.BStr)] ref string strLicenseName);

	/// <summary>
	/// This returns XML, like GetLicenseInfoXML, but as a separate server call. The two results are
	/// not guaranteed to match in content or timing.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	public virtual extern string GetAvailableLicenseInfoXML();

	/// <summary>
	/// From here the members explicitly implement IEMRegSys2, so they are reachable only through an
	/// IEMRegSys2 reference. They share names and marshaling with the public versions above, and a
	/// change to one signature has to be repeated in each copy to stay matched with the type
	/// library.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetVersion();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetBuildVersion();

	/// <summary>
	/// This has the same in-only key and out license marshaling as the public RegisterSerial, but
	/// through the IEMRegSys2 interface slot.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.RegisterSerial([In][MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetApplicationState();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetRemainingRuntimeDays();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetLicenseStartDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetLicenseEndDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetLicenseInfoXML();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.RemoveLicense();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetFeatureInfo([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strInfoType);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.RegisterFeatureUID([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.IsFeatureUIDRegistered([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetNamedFeaturesTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetNamedFeaturesAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetNamedFeatureValues([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strValueTag);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetFeatureCountTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetFeatureCountAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.DecrementFeatureCount([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetFeatureRunsTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetFeatureRunsAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetFeatureRunsUsed([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.DecrementFeatureRuns([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetUpdateInfoXML();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetNewsXML([In][MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);

	/// <summary>
	/// Here too the enum keeps its ComAliasName, so this explicit version carries the same type
	/// library alias as the public one.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.RequestService([In][ComAliasName("EMRegSys42.ERequestType")] ERequestType ERequestType);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetSubscriptionData();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.IsSubscriptionActive();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetSubscriptionId();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetSubscriptionCurrency();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetRemainingSubscriptionDays();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetSubscriptionStartDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetSubscriptionEndDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetSubscriptionQuantityTotal();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.GetSubscriptionQuantityAvailable();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetSubscriptionQuantityEndDate([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.IsSubscriptionQuantityRemovable([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.IsSubscriptionQuantityExisting([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.IsSubscriptionQuantityRemoved([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetSubscriptionQuantityFeatures();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetSubscriptionQuantityNumbers();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.ReactivateSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys2.GetSubscriptionQuantityPrice([In] ref double dblCount);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.AddSubscriptionQuantity([In] ref double dblCount);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.DecrementSubscriptionQuantity([In] ref double dblCount);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.RegisterSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.RemoveSusbscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber);

	/// <summary>
	/// As in the public version, the untyped Array leaves the element layout to the caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.RemoveSusbscriptionQuantities([In] Array strNumbers);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.CancelSubscription();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.ActivateSubscription();

	/// <summary>
	/// The IEMRegSys2 block includes PreRegisterSerial, RemoveLicenseFile and UnregisterProduct,
	/// which the IEMRegSys block below does not contain.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.PreRegisterSerial([In][MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [In][MarshalAs(UnmanagedType.BStr)] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.RemoveLicenseFile();

	/// <summary>
	/// This is the last IEMRegSys2 member. It passes the same four in-only strings as the public
	/// UnregisterProduct.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys2.UnregisterProduct([In][MarshalAs(UnmanagedType.BStr)] ref string strSetupUpgradeCode, [In][MarshalAs(UnmanagedType.BStr)] ref string strHardwareID, [In][MarshalAs(UnmanagedType.BStr)] ref string strUser, [In][MarshalAs(UnmanagedType.BStr)] ref string strEmail);

	/// <summary>
	/// From here the members explicitly implement IEMRegSys. This block stops at
	/// ActivateSubscription, so code holding only an IEMRegSys reference cannot reach the later
	/// calls through it.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetVersion();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetBuildVersion();

	/// <summary>
	/// This explicit version for IEMRegSys uses the same BSTR marshaling as the other two
	/// RegisterSerial declarations, with the key in-only and the license out.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.RegisterSerial([In][MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetApplicationState();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetRemainingRuntimeDays();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetLicenseStartDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetLicenseEndDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetLicenseInfoXML();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.RemoveLicense();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetFeatureInfo([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strInfoType);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.RegisterFeatureUID([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.IsFeatureUIDRegistered([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetNamedFeaturesTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetNamedFeaturesAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetNamedFeatureValues([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strValueTag);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetFeatureCountTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetFeatureCountAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.DecrementFeatureCount([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetFeatureRunsTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetFeatureRunsAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetFeatureRunsUsed([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.DecrementFeatureRuns([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetUpdateInfoXML();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetNewsXML([In][MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);

	/// <summary>
	/// This is the IEMRegSys version of RequestService, with the same aliased enum parameter.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.RequestService([In][ComAliasName("EMRegSys42.ERequestType")] ERequestType ERequestType);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetSubscriptionData();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.IsSubscriptionActive();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetSubscriptionId();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetSubscriptionCurrency();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetRemainingSubscriptionDays();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetSubscriptionStartDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetSubscriptionEndDate();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetSubscriptionQuantityTotal();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.GetSubscriptionQuantityAvailable();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetSubscriptionQuantityEndDate([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.IsSubscriptionQuantityRemovable([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.IsSubscriptionQuantityExisting([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.IsSubscriptionQuantityRemoved([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetSubscriptionQuantityFeatures();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetSubscriptionQuantityNumbers();

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.ReactivateSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[return: MarshalAs(UnmanagedType.BStr)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern string IEMRegSys.GetSubscriptionQuantityPrice([In] ref double dblCount);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.AddSubscriptionQuantity([In] ref double dblCount);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.DecrementSubscriptionQuantity([In] ref double dblCount);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.RegisterSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In][MarshalAs(UnmanagedType.BStr)] ref string strName);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.RemoveSusbscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber);

	/// <summary>
	/// This is the IEMRegSys version of the batch removal; the untyped Array is passed as in the
	/// other two copies.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.RemoveSusbscriptionQuantities([In] Array strNumbers);

	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.CancelSubscription();

	/// <summary>
	/// This is the final IEMRegSys member. Like every extern here, a failing HRESULT arrives as an
	/// exception rather than through the double.
	/// </summary>
	[MethodImpl(MethodImplOptions.InternalCall)]
	[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
	extern double IEMRegSys.ActivateSubscription();
}

/// <summary>
/// The CoClass attribute lets C# code write new EMRegSys(), which creates an EMRegSysClass and
/// hands back this interface. Its Guid differs from the class's CLSID because it identifies the
/// interface, not the creatable class.
/// </summary>
[ComImport]
[Guid("4ADF112E-7CAE-4AF4-AFFE-D77B50F88703")]
[CoClass(typeof(EMRegSysClass))]
public interface EMRegSys : IEMRegSys3, _IEMRegSysEvents_Event
{
}

/// <summary>
/// ComVisible(false) keeps this managed event interface out of anything exported to COM, and
/// FHidden hides it from type library browsers. It declares no members, so it exposes no events for
/// callers to subscribe to.
/// </summary>
[ComVisible(false)]
[TypeLibType(TypeLibTypeFlags.FHidden)]
public interface _IEMRegSysEvents_Event
{
}
