namespace GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO
{
    using System;
    using System.Runtime.CompilerServices;

    internal partial class DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA
    {
        private static bool initialized;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA()
        {
            Type.GetTypeFromHandle(typeof(DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA).TypeHandle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA()
        {
        }
    }
}
