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
            { 27096, "System.Image.HorizontalResolution" },
            { 27166, "System.Image.VerticalResolution" },
        };

        public static string DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(int id)
        {
            return Strings[id];
        }
    }
}
