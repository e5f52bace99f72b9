using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN
{
	internal partial class LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF
	{
		/// <summary>
		/// Typed as object and cast to Module at each use. It stays null until the static
		/// constructor finishes, so resolving before then throws NullReferenceException.
		/// </summary>
		internal static object ManifestModule;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeDelegateFields(int typemdt)
		{
			// typemdt is an offset, not a full token. For example, typemdt = 5 resolves token
			// 33554437.
			Type type2 = PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.ResolveType(PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.ManifestModule, 33554432 + typemdt);
			// GetFields() returns public fields only. SetFieldValue passes a null target, so every
			// such field must be static or SetValue throws.
			FieldInfo[] fields = type2.GetFields();
			foreach (FieldInfo fieldInfo in fields)
			{
				// Each field is paired with a method purely by token arithmetic (field token +
				// 100663296). Adding, removing or reordering fields or methods shifts the tokens
				// and breaks the pairing.
				MethodInfo methodInfo = (MethodInfo)PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.ResolveMethod(PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.ManifestModule, PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.GetMetadataToken(fieldInfo) + 100663296);
				// The resolved method's signature must match type2, or CreateDelegate throws
				// ArgumentException.
				PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.SetFieldValue(fieldInfo, null, PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.CreateDelegate(type2, methodInfo));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF()
		{
			PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.EnsureInitialized();
			// Must run after EnsureInitialized and before any ResolveType or ResolveMethod call,
			// since those cast ManifestModule.
			PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.ManifestModule = PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.GetManifestModule(PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.GetTypeFromHandle(PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.ResolveTypeHandle(33554736)).Assembly);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF()
		{
			PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.EnsureInitialized();
			PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.LMLPOMJDDCKIJELHNEHNGCFMMLHINKNFGPHF.bkp(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type ResolveType(object module, int token)
		{
			return ((Module)module).ResolveType(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetMetadataToken(object member)
		{
			return ((MemberInfo)member).MetadataToken;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ResolveMethod(object module, int token)
		{
			return ((Module)module).ResolveMethod(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateDelegate(Type delegateType, object method)
		{
			return Delegate.CreateDelegate(delegateType, (MethodInfo)method);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFieldValue(object field, object target, object value)
		{
			((FieldInfo)field).SetValue(target, value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void EnsureInitialized()
		{
			PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.ACPPCMENJGPGCDHJKLNHLBELJIOBPHFGJPHM.ACOEDEPHFDOLCKBOMDBFLJMOHMAOLMDCGIFD.MALDLELHJGPMIOGLICPDPIHLEKJDFFFJBBOC();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return PIMBCJLMCMHCKLNDKIILNDBAKAJKOMNDNGAN.BEHOEJGNJEIPBFKHEDMNIHKDDPHIOLELFPKP.DDPPADBHFBEMGDBMAODIKMAOHBJBCKGODDCG.DOACNEOKBGNNPGLDCCNEPNJFJEEDJDKEOFAF(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetManifestModule(object assembly)
		{
			return ((Assembly)assembly).ManifestModule;
		}

		internal delegate void ProxyDelegate(object o);
	}
}
