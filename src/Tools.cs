using System;
using System.IO;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace SYBELOR
{
    /// <summary>
    /// 工具集类
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// 序列化对象至文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">要序列化的对象</param>
        /// <param name="filename">文件路径</param>
        public static void BinarySerializer<T>(T obj, string filename)
        {
            // The object is written to memory first, and the file (which FileMode.Create
            // truncates) is opened only after that succeeded, so a failure inside WriteObject
            // leaves the file as it was.
            using (MemoryStream buffer = new MemoryStream())
            {
                // The file holds DataContractSerializer XML, so BinaryDeserialize must be called
                // with the same T to read it back.
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                try
                {
                    serializer.WriteObject(buffer, obj);
                }
                catch (SerializationException ex)
                {
                    // Only SerializationException is caught and traced, and the file is not
                    // touched; I/O errors propagate to the caller.
                    Trace.WriteLine(ex);
                    return;
                }
                using (FileStream stream = new FileStream(filename, FileMode.Create,
                                                          FileAccess.Write))
                {
                    buffer.WriteTo(stream);
                }
            }
        }

        /// <summary>
        /// 从文件中加载并反序列化对象
        /// </summary>
        /// <typeparam name="T">要返序列化的对象</typeparam>
        /// <param name="filename">对象序列化后保存的文件</param>
        /// <returns></returns>
        public static T BinaryDeserialize<T>(string filename)
        {
            // A missing file yields default(T), which is null for classes and a zeroed value for
            // structs.
            if (!File.Exists(filename))
            {
                return default(T);
            }
            T obj = default(T);
            using (FileStream stream = new FileStream(filename, FileMode.Open,
                                                      FileAccess.Read))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                try
                {
                    obj = (T)serializer.ReadObject(stream);
                }
                catch (SerializationException ex)
                {
                    // A file that fails to deserialize also yields default(T), so the caller
                    // cannot tell it apart from a missing file.
                    Trace.WriteLine(ex);
                }
            }
            return obj;
        }

        public static void CreateDir(string path)
        {
            // Each prefix is built in turn. For example, "C:\a\b" checks or creates "C:\", then
            // "C:\a\", then "C:\a\b\". Only backslashes split the path.
            string[] array = path.Split('\\');
            string chkpath = "";
            if (!Directory.Exists(path))
            {
                foreach (string item in array)
                {
                    chkpath = chkpath + item + "\\";
                    if (!Directory.Exists(chkpath))
                    {
                        Directory.CreateDirectory(chkpath);
                    }
                }
            }
        }
    }
}
