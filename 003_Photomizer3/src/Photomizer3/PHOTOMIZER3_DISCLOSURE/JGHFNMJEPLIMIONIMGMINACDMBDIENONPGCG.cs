using LORRONIX.ImageProcessor2.Interop;
using Photomizer3.Resources;
namespace Photomizer3.ViewModels
{
    internal static class InterpolationCommands
    {
        public static string GetCommand(IP2ViewModel.IP2INTERPOLATIONS interpolation)
        {
            switch (interpolation)
            {
                case IP2ViewModel.IP2INTERPOLATIONS.NEAREST: return StringTable.Get(23048);
                case IP2ViewModel.IP2INTERPOLATIONS.LINEAR: return StringTable.Get(23066);
                case IP2ViewModel.IP2INTERPOLATIONS.CUBIC2P_BSPLINE: return StringTable.Get(23082);
                case IP2ViewModel.IP2INTERPOLATIONS.CUBIC2P_CATMULLROM: return StringTable.Get(23116);
                case IP2ViewModel.IP2INTERPOLATIONS.CUBIC2P_B05C03: return StringTable.Get(23156);
                case IP2ViewModel.IP2INTERPOLATIONS.LANCZOS: return StringTable.Get(23188);
                case IP2ViewModel.IP2INTERPOLATIONS.LANCZOS_SMOOTH: return StringTable.Get(23206);
                case IP2ViewModel.IP2INTERPOLATIONS.LANCZOS_ANTIALIAS: return StringTable.Get(23238);
            }
            return null;
        }
    }
}
