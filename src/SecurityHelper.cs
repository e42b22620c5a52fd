using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace SYBELOR
{
    public class SecurityHelper
    {
        /// <summary>
        /// 利用MD5加密字符串
        /// </summary>
        /// <param name="text"></param>
        public static  string GetStringMD5(string text)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            // Encoding.Default is the machine's ANSI code page, so non-ASCII text hashes
            // differently on machines with different code pages.
            byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(text));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // This gives 32 lower-case hex characters, e.g. byte 0xAB becomes "ab". The stream
                // and byte-array overloads return upper case, so compare across them
                // case-insensitively.
                sb.AppendFormat("{0:x2}", hash[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 利用MD5加密文件
        /// </summary>
        /// <param name="path"></param>
        public static string GetMD5(string path)
        {
            // FileShare.Read lets the file be hashed while other readers still have it open.
            // Any failure, such as a missing or locked file, goes to the caller: no text
            // stands in for the 32-character hash.
            using (Stream sr = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return GetMD5(sr);
            }
        }

        /// <summary>
        /// 哈希算法加密数据流
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string GetMD5(Stream s)
        {
            byte[] hash_byte;
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                // The hash covers the stream from its current position to its end.
                hash_byte = md5.ComputeHash(s);
            }
            return GetMD5String(hash_byte);
        }

        /// <summary>
        /// 哈希算法加密字节数组
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static string GetMD5(byte[] buffer)
        {
            byte[] hash_byte;
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                hash_byte = md5.ComputeHash(buffer);
            }
            return GetMD5String(hash_byte);
        }

        public static string GetMD5(byte[] buffer, int offset, int count)
        {
            byte[] hash_byte;
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                hash_byte = md5.ComputeHash(buffer, offset, count);
            }
            return GetMD5String(hash_byte);
        }

        private static string GetMD5String(byte[] hash_byte)
        {
            string result = BitConverter.ToString(hash_byte);
            // BitConverter gives upper-case "AB-CD-..." text; removing the dashes leaves 32
            // upper-case hex characters.
            result = result.Replace("-", "");
            return result;
        }
    }
}
