/*
 * Maps each listed interpolation enum value to a command string read from the string table, with
 * one table entry per method.
 */
using LORRONIX.ImageProcessor2.Interop;
namespace Photomizer3.ViewModels
{
    internal static class InterpolationCommands
    {
        /// <summary>
        /// Each listed value returns its own entry directly with no fall-through, so two methods
        /// share a command only if their table entries are equal.
        /// </summary>
        public static string GetCommand(IP2ViewModel.IP2INTERPOLATIONS interpolation)
        {
            switch (interpolation)
            {
                case IP2ViewModel.IP2INTERPOLATIONS.NEAREST: return Photomizer3.Resources.StringTable.Get(23048);
                case IP2ViewModel.IP2INTERPOLATIONS.LINEAR: return Photomizer3.Resources.StringTable.Get(23066);
                case IP2ViewModel.IP2INTERPOLATIONS.CUBIC2P_BSPLINE: return Photomizer3.Resources.StringTable.Get(23082);
                case IP2ViewModel.IP2INTERPOLATIONS.CUBIC2P_CATMULLROM: return Photomizer3.Resources.StringTable.Get(23116);
                case IP2ViewModel.IP2INTERPOLATIONS.CUBIC2P_B05C03: return Photomizer3.Resources.StringTable.Get(23156);
                case IP2ViewModel.IP2INTERPOLATIONS.LANCZOS: return Photomizer3.Resources.StringTable.Get(23188);
                case IP2ViewModel.IP2INTERPOLATIONS.LANCZOS_SMOOTH: return Photomizer3.Resources.StringTable.Get(23206);
                case IP2ViewModel.IP2INTERPOLATIONS.LANCZOS_ANTIALIAS: return Photomizer3.Resources.StringTable.Get(23238);
            }
            // Values without a case, such as an out-of-range cast integer, yield null rather than
            // a fallback method, so callers have to handle null.
            return null;
        }
    }
}
