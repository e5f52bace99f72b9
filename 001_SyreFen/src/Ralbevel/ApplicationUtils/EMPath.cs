/*
 * Returns the path unchanged if no file exists there, else the first free name made by adding or
 * raising a bracketed counter before the extension.
 */
using System.Runtime.CompilerServices;

namespace Ralbevel.ApplicationUtils
{
    /// <summary>
    /// Class containing path helper functions
    /// </summary>
    public static class EMPath
    {
        /// <summary>
        /// Make a file path unique by appending a counter
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetUniqueFilePath(string filepath)
        {
            if (System.IO.File.Exists(filepath))
            {
                var folder = System.IO.Path.GetDirectoryName(filepath);
                var filename = System.IO.Path.GetFileNameWithoutExtension(filepath);
                var extension = System.IO.Path.GetExtension(filepath);
                int count = 1;
                // Splits off a trailing "(n)" before the extension: for report(3).txt the name
                // becomes report and the search starts at report(4).txt; other names start at (1).
                var regex = System.Text.RegularExpressions.Regex.Match(filepath, @"([^\\/]*)\((\d+)\)\.[^.]+$");
                if (regex.Success)
                {
                    count = int.Parse(regex.Groups[2].Value) + 1;
                    filename = regex.Groups[1].Value;
                }

                // Each existing candidate raises the counter by one until a free name turns up.
                while (true)
                {
                    filepath = System.IO.Path.Combine(folder, string.Format("{0}({1}){2}", filename, count, extension));
                    if (!System.IO.File.Exists(filepath))
                        break;
                    ++count;
                }
            }
            return filepath;
        }
    }
}
