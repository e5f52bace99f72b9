/*
 * Extension methods on string that clean, validate and fill in text: digit filtering, directory
 * separator handling, regex checks for paths and http(s) URLs, and replacement of brace-wrapped
 * tokens with product details from the AppHelper singleton or with enum numeric values. Each
 * method stands alone; only ResolveParameter depends on shared state.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Ralbevel.ApplicationUtils
{    
    public static class StringExtensionsClass
    {
        public static string RemoveNonNumeric(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            string chars = text;
            char[] buffer = new char[chars.Length];
            char c;
            int index = 0;
            for (int i = 0; i < chars.Length; i++)
            {                
                c =  chars[i];
                // char.IsNumber also accepts Unicode numeric characters beyond 0-9.
                if (char.IsNumber(c))
                {
                    buffer[index++] = c;
                }
            }
            // For example, "a1b2" yields "12" and "abc" yields an empty string; when every
            // character is a digit, the original instance is returned.
            if (index == 0)
            {
                text = String.Empty;
            }
            else if (buffer.Length != index)
            {
                text = new string(buffer, 0, index);
            }

            return text;
        }

        public static string PathAddBackslash(this string path)
        {
            string strBackslash;
            string strOldBackslash;
            char ch;

            strBackslash = Path.DirectorySeparatorChar.ToString();
            ch = Path.AltDirectorySeparatorChar;
            strOldBackslash = ch.ToString();

            // A null path throws here, and surrounding whitespace is removed before the ending is
            // checked.
            path = path.Trim();

            if (path.EndsWith(strBackslash)) return path;
            if (path.EndsWith(strOldBackslash)) return path;

            // Keeps the separator style already in use: on Windows "C:/dir" becomes "C:/dir/",
            // while "C:\dir" becomes "C:\dir\".
            if (path.Contains(strOldBackslash)) return path + strOldBackslash;
            else return path + strBackslash;         
        }

        public static bool IsValidPath(this string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            // The excluded set is / : " * ? < > |, and backslash is not in it. So "C:\a\b"
            // matches, while "C:/a" fails on the colon and slash. A \\server\share form is also
            // accepted.
            Regex reg = new Regex("^([a-zA-Z]:\\\\)?[^\\/:\"*?<>|]+$|^\\\\\\\\[^\\/:\"*?<>|]+\\\\[^\\/:\"*?<>|]+$|^(\\\\)?([^\\/:\"*?<>|]+)$");

            return reg.IsMatch(path);
        }

        public static bool IsValidUrl(this string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            Regex reg = new Regex(@"^http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            
            return reg.IsMatch(url);
        }

        public static bool IsNullOrWhiteSpace(this string value)
        {
            if (value == null) return true;
            return string.IsNullOrEmpty(value.Trim());
        }

        public static string ResolveParameter(this string url)
        {
            AppHelper appHelper = AppHelper.Instance;

            if (appHelper == null)
            {
                return null;
            }

            // A null or empty url, or a missing AppHelper instance, yields null rather than the
            // input.
            if (url != null)
            {
                if (url.Length > 0)
                {
                    return url.Replace("{ProductTitle}", appHelper.ProductTitle).Replace("{SetupUpgradeCode}", appHelper.SetupUpgradeCode).Replace("{SetupVersion}", appHelper.SetupVersion);
                }
            }

            return null;
        }

        public static bool IsNotTranslated(this string value)
        {
            if (value == null)
                return true;

            // Text that starts with a brace is treated as a placeholder that was never replaced.
            if (value.StartsWith("{"))
                return true;

            return string.IsNullOrEmpty(value.Trim());
        }

        public static string ReplaceEnumNamesWithValues(this string value, Type enumType)
        {
            string[] tokens;
            string erg = value;

            tokens = Enum.GetNames(enumType);
            for (int i = 0, count = tokens.Length; i < count;i++)
            {
                string x = tokens[i];

                // Each enum name is used as a regex pattern, so Red = 2 turns "{Red}" into "2".
                // The (int) unboxing needs an int-backed enum.
                erg = Regex.Replace(erg, "{" + x + "}", ((int)Enum.Parse(enumType, x)).ToString());
            }

            return erg;
        }
    }
}
