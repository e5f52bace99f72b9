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
            { 1350, "https://HDX4_VIDEOSITES_HOST/hdx4/VideoSites.txt" },
            { 1450, "VideoSitesV1" },
            { 1478, "HDX4.VideoSites1, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0000000000000000" },
            { 1648, "HDX4VideoSites.dll" },
            { 1688, "Ralbevel.HDX4.VideoSites3.PortalParserLibs, Version=3.0.0.0, Culture=neutral, PublicKeyToken=0000000000000000" },
            { 1910, "HDX4VideoSites3.dll" },
            { 1952, "VideoSitesV3" },
            { 1980, "0.0.0.0" },
            { 1998, ";" },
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
            { 10880, "Notifier not shown" },
            { 10920, "NotifierService" },
            { 11018, "[?&]id=([^&]+)" },
            { 11050, "Messages" },
            { 11070, "Ignored" },
            { 11088, "Empty page: {0}" },
            { 11122, "Notifier: WebMessageWindow" },
            { 11178, @"<!--[\s\S]*?-->" },
            { 11212, @"(?is)<title[^>]*>(?<title>[^<]*?)\s*</title>" },
            { 11304, "title" },
            { 11318, @"<body.*?bgcolor=""(?<bgcolor>[^""]*)""" },
            { 11392, "bgcolor" },
            { 11410, @"<meta\s+name=""(?<id>[^""]*)"" content=""(?<content>[^""]*)""[^>]*>" },
            { 11536, "Meta" },
            { 11548, "id" },
            { 11556, ", value: " },
            { 11578, "content" },
            { 11596, "Width" },
            { 11610, "MinWidth" },
            { 11630, "MaxWidth" },
            { 11650, "Height" },
            { 11666, "MinHeight" },
            { 11688, "MaxHeight" },
            { 11710, "WindowStyle" },
            { 11736, "ResizeMode" },
            { 11760, "ShowInTaskbar" },
            { 11790, "DontShowAgain" },
            { 11820, "CloseButton" },
            { 11846, "WindowStartupLocation" },
            { 11892, "Left" },
            { 11904, "Top" },
            { 11914, "WindowState" },
            { 11940, "BackgroundColor" },
            { 11974, "#close" },
            { 11990, "#dontshowagain" },
            { 12022, "Message has no close button and no close link: not shown." },
            { 12140, "#" },
            { 12146, "Error downloading {0}: {1}" },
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
