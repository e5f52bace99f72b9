namespace StartupStubs
{
    using System;
    using System.Runtime.CompilerServices;

    internal class StartupStub
    {
        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartupStub()
        {
            Type.GetTypeFromHandle(typeof(StartupStub).TypeHandle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static StartupStub()
        {
        }
    }
}
