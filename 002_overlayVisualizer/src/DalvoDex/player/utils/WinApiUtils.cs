/*
 * Reads and writes INI-style files through managed code under the names of the Win32 profile
 * functions, and declares urlmon's UrlMkGetSessionOption. readValue scans the UTF-8 lines for the
 * section header and then the key. WritePrivateProfileString loads every line, edits the list and
 * rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices; // for DllImport
using System.Text;

namespace DalvoDex.player.utils
{
    /// <summary>
    /// Win32 APIを扱うクラス
    /// （iniファイルの読み書きはkernel32と同じ動きをマネージコードで行う）
    /// </summary>
    public static class WinApiUtils
    {
        /// <summary>
        /// Passed as dwOption to UrlMkGetSessionOption.
        /// </summary>
        public const int URLMON_OPTION_USERAGENT = 0x10000001;

        [DllImport("urlmon.dll", CharSet = CharSet.Ansi)]
        public static extern int UrlMkGetSessionOption(int dwOption, StringBuilder pBuffer, int dwBufferLength, ref int pdwBufferLength, int dwReserved);

        public static int GetPrivateProfileInt(string section, string key, int def, string fileName)
        {
            string value = readValue(section, key, fileName);
            int ret;
            // A missing or non-integer value returns def, so "12abc" gives def.
            return (value != null && int.TryParse(value, out ret)) ? ret : def;
        }

        public static uint GetPrivateProfileString(string section, string key, string def, StringBuilder returnedString, int size, string fileName)
        {
            // A missing key falls back to def, and a null def to "".
            string value = readValue(section, key, fileName) ?? def ?? "";
            // For size of 1 or more, the value is cut to size - 1 characters: with size 8,
            // "abcdefghij" becomes "abcdefg" and 7 is returned.
            if (value.Length > size - 1)
            {
                value = value.Substring(0, size - 1);
            }
            returnedString.Clear();
            returnedString.Append(value);
            return (uint)value.Length;
        }

        public static bool WritePrivateProfileString(string section, string key, string value, string fileName)
        {
            List<string> lines = File.Exists(fileName) ? new List<string>(File.ReadAllLines(fileName, Encoding.UTF8)) : new List<string>();
            // The section name is matched exactly after the line is trimmed; a missing section is
            // appended at the end of the file.
            int sectionIndex = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            if (sectionIndex < 0)
            {
                lines.Add("[" + section + "]");
                sectionIndex = lines.Count - 1;
            }
            int end = sectionIndex + 1;
            // end stops at the next header line or at the end of the file, so the key is searched
            // only within this section.
            while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
            {
                end++;
            }
            // The search covers the end - sectionIndex - 1 lines that follow the header.
            int keyIndex = lines.FindIndex(sectionIndex + 1, end - sectionIndex - 1, l => isKey(l, key));
            if (keyIndex >= 0)
            {
                // The old line is removed; with a null value nothing is inserted, so the key is
                // deleted.
                lines.RemoveAt(keyIndex);
                end--;
            }
            if (value != null)
            {
                // An existing key is rewritten at its old position; a new key goes at the end of
                // the section, before the next header.
                lines.Insert(keyIndex >= 0 ? keyIndex : end, key + "=" + value);
            }
            // The whole file is rewritten as UTF-8; I/O errors throw, so true is the only value
            // returned.
            File.WriteAllLines(fileName, lines.ToArray(), Encoding.UTF8);
            return true;
        }

        private static string readValue(string section, string key, string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }
            bool inSection = false;
            foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                string trimmed = line.Trim();
                if (trimmed.StartsWith("["))
                {
                    // Each header line resets inSection, so keys before any header are never
                    // found.
                    inSection = trimmed == "[" + section + "]";
                }
                else if (inSection && isKey(line, key))
                {
                    // The value is everything after the first '=', trimmed, so "key = a=b" gives
                    // "a=b"; the first matching line in the section wins.
                    return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return null;
        }

        private static bool isKey(string line, string key)
        {
            int index = line.IndexOf('=');
            // Keys are compared trimmed and ignoring case, while section names are case-sensitive;
            // a line starting with '=' is never a key.
            return index > 0 && string.Equals(line.Substring(0, index).Trim(), key, StringComparison.OrdinalIgnoreCase);
        }
    }
}
