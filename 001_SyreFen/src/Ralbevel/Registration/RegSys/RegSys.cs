/*
 * Wraps a COM registration library behind one shared instance that reports licensing state,
 * demo-day counts, update and news data, and registers serial numbers. The instance is built on
 * first use of Instance, which reads demo-day limits and a product key from the entry assembly's
 * attributes. Most properties call the COM object on every read and pass the product key field by
 * reference. State and registration results come back as doubles whose digits are checked against
 * today's day, month and year before a state or key type is read from them. A mismatch yields the
 * most restrictive result.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Data;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Ralbevel.ApplicationUtils;
using Ralbevel.ClassFactory2;
using EMRegSysLib;

namespace Ralbevel.Registration.RegSys
{
	public sealed partial class RegSys : ComObject, IDisposable
	{
		/// <summary>
		/// Reading this runs SingletonHolder's static constructor on first access, so the instance
		/// and the COM object it creates exist from then on for the process. Each read returns the
		/// same object.
		/// </summary>
		public static RegSys Instance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (RegSys)RegSys.SingletonHolder.Singleton;
			}
		}

		/// <summary>
		/// A negative day count means the value is taken from the entry assembly's attribute, and a
		/// non-negative count overrides the attribute. If the attribute is missing, the negative
		/// value is kept as is. The product key comes from the assembly description, or is empty
		/// when there is none.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private RegSys(int freeDemoDays, int registeredDemoDays)
		{
			object entryAssembly = RegSys.GetEntryAssembly();
			object attribute = RegSys.GetCustomAttribute(entryAssembly, typeof(AssemblyEMRegSysFreeDemoDays));
			this.maxFreeDemoDays = (freeDemoDays < 0 && attribute != null) ? RegSys.GetFreeDemoDays(attribute) : freeDemoDays;
			attribute = RegSys.GetCustomAttribute(entryAssembly, typeof(AssemblyEMRegSysRegisteredDemoDays));
			this.maxRegisteredDemoDays = (registeredDemoDays < 0 && attribute != null) ? RegSys.GetRegisteredDemoDays(attribute) : registeredDemoDays;
			attribute = RegSys.GetCustomAttribute(entryAssembly, typeof(AssemblyDescriptionAttribute));
			this.productKey = (attribute != null) ? (string)RegSys.GetDescription(attribute) : string.Empty;
			this.emregSys = new EMRegSys();
		}

		/// <summary>
		/// Only suppresses finalization; the COM object held in emregSys is left as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Asks the COM object for an encoded double, checks it against today's date, and maps one
		/// digit to a state. The result is also stored in regState, which IsLocked reads.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private RegSys.RegStates getProductState()
		{
			DateTime now = DateTime.Now;
			// Preset so that every early return below reports the expired free demo.
			this.regState = RegSys.RegStates.FREEDEMO_EXPIRED;
			double productState = this.emregSys.GetProductStateEx(ref this.productKey, this.maxFreeDemoDays, this.maxRegisteredDemoDays);
			// The integer part's last two digits must equal today's day. The thousands-and-up
			// digits modulo 100 must equal the month, and four fractional digits less 456 must
			// equal the year. Any mismatch leaves the preset state.
			if ((int)productState % 100 != now.Day)
			{
				return this.regState;
			}
			if ((int)(productState / 1000.0) % 100 != now.Month)
			{
				return this.regState;
			}
			if ((int)(productState % 1.0 * 10000.0) % 10000 - 456 != now.Year)
			{
				return this.regState;
			}
			// The hundreds digit selects the state: 4 or more is registered, 3 registered demo, 2
			// registered demo expired and 1 free demo. A 0 gives expired free demo when either
			// demo limit is positive, otherwise unregistered. For 12345.0, 12345/100 is 123.45,
			// truncated to 123, and 123 % 10 is 3.
			int num = (int)(productState / 100.0) % 10;
			if (num >= 4)
			{
				this.regState = RegSys.RegStates.REGISTERED;
			}
			else if (num == 3)
			{
				this.regState = RegSys.RegStates.REGISTEREDDEMO;
			}
			else if (num == 2)
			{
				this.regState = RegSys.RegStates.REGISTEREDDEMO_EXPIRED;
			}
			else if (num == 1)
			{
				this.regState = RegSys.RegStates.FREEDEMO;
			}
			else if (this.maxFreeDemoDays > 0 || this.maxRegisteredDemoDays > 0)
			{
				this.regState = RegSys.RegStates.FREEDEMO_EXPIRED;
			}
			else
			{
				this.regState = RegSys.RegStates.UNREGISTERED;
			}
			return this.regState;
		}

		/// <summary>
		/// Reads RegState first, which queries the COM object and refreshes regState. Returns -1
		/// unless the product is registered.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getRemainingUpdateDays()
		{
			DateTime now = DateTime.Now;
			if (this.RegState != RegSys.RegStates.REGISTERED)
			{
				return -1;
			}
			double productState = this.emregSys.GetRemainingUpdateDays(ref this.productKey);
			// The part above the thousands must equal month times day, and the lower three digits
			// are then the day count. With month times day of 60, 60123.0 gives 123.
			if ((int)(productState / 1000.0) == now.Month * now.Day)
			{
				return (int)(productState % 1000.0);
			}
			// A match one above month times day adds 1000 to the lower three digits, so 61123.0
			// gives 1123 in the same example. If neither matches, the result is 0.
			if ((int)(productState / 1000.0) == now.Month * now.Day + 1)
			{
				return (int)(productState % 1000.0) + 1000;
			}
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getMaxDemoDays()
		{
			return this.emregSys.GetMaxDemoDays(ref this.productKey, this.maxFreeDemoDays);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int getProductRemainingDays()
		{
			return this.emregSys.GetProductRemainigDemoDays(ref this.productKey, this.maxFreeDemoDays, this.maxRegisteredDemoDays);
		}

		/// <summary>
		/// Classifies a serial by passing it to the COM library and decoding the returned double
		/// the same way getProductState does. A null serial throws on the length check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RegSys.KeyType registerSerial(string sSerial)
		{
			// Any serial that is not exactly 34 characters is rejected without calling the COM
			// library.
			if (sSerial.Length != 34)
			{
				return RegSys.KeyType.INVALID;
			}
			double pRegRet = this.emregSys.RegisterProduct(ref sSerial, ref this.productKey);
			// An exact match with this fixed value is reported as offline before the date checks
			// run, so it is never treated as invalid.
			if (pRegRet == 45657.798365)
			{
				return RegSys.KeyType.UNKOWN_BECAUSE_OFFLINE;
			}
			DateTime now = DateTime.Now;
			if ((int)pRegRet % 100 != now.Day)
			{
				return RegSys.KeyType.INVALID;
			}
			if ((int)(pRegRet / 1000.0) % 100 != now.Month)
			{
				return RegSys.KeyType.INVALID;
			}
			if ((int)(pRegRet % 1.0 * 10000.0) % 10000 - 456 != now.Year)
			{
				return RegSys.KeyType.INVALID;
			}
			// Only the hundreds digits 5, 7, 3 and 1 map to a key type. Any other digit, like a
			// failed date check, yields INVALID.
			int keyDigit = (int)(pRegRet / 100.0) % 10;
			if (keyDigit == 5)
			{
				return RegSys.KeyType.FULLKEY;
			}
			if (keyDigit == 7)
			{
				return RegSys.KeyType.PLUGINKEY;
			}
			if (keyDigit == 3)
			{
				return RegSys.KeyType.ALREADYDEMO;
			}
			if (keyDigit == 1)
			{
				return RegSys.KeyType.DEMOKEY;
			}
			return RegSys.KeyType.INVALID;
		}

		/// <summary>
		/// On any exception from the COM call, traces the message and falls back to a string from
		/// the string table.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string requestUpdateURL()
		{
			string result;
			try
			{
				result = this.emregSys.GetUpdateURL(ref this.productKey);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				return RegSys.GetString(13894);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string requestService(RegSys.NotifierType inType)
		{
			return this.emregSys.RequestService(ref this.productKey, (ERequestType)inType);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double getFeatureFlags()
		{
			return this.emregSys.GetFeatureFlags(ref this.productKey);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetUpdateInfoXML()
		{
			return this.requestUpdateInfoXML();
		}

		/// <summary>
		/// Queries update information with two empty strings passed by reference; the product key
		/// field is not used here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string requestUpdateInfoXML()
		{
			string result;
			try
			{
				string strInfo = string.Empty;
				string empty = string.Empty;
				result = this.emregSys.GetUpdateInfoXML(ref strInfo, ref empty);
			}
			catch (Exception ex)
			{
				// Shows a message box with the thread id and exception text, which blocks the
				// calling thread until it is dismissed. It then returns a table string formatted
				// with the current time instead of the XML.
				MessageBox.Show(string.Concat(Thread.CurrentThread.ManagedThreadId, RegSys.GetString(13902), ex.ToString()));
				return string.Format(RegSys.GetString(13484), string.Format(RegSys.GetString(13616), DateTime.Now));
			}
			return result;
		}

		/// <summary>
		/// Returns an empty UpdateInfo when the XPath finds no element. Returns null when parsing
		/// or anything else throws, including when requestUpdateInfoXML's fallback string is not
		/// valid XML. Each absent child element becomes an empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private UpdateInfo requestUpdateInfo()
		{
			UpdateInfo updateInfo;
			try
			{
				XElement xElement = XElement.Parse(this.requestUpdateInfoXML()).XPathSelectElement(RegSys.GetString(890));
				if (xElement == null)
				{
					updateInfo = new UpdateInfo();
				}
				else
				{
					string version = (xElement.Element(RegSys.GetString(914)) != null) ? xElement.Element(RegSys.GetString(914)).Value : "";
					updateInfo = new UpdateInfo(version, (xElement.Element(RegSys.GetString(932)) != null) ? xElement.Element(RegSys.GetString(932)).Value : "", (xElement.Element(RegSys.GetString(942)) != null) ? xElement.Element(RegSys.GetString(942)).Value : "", (xElement.Element(RegSys.GetString(970)) != null) ? xElement.Element(RegSys.GetString(970)).Value : "");
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
				return null;
			}
			return updateInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetNewsXML()
		{
			return this.requestNewsXML();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string requestNewsXML()
		{
			// The UI culture's LCID is sent as a decimal string, so the news request follows the
			// thread's UI language.
			string cLCID = Thread.CurrentThread.CurrentUICulture.LCID.ToString();
			string result;
			try
			{
				result = this.emregSys.GetNewsXML(ref this.productKey, ref cLCID, 3);
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Concat(Thread.CurrentThread.ManagedThreadId, RegSys.GetString(13902), ex.ToString()));
				return string.Format(RegSys.GetString(13484), string.Format(RegSys.GetString(13616), DateTime.Now));
			}
			return result;
		}

		/// <summary>
		/// Builds a fresh view from a new COM request on every read. No exceptions are caught here:
		/// invalid XML throws from Parse, and when the XPath finds nothing, channel is null and the
		/// Elements call throws.
		/// </summary>
		public ICollectionView News
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				XElement channel = XElement.Parse(this.requestNewsXML()).XPathSelectElement(RegSys.GetString(5986));
				return CollectionViewSource.GetDefaultView(channel.Elements(RegSys.GetString(13854)));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuppressFinalize(object obj)
		{
			GC.SuppressFinalize(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ParseElement(object text)
		{
			return XElement.Parse((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetString(int id)
		{
			return (string)Photomizer3.Resources.StringTable.Get(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SelectElement(object node, object xpath)
		{
			return ((XNode)node).XPathSelectElement((string)xpath);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToXName(object name)
		{
			return (XName)((string)name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDefaultView(object source)
		{
			return CollectionViewSource.GetDefaultView(source);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEntryAssembly()
		{
			return Assembly.GetEntryAssembly();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return CFJHKEAEFBAMNECACBCDONAKCBAEICAFJPEJ.BCHCEJPMLONOGNCJOEEGHKPABFGJEHLOOBAD.JIAAKOEAFPFANBAELOABLBPBKHCPGEPBCLEC(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCustomAttribute(object assembly, Type type)
		{
			return Attribute.GetCustomAttribute((Assembly)assembly, type);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetFreeDemoDays(object attribute)
		{
			return ((AssemblyEMRegSysFreeDemoDays)attribute).EMRegSysFreeDemoDays;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetRegisteredDemoDays(object attribute)
		{
			return ((AssemblyEMRegSysRegisteredDemoDays)attribute).EMRegSysRegisteredDemoDays;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetDescription(object attribute)
		{
			return ((AssemblyDescriptionAttribute)attribute).Description;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetTracer(object appHelper)
		{
			return ((AppHelper)appHelper).Tracer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetExceptionMessage(object exception)
		{
			return ((Exception)exception).Message;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void TraceEvent(object traceSource, TraceEventType eventType, int id, object message)
		{
			((TraceSource)traceSource).TraceEvent(eventType, id, (string)message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetLength(object text)
		{
			return ((string)text).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Substring(object text, int startIndex, int length)
		{
			return ((string)text).Substring(startIndex, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concat(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void WriteTrace(object message)
		{
			Trace.WriteLine((string)message);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DateTime GetNow()
		{
			return DateTime.Now;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentThread()
		{
			return Thread.CurrentThread;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetManagedThreadId(object thread)
		{
			return ((Thread)thread).ManagedThreadId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concat(object first, object second, object third)
		{
			return string.Concat(first, second, third);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static DialogResult ShowMessage(object text)
		{
			return MessageBox.Show((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Format(object format, object arg)
		{
			return string.Format((string)format, arg);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetElement(object container, object name)
		{
			return ((XContainer)container).Element((XName)name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetValue(object element)
		{
			return ((XElement)element).Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentUICulture(object thread)
		{
			return ((Thread)thread).CurrentUICulture;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetLcid(object culture)
		{
			return ((CultureInfo)culture).LCID;
		}

		/// <summary>
		/// Each read makes a COM call and updates regState as a side effect.
		/// </summary>
		public RegSys.RegStates RegState
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.getProductState();
			}
		}

		/// <summary>
		/// Casts by numeric value, so each RegStates value maps to the ApplicationState member with
		/// the same number.
		/// </summary>
		public ApplicationState ApplicationState
		{
			get
			{
				return (ApplicationState)this.RegState;
			}
		}

		public int RemainingUpdateDays
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.getRemainingUpdateDays();
			}
		}

		public int MaxFreeDemoDays
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.maxFreeDemoDays;
			}
		}

		public int MaxRegisteredDemoDays
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.maxRegisteredDemoDays;
			}
		}

		/// <summary>
		/// Passes only the free demo limit to the library, while RemainingDemoDays passes both
		/// limits.
		/// </summary>
		public int OverallDemoDays
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.getMaxDemoDays();
			}
		}

		public int RemainingDemoDays
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.getProductRemainingDays();
			}
		}

		public string UpdateUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestUpdateURL();
			}
		}

		public UpdateInfo GetUpdateInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestUpdateInfo();
			}
		}

		/// <summary>
		/// The three notifier properties differ only in the NotifierType passed. It is cast to the
		/// library's request type by number, so the enum order must match that type.
		/// </summary>
		public string ServiceNotifierUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestService(RegSys.NotifierType.SERVICE);
			}
		}

		public string UpgradeNotifierUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestService(RegSys.NotifierType.UPGRADE);
			}
		}

		public string PluginNotifierUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestService(RegSys.NotifierType.PLUGIN);
			}
		}

		public double FeatureFlags
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.getFeatureFlags();
			}
		}

		/// <summary>
		/// Reads regState as left by the last getProductState call and makes no COM call, so read
		/// RegState first for a current answer. Only registered, free demo and registered demo
		/// count as unlocked.
		/// </summary>
		public bool IsLocked
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (this.regState == RegSys.RegStates.REGISTERED)
				{
					return false;
				}
				if (this.regState == RegSys.RegStates.FREEDEMO)
				{
					return false;
				}
				if (this.regState == RegSys.RegStates.REGISTEREDDEMO)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Created once in the constructor and shared by every call; all licensing data comes
		/// through it.
		/// </summary>
		private IEMRegSys7 emregSys;

		private RegSys.RegStates regState;

		/// <summary>
		/// Passed by reference to the library calls, so it holds whatever value the last call left
		/// in it.
		/// </summary>
		private string productKey;

		private int maxFreeDemoDays;

		private int maxRegisteredDemoDays;

		private class SingletonHolder
		{
			internal static readonly object Singleton;

			[MethodImpl(MethodImplOptions.NoInlining)]
			static SingletonHolder()
			{
				// Runs before the instance is built. Passing -1 for both limits makes the
				// constructor read them from assembly attributes.
				RegSys.InitializeRuntime();
				RegSys.SingletonHolder.Singleton = new RegSys(-1, -1);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public SingletonHolder()
			{
				RegSys.InitializeRuntime();
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// registerSerial can return any of these members. DEMOKEY is 0, so a default KeyType reads
		/// as a demo key.
		/// </summary>
		public enum KeyType
		{
			DEMOKEY,
			FULLKEY,
			INVALID,
			ALREADYDEMO,
			PLUGINKEY,
			UNKOWN_BECAUSE_OFFLINE
		}

		public enum NotifierType
		{
			SERVICE,
			UPGRADE,
			PLUGIN
		}

		public enum RegStates
		{
			REGISTERED,
			REGISTEREDDEMO,
			FREEDEMO,
			FREEDEMO_EXPIRED,
			REGISTEREDDEMO_EXPIRED,
			UNREGISTERED,
			PART,
			PRESS,
			/// <summary>
			/// FULL is an alias of REGISTERED with value 0. PART and PRESS are never produced by
			/// getProductState.
			/// </summary>
			FULL = REGISTERED
		}
	}
}
