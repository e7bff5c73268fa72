/*
 * Reads objects from DataContract XML held in a file, a string or a stream, and writes and reads
 * backup objects as BinaryFormatter bytes in a file. The XML readers return the type's default
 * value when the serializer raises SerializationException, and the file variant also does so when
 * the file is absent. Backup reads pass every type name through BinderClass, and any exception
 * during the read, a refused type included, gives the caller the default value.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

using System.Xml.Schema;
using System.Xml.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction;

namespace Welbetor.IA.Dtm.VerificationTool.BL.AXG.HART.Utilities
{
	public class SerializationHelper
	{
        public static T DeserializeDataContractFromFile<T>(string xmlFile)
        {
            if (File.Exists(xmlFile))
            {
                string xml = File.ReadAllText(xmlFile);
                return DeserializeDataContract<T>(xml);
            }

            return default(T);
        }

        public static T DeserializeDataContract<T>(string xml)
		{
			if (string.IsNullOrEmpty(xml))
			{
                // An empty string is reported the same way as null, before any stream is made.
                throw new ArgumentNullException("xml");
			}

            T r;
            r = default(T);
			using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
			{
                DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));
                try
                {
                    // Only SerializationException is absorbed, leaving r at default; other
                    // exception types reach the caller.
                    r = (T)dataContractSerializer.ReadObject(memoryStream);
                }
                catch (SerializationException)
                {
 
                }
			}

			return r;
		}

        public static T DeserializeDataContract<T>(Stream stream)
        {
            T r;
           
	        r = default(T);

			try
			{
                DataContractSerializer serialiser = new DataContractSerializer(typeof(T));
                // The stream is read from its current position and is not closed here.
                r = (T)serialiser.ReadObject(stream);
			}
			catch (SerializationException)
			{
			}
           
            return r;
        }

        public static bool SerializeBackupData<T>(string filename, T backupParameters)
        {
            bool result = true;
            // FileMode.Create truncates an existing file; this open is outside the try, so failing
            // to open throws instead of returning false.
            FileStream fs = new FileStream(filename, FileMode.Create);
            try
            {
                BinaryFormatter b = new BinaryFormatter();
                var buffer = new MemoryStream();
                // The object is formatted in memory first, so a formatting failure returns false
                // and leaves the created file empty.
                b.Serialize(buffer, backupParameters);
                buffer.Seek(0, SeekOrigin.Begin);

                fs.Flush();
                fs.Write(buffer.ToArray(), 0, (int)buffer.Length);
                fs.Close();
            }
            catch (Exception)
            {
                fs.Close();
                fs.Dispose();
                result = false;
            }
            return result;
        }

        public static T DeserializeBackupData<T>(string filename)
        {
            T r;
            r = default(T);

            // A missing file throws here, outside the try, instead of yielding default.
            FileStream fs = new FileStream(filename, FileMode.Open);
            try
            {
                BinaryFormatter sr = new BinaryFormatter();
                sr.Binder = new BinderClass();
                r = (T)sr.Deserialize(fs);
                fs.Close();
            }
            catch (Exception)
            {
                fs.Close();
                fs.Dispose();
            }
            return r;
        }

    }

	public sealed class BinderClass : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			// For typeName "A.B" and assemblyName "Lib" the lookup name is "A.B, Lib".
			Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
			// Only the types backup data is built of are created; any other name, or one that does
			// not resolve, stops the read.
			if (type == null || !SavedDataTypes.IsAllowed(type))
			{
				throw new SerializationException("Unexpected type in saved data: " + typeName);
			}
			return type;
		}
	}
}
