namespace CFJHKEAEFBAMNECACBCDONAKCBAEICAFJPEJ
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    internal partial class BCHCEJPMLONOGNCJOEEGHKPABFGJEHLOOBAD
    {
        internal static ModuleHandle currentModule;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle JIAAKOEAFPFANBAELOABLBPBKHCPGEPBCLEC(int token)
        {
            return currentModule.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle ResolveFieldHandle(int token)
        {
            return currentModule.GetRuntimeFieldHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BCHCEJPMLONOGNCJOEEGHKPABFGJEHLOOBAD()
        {
            Type.GetTypeFromHandle(typeof(BCHCEJPMLONOGNCJOEEGHKPABFGJEHLOOBAD).TypeHandle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static BCHCEJPMLONOGNCJOEEGHKPABFGJEHLOOBAD()
        {
            object[] modules = (object[])GetModules(TypeFromHandle(typeof(BCHCEJPMLONOGNCJOEEGHKPABFGJEHLOOBAD).TypeHandle).Assembly);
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
