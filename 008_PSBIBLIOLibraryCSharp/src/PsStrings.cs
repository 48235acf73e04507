using System;
using System.IO;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

namespace PS_BIBLIO_Library_C_Sharp
{
    public class PsStrings
    {
        public static string CleanInput(string strIn)
        {
            // Replace invalid characters with empty strings.
            try
            {
                return Regex.Replace(strIn, @"[^\w\s]", "",
                    RegexOptions.None, TimeSpan.FromSeconds(1.5));
            }
            // If we timeout when replacing invalid characters, 
            // we should return Empty.
            catch (RegexMatchTimeoutException)
            {
                return String.Empty;
            }
        }

        public static string ConvertUTF8toACP(string inputString)
        {
            // Bestimmen Sie den Ursprungszeichensatz (UTF-8)
            Encoding sourceEncoding = System.Text.Encoding.UTF8;

            // Bestimmen Sie den Zielzeichensatz (ANSI)
            Encoding targetEncoding = System.Text.Encoding.Default; // Dies entspricht CP_ACP in Bezug auf den Standardcode

            // Konvertieren Sie den Eingabestring in ein Byte-Array
            byte[] utf8Bytes = sourceEncoding.GetBytes(inputString);

            // Konvertieren Sie die Bytes in den Zielzeichensatz (ANSI)
            byte[] ansiBytes = System.Text.Encoding.Convert(sourceEncoding, targetEncoding, utf8Bytes);

            // Konvertieren Sie die ANSI-Bytes zurück in einen String
            return targetEncoding.GetString(ansiBytes);
        }

        public static string ConvertUTF8toACP2(string inputString)
        {
            Encoding utf8 = Encoding.UTF8;
            Encoding acp = Encoding.Default; // ANSI codepage of the system

            byte[] utf8Bytes = utf8.GetBytes(inputString);
            string str = Encoding.UTF8.GetString(utf8Bytes);
            byte[] acpBytes = acp.GetBytes(str);

            // Convert byte array to string using ACP encoding
            return acp.GetString(acpBytes);
        }

        public static string ConvertUTF8toUnicode(string inputString)
        {
            Encoding unicode = Encoding.UTF8;
            byte[] unicodeBytes = unicode.GetBytes(inputString);
            return unicode.GetString(unicodeBytes, 0, unicodeBytes.Length);
        }

        public static string ConvertBrokenFReadUTF8_to_UTF8(string inputString)
        {
            byte[] byteString = Encoding.Default.GetBytes(inputString);
            return Encoding.UTF8.GetString(byteString);
        }

        public static string detectEncoding(string inputString)
        {
            byte[] byteString = Encoding.Default.GetBytes(inputString);

            Encoding enc = Encoding.GetEncoding(
                "utf-8",
                EncoderFallback.ExceptionFallback,
                DecoderFallback.ExceptionFallback);
            try { enc.GetString(byteString, 0, Math.Min(byteString.Length, 1000)); }
            catch (DecoderFallbackException) { enc = Encoding.Default; }

            return string.Format("Der Zeichensatz des Strings ist {0}.", enc.EncodingName);
        }

        public static string DetectFileEncoding(string filePath)
        {
            try
            {
                using (StreamReader reader = new StreamReader(filePath, true))
                {
                    reader.Peek(); // the byte order mark is only read with the first character
                    return reader.CurrentEncoding.EncodingName;
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
    }
}
