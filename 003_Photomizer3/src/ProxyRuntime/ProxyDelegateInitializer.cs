/*
 * Fills public static delegate fields at run time from metadata tokens resolved in one module. The
 * static constructor runs Initialize, then caches the manifest module of the assembly reached
 * through ResolveTypeHandle, which InitializeProxies needs. InitializeProxies maps each public
 * field of a type to a method token and stores a delegate bound to that method. The one-line
 * wrappers take object arguments and cast them back before each reflection call.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ProxyRuntime
{
    internal partial class ProxyDelegateInitializer
    {
        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ProxyDelegateInitializer()
        {
            ProxyDelegateInitializer.Initialize();
            ProxyDelegateInitializer.ManifestModule = ProxyDelegateInitializer.GetManifestModule(
                ProxyDelegateInitializer.GetTypeFromHandle(ProxyDelegateInitializer.ResolveTypeHandle(33554754)).Assembly);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeProxies(int typemdt)
        {
            // 0x02000000 is the TypeDef table tag, so typemdt is a row number; the resolved type
            // is both the field holder and the delegate type, so it must be a delegate type.
            Type type = ProxyDelegateInitializer.ResolveType(ProxyDelegateInitializer.ManifestModule, 33554432 + typemdt);
            // SetValue below gets a null target, so each public field must be static or it throws.
            FieldInfo[] fields = type.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo fieldInfo = fields[i];
                // Adding 0x06000000 to a field token such as 0x04000005 gives 0x0A000005, a
                // MemberRef token for the same row, resolved as a method; the cast fails if it
                // resolves to a constructor.
                MethodInfo methodInfo = (MethodInfo)ProxyDelegateInitializer.ResolveMethod(ProxyDelegateInitializer.ManifestModule, ProxyDelegateInitializer.GetMetadataToken(fieldInfo) + 100663296);
                // Without a target, CreateDelegate needs a static method matching the delegate's
                // signature, otherwise it throws.
                ProxyDelegateInitializer.SetFieldValue(fieldInfo, null, (MulticastDelegate)ProxyDelegateInitializer.CreateDelegate(type, methodInfo));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type ResolveType(object e, int i)
        {
            return ((Module)e).ResolveType(i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMetadataToken(object e)
        {
            return ((MemberInfo)e).MetadataToken;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveMethod(object e, int i)
        {
            return ((Module)e).ResolveMethod(i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDelegate(Type e, object i)
        {
            return Delegate.CreateDelegate(e, (MethodInfo)i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFieldValue(object e, object i, object o)
        {
            ((FieldInfo)e).SetValue(i, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            return CFJHKEAEFBAMNECACBCDONAKCBAEICAFJPEJ.BCHCEJPMLONOGNCJOEEGHKPABFGJEHLOOBAD.JIAAKOEAFPFANBAELOABLBPBKHCPGEPBCLEC(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle e)
        {
            return Type.GetTypeFromHandle(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetManifestModule(object e)
        {
            return ((Assembly)e).ManifestModule;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProxyDelegateInitializer()
            : base()
        {
            // Each instance construction repeats Initialize, on top of the single call from the
            // static constructor.
            ProxyDelegateInitializer.Initialize();
        }


        internal delegate void ObjectCallback(object o);

        // Fields
        internal static object ManifestModule;
    }
}
