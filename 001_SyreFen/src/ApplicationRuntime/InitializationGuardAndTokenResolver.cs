/*
 * Resolves metadata tokens to runtime type and field handles against a module handle that the
 * static constructor captures from the assembly's first module. The other helpers wrap reflection
 * calls and constant booleans in separate methods. Every method is marked NoInlining, so each call
 * stays a distinct call site rather than being folded into its caller. InitializationGuard's
 * Initialize and static constructor do nothing.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace ApplicationRuntime
{
	internal partial class InitializationGuard
	{
		private static bool initialized;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InitializationGuard()
		{
			AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static InitializationGuard()
		{
		}
	}
}
namespace ApplicationMetadata
{
	internal partial class MetadataTokenResolver
	{
		internal static ModuleHandle moduleHandle;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			// A token that does not name a type in the captured module makes this call throw.
			return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle ResolveFieldHandle(int token)
		{
			return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataTokenResolver()
		{
			AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static MetadataTokenResolver()
		{
			// The static constructor runs before any static member is used, so moduleHandle is set
			// before either resolve method reads it.
			Module module = typeof(MetadataTokenResolver).Assembly.GetModules()[0];
			MetadataTokenResolver.moduleHandle = module.ModuleHandle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReturnTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool ReturnFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetModules(object assembly)
		{
			// Returns a Module[] typed as object, so callers must cast it back.
			return ((Assembly)assembly).GetModules();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ModuleHandle GetModuleHandle(object module)
		{
			return ((Module)module).ModuleHandle;
		}
	}
}
