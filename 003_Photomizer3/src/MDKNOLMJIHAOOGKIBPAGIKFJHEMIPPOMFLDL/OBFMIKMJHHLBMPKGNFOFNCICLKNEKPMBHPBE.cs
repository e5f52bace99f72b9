using System.Collections.Generic;

namespace MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL
{
    /// <summary>
    /// The program's string table: each id is the byte offset of its string, so the next id is id + 2 * length + 4.
    /// </summary>
    public static class OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE
    {
        private static readonly Dictionary<int, string> Strings = new Dictionary<int, string>
        {
            { 3566, "CurrentFileName" },
            { 3600, "IsVisible" },
            { 4608, "ShutdownAfterConvert" },
            { 4652, "ImageViewModels" },
            { 4686, "Count" },
            { 4700, "Current" },
            { 4718, "CurrentFile" },
            { 4744, "Progress" },
            { 4764, "Output" },
            { 4780, "Path" },
            { 4792, "ProgressMin" },
            { 4818, "ProgressMax" },
            { 4844, "TotalProgress" },
            { 4874, "TotalMin" },
            { 4894, "TotalMax" },
        };

        public static string DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(int id)
        {
            return Strings[id];
        }
    }
}
