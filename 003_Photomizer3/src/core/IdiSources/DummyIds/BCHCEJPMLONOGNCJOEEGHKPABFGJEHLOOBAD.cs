namespace MetadataTokens
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal class TokenResolver
    {
        internal static ModuleHandle currentModule;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            return currentModule.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle ResolveFieldHandle(int token)
        {
            return currentModule.GetRuntimeFieldHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TokenResolver()
        {
            Type.GetTypeFromHandle(typeof(TokenResolver).TypeHandle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TokenResolver()
        {
            object[] modules = (object[])GetModules(TypeFromHandle(typeof(TokenResolver).TypeHandle).Assembly);
            currentModule = GetModuleHandle(modules[0]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type TypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModules(object assembly)
        {
            return ((Assembly)assembly).GetModules();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ModuleHandle GetModuleHandle(object module)
        {
            return ((Module)module).ModuleHandle;
        }
    }
}
