using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PS_BIBLIO_Library_C_Sharp
{
    public class EasyMD5
    {
        // Return the hash bytes as
        // a 32 character hexadecimal string.
        static string GetMd5Hash(byte[] data)
        {
            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        // Verify a hash against a string.
        static bool VerifyMd5Hash(byte[] data, string hash)
        {
            // Format the hashed input.
            string hashOfInput = GetMd5Hash(data);

            // Create a StringComparer an compare the hashes.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static string Hash(string data)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                Encoding myEncoding = Encoding.GetEncoding("Windows-1252",
                                                           new EncoderReplacementFallback(),
                                                           new DecoderReplacementFallback()
                                                          );
                byte[] mydata = myEncoding.GetBytes(data);
                return GetMd5Hash(md5Hash.ComputeHash(mydata));
            }
        }

        public static string Hash(System.IO.FileStream data)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                return GetMd5Hash(md5Hash.ComputeHash(data));
            }
        }

        public static bool Verify(string data, string hash)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                byte[] mydata = Encoding.GetEncoding("Windows-1252", new EncoderReplacementFallback(), new DecoderReplacementFallback()).GetBytes(data);
                return VerifyMd5Hash(md5Hash.ComputeHash(mydata), hash);
            }
        }

        public static bool Verify(System.IO.FileStream data, string hash)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                return VerifyMd5Hash(md5Hash.ComputeHash(data), hash);
            }
        }
    }
}
