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
            { 262, "MaxNumberOfApplyOperations" },
            { 3566, "CurrentFileName" },
            { 3600, "IsVisible" },
            { 4540, "" },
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
            { 4966, "ErrorMessage_LoadingImageError" },
            { 5030, "ErrorMessage_ExecutingImageError" },
            { 5098, "MessageLoadFailed" },
            { 5136, "shutdown" },
            { 5156, "/s /t 0" },
            { 12528, "No internet access." },
            { 12570, "License key already used" },
            { 12622, "Server could not be contacted." },
            { 12686, "Invalid time" },
            { 12714, "Maximum number of registrations exceeded." },
            { 27096, "System.Image.HorizontalResolution" },
            { 27166, "System.Image.VerticalResolution" },
        };

        public static string DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(int id)
        {
            return Strings[id];
        }
    }
}
