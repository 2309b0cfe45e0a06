/*
 * Collects static helpers used across the program: Base64 wrapping of UTF-8 text, percent-style
 * encoding and decoding, zero padding, reducing accented text to plain letters, granting a Windows
 * account full control over a directory tree, size-capped logging beside the executable, and
 * parsing dates with the German culture. The helpers keep no shared fields. The shared resources
 * are the log files in the executable's folder, which ChangeSecurity, WriteStartLOG and
 * WriteErrorLOG each append to on their own. Wait and ConvertDateTime touch the user interface,
 * through the message loop and a message box.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MarkGwilliam.com.Framework.Convert;

namespace GarriZa
{
    public static class Globals
    {

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        #region [Helper]
        /// <summary>
        /// Encodes the text as UTF-8 bytes before Base64, so "Hi" yields "SGk=" and an accented
        /// letter takes two bytes. Null yields an empty string rather than throwing.
        /// </summary>
        public static string ConvertToBase64(string data)
        {
            if (data == null) return "";
            return System.Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
        }
        /// <summary>
        /// Reverses ConvertToBase64 by decoding the Base64 and reading the bytes as UTF-8, so
        /// "SGk=" gives back "Hi". Null gives an empty string, but text that is not valid Base64
        /// makes FromBase64String throw a FormatException, which is not caught here.
        /// </summary>
        public static string ConvertFromBase64(string data)
        {
            if (data == null) return "";
            byte[] todecode_byte = System.Convert.FromBase64String(data);
            return (new UTF8Encoding()).GetString(todecode_byte);
        }
        public static string Encryp_Password(string data, string pw)
        {
            return Globals.ConvertToBase64(data);
        }

        public static string Decrypt_Password(string data)
        {
            return Globals.ConvertFromBase64(data);
        }
        /// <summary>
        /// Busy-waits while calling Application.DoEvents, so the window keeps repainting and
        /// handling input during the pause. Other event handlers may therefore run before Wait
        /// returns.
        /// </summary>
        public static void Wait(Int64 ms)
        {
            Int32 time1 = System.Environment.TickCount;
            // Both tick values are Int32, and in the default unchecked context their difference
            // stays the elapsed milliseconds even when TickCount wraps. With ms = 500, the loop
            // ends once at least 500 ticks have passed.
            while (System.Environment.TickCount - time1 < ms)
            {
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Writes each listed special character and every character below '!' (space and control
        /// characters) as '%' plus two lowercase hex digits, and copies the rest. For example, "a
        /// b#" becomes "a%20b%23". Null input throws.
        /// </summary>
        public static string URLEncode(string data)
        {
            string metaString = "";

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == '*' || data[i] == '#' || data[i] == '%' || data[i] == '<' || data[i] == '>' || data[i] == '"' || data[i] == '&' || data[i] < '\x0021' || data[i] > '\x0080')
                {
                    metaString += "%" + String.Format("{0:x2}", (byte)data[i]);
                }
                else
                {
                    metaString += data[i].ToString();
                }
            }
            return (metaString);
        }

        /// <summary>
        /// Turns each '%' and the two characters after it back into one character, with the pair
        /// converted through Converter.HexToDec, so "a%20b" gives "a b". Every other character is
        /// copied unchanged.
        /// </summary>
        public static string URLDecode(string data)
        {
            string metaString = "";

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == '%' && i + 2 < data.Length)
                {
                    string toConvert = data[i + 1].ToString();
                    toConvert += data[i + 2].ToString();
                    int val = Convert.ToInt16(Converter.HexToDec.Convert(toConvert));
                    metaString += ((char)val).ToString();
                    // Skips the two hex digits just consumed; the loop's own increment then moves
                    // on to the next unread character.
                    i = i + 2;
                }
                else
                {
                    metaString += data[i].ToString();
                }
            }
            return (metaString);
        }
        /// <summary>
        /// Left-pads the decimal form with zeros up to len characters, so FillNumber(7, 3) gives
        /// "007". A number that already has len digits or more is returned unchanged, so
        /// FillNumber(1234, 3) gives "1234".
        /// </summary>
        public static string FillNumber(int num, int len)
        {
            string erg = num.ToString();

            while (erg.Length < len) erg = "0" + erg;

            return erg;
        }
        /// <summary>
        /// Reduces a name to a compact key. Accented Latin letters become plain letters, umlauts
        /// and ligatures expand to two letters, and spaces and the listed punctuation are removed,
        /// so "Müller-Lüdenscheidt" becomes "MuellerLuedenscheidt". Characters not listed pass
        /// through unchanged, and null input throws on the first Replace.
        /// </summary>
        public static string ConvertString(string str1)
        {
            str1 = str1.Replace("ä", "ae");
            str1 = str1.Replace("Ä", "Ae");
            str1 = str1.Replace("ö", "oe");
            str1 = str1.Replace("Ö", "Oe");
            str1 = str1.Replace("ü", "ue");
            str1 = str1.Replace("Ü", "Ue");
            str1 = str1.Replace("ò", "o");
            str1 = str1.Replace("Ò", "O");
            str1 = str1.Replace("ó", "o");
            str1 = str1.Replace("Ó", "O");
            str1 = str1.Replace("ô", "o");
            str1 = str1.Replace("Ô", "O");
            str1 = str1.Replace("õ", "o");
            str1 = str1.Replace("Õ", "O");
            str1 = str1.Replace("é", "e");
            str1 = str1.Replace("É", "E");
            str1 = str1.Replace("è", "e");
            str1 = str1.Replace("È", "E");
            str1 = str1.Replace("ê", "e");
            str1 = str1.Replace("Ê", "E");
            str1 = str1.Replace("ë", "e");
            str1 = str1.Replace("Ë", "E");
            str1 = str1.Replace("à", "a");
            str1 = str1.Replace("À", "A");
            str1 = str1.Replace("á", "a");
            str1 = str1.Replace("Á", "A");
            str1 = str1.Replace("â", "a");
            str1 = str1.Replace("Â", "A");
            str1 = str1.Replace("ã", "a");
            str1 = str1.Replace("Ã", "A");
            str1 = str1.Replace("å", "a");
            str1 = str1.Replace("Å", "A");
            str1 = str1.Replace("æ", "ae");
            str1 = str1.Replace("Æ", "Ae");
            str1 = str1.Replace("œ", "oe");
            str1 = str1.Replace("Œ", "Oe");
            str1 = str1.Replace("ø", "oe");
            str1 = str1.Replace("Ø", "Oe");
            str1 = str1.Replace("í", "i");
            str1 = str1.Replace("Í", "I");
            str1 = str1.Replace("ì", "i");
            str1 = str1.Replace("Ì", "I");
            str1 = str1.Replace("î", "i");
            str1 = str1.Replace("Î", "I");
            str1 = str1.Replace("ï", "i");
            str1 = str1.Replace("Ï", "I");
            str1 = str1.Replace("ù", "u");
            str1 = str1.Replace("Ù", "U");
            str1 = str1.Replace("ú", "u");
            str1 = str1.Replace("Ú", "U");
            str1 = str1.Replace("ú", "u");
            str1 = str1.Replace("û", "u");
            str1 = str1.Replace("Û", "U");
            str1 = str1.Replace("š", "s");
            str1 = str1.Replace("Š", "S");
            str1 = str1.Replace("ç", "c");
            str1 = str1.Replace("Ç", "C");
            str1 = str1.Replace("ð", "o");
            str1 = str1.Replace("ñ", "n");
            str1 = str1.Replace("Ñ", "N");
            str1 = str1.Replace("ý", "y");
            str1 = str1.Replace("ÿ", "y");
            str1 = str1.Replace("Ý", "Y");
            // From here on characters are removed rather than substituted, after all letter
            // replacements are done.
            str1 = str1.Replace(" ", "");
            str1 = str1.Replace("-", "");
            str1 = str1.Replace(":", "");
            str1 = str1.Replace("(", "");
            str1 = str1.Replace(")", "");
            str1 = str1.Replace("/", "");
            str1 = str1.Replace(".", "");
            str1 = str1.Replace(",", "");
            str1 = str1.Replace("&", "");
            str1 = str1.Replace("+", "");
            str1 = str1.Replace("•", "");
            str1 = str1.Replace("`", "");
            str1 = str1.Replace("´", "");
            str1 = str1.Replace("\"", "");

            return str1;
        }
        /// <summary>
        /// Walks the directory tree depth first. It grants account full control on path, then on
        /// each file directly inside it, then recurses into each subdirectory. Each file adds a
        /// line with the current time and its path to app.log beside the executable, and the log is
        /// reopened and closed for every file. An exception from the helpers or from listing a
        /// directory ends the walk and reaches the caller.
        /// </summary>
        public static void ChangeSecurity(string account, string path)
        {

            Helper.SecurityDirectory.AddDirectorySecurity(path, account, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
            foreach (string f in Directory.GetFiles(path))
            {
                Helper.SecurityFile.AddFileSecurity(f, account, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                StreamWriter file = new StreamWriter(Path.GetDirectoryName(Application.ExecutablePath) + "\\app.log", true);
                file.WriteLine(DateTime.Now.ToString() + " " + f + " checked");
                file.Close();
            }
            foreach (string d in Directory.GetDirectories(path))
            {
                ChangeSecurity(account, d);
            }
            
        }
        /// <summary>
        /// Appends a line to start.log beside the executable, prefixed with the time of day and no
        /// date. Once the file exceeds 1,000,000 bytes it is deleted first, so the log starts over
        /// instead of growing without bound. Every failure, such as a read-only folder, is
        /// swallowed, so a logging call never throws.
        /// </summary>
        public static void WriteStartLOG(string log)
        {
            try
            {
                if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\start.log"))
                {
                    FileInfo f = new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\start.log");
                    if (f.Length > 1000000)
                    {
                        File.Delete(Path.GetDirectoryName(Application.ExecutablePath) + "\\start.log");
                    }
                }
                try
                {
                    File.AppendAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\start.log", "[" + DateTime.Now.ToLongTimeString() + "] " + log + "\r\n");
                }
                catch
                {
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Uses the same scheme as WriteStartLOG but writes to start.err, so error lines get their
        /// own size-capped file.
        /// </summary>
        public static void WriteErrorLOG(string log)
        {
            try
            {
                if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\start.err"))
                {
                    FileInfo f = new FileInfo(Path.GetDirectoryName(Application.ExecutablePath) + "\\start.err");
                    if (f.Length > 1000000)
                    {
                        File.Delete(Path.GetDirectoryName(Application.ExecutablePath) + "\\start.err");
                    }
                }
                try
                {
                    File.AppendAllText(Path.GetDirectoryName(Application.ExecutablePath) + "\\start.err", "[" + DateTime.Now.ToLongTimeString() + "] " + log + "\r\n");
                }
                catch
                {
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Parses data with German culture rules (day before month, dots between the parts)
        /// whatever the thread's culture is. When the thread is not already de-DE, it switches the
        /// culture for the parse and restores it in finally, so a parse failure cannot leave the
        /// thread set to de-DE.
        /// </summary>
        public static DateTime ConvertDateTime(string data)
        {
            try
            {
                DateTime result = DateTime.MinValue;
                if (System.Threading.Thread.CurrentThread.CurrentCulture.Name != "de-DE")
                {
                    System.Globalization.CultureInfo OldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                    try
                    {
                        result = Convert.ToDateTime(data);
                    }
                    finally
                    {
                        System.Threading.Thread.CurrentThread.CurrentCulture = OldCulture;
                    }
                }
                else
                {
                    result = Convert.ToDateTime(data);
                }
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(data + "\r\n" + ex.Message);
                return DateTime.MinValue;
            }
        }
        #endregion
    }
}
