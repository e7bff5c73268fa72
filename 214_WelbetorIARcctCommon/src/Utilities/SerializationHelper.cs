using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Welbetor.IA.Dtm.AdvanceFunction;

namespace Welbetor.IA.Rcct.Common.Utilities
{
    public class SerializationHelper
    {
                #region Static methods

        /// <summary>
        /// Reads a file content and deserialize it using a Data contract serializer.
        /// </summary>
        /// <typeparam name="T">The object type to deserialize.</typeparam>
        /// <param name="xmlFile">The configuration file that contains the intended instance to deserialize.</param>
        /// <returns>The object that contains the configuration within the specified xml file.</returns>
        public static T DeserializeDataContractFromFile<T>(string xmlFile)
        {
            if (File.Exists(xmlFile))
            {
                string fileContent = File.ReadAllText(xmlFile);
                return DeserializeDataContract<T>(fileContent);
            }

            return default(T);
        }

      
        /// <summary>
        /// Deserialize an object using a Data contract serializer.
        /// </summary>
        /// <typeparam name="T">The object type to deserialize</typeparam>
        /// <param name="xml">The string that contains the object configuration.</param>
        /// <returns>The object that contains the configuration within the specified string.</returns>
        public static T DeserializeDataContract<T>(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("xml");
            }

            T object1 = default(T);
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));
                try
                {
                    object1 = (T)dataContractSerializer.ReadObject(stream);
                }
                catch(SerializationException serializationEx)
                {
                    LoggerUtility.Log(serializationEx.Message, serializationEx.StackTrace);
                }
            }
            return object1;
        }

        public static T DeserializeDataContract<T>(System.IO.Stream stream)
        {
            T object1 = default(T);
           try
            {
                DataContractSerializer dataContractSerializer = new DataContractSerializer(typeof(T));
                object1 = (T)dataContractSerializer.ReadObject(stream);
            }
            catch (SerializationException serializationEx)
            {
                LoggerUtility.Log(serializationEx.Message, serializationEx.StackTrace);
            }
            return object1;
        }
        public static bool SerializeBackupData<T>(string filename, T backupParameters)
        {
            var result = true;

            FileStream writerFileStream = new FileStream(filename, FileMode.Create);

            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(writerFileStream, backupParameters);
                writerFileStream.Close();
            }
            catch (Exception ex)
            {
                writerFileStream.Close();
                writerFileStream.Dispose();
                LoggerUtility.Log(ex.Message, ex.StackTrace);
                result = false;
            }

            return result;
        }

        public static T DeserializeBackupData<T>(string filename)
        {
            T result = default(T);

            FileStream readerFileStream = new FileStream(filename, FileMode.Open);

            try
            {
                BinaryFormatter formatter = new BinaryFormatter { Binder = new BinderClass() };

                // Deserialize the object from the file and  
                // assign the reference to the local variable. 
                result = (T)formatter.Deserialize(readerFileStream);
                readerFileStream.Close();
            }
            catch (Exception ex)
            {
                readerFileStream.Close();
                readerFileStream.Dispose();
                LoggerUtility.Log(ex.Message, ex.StackTrace);
            }

            return result;
        }

        #endregion

 
        public static byte[] SericalizeObject<T>(T value)
        {
            // Create a memory stream.
            MemoryStream ms = new MemoryStream();


            // Create a BinaryFormatter object to perform the serialization.
            BinaryFormatter bf = new BinaryFormatter();

            // Use the BinaryFormatter object to serialize the data to the stream.
            bf.Serialize(ms, value);

            byte[] serializedObject = ms.ToArray();

            return serializedObject;
        }

       

        public static T DesericalizeObject<T>(byte[] bytes)
        {
            // Create a memory stream.
            MemoryStream ms = new MemoryStream(bytes);
            // Create a BinaryFormatter object to perform the deserialization.
            BinaryFormatter bf = new BinaryFormatter { Binder = new BinderClass() };
            // Use the BinaryFormatter object to deserialize the data from the stream.
            return (T)bf.Deserialize(ms);
        }
    }

    public sealed class BinderClass : System.Runtime.Serialization.SerializationBinder
    {

        public override Type BindToType(string assemblyName, string typeName)
        {

            Type typeToDeserialize = null;

            try
            {
                // Resolve the type regardless of the assembly version.
                typeToDeserialize = this.GetTypeIngnoreAssemblyVersion(assemblyName, typeName);
            }
            catch (Exception)
            {
                typeToDeserialize = null;
            }
            if (typeToDeserialize == null)
            {
                try
                {
                    if (AppDomain.CurrentDomain != null)
                    {
                        AppDomain.CurrentDomain.AssemblyResolve += DependentResolveEventHandler;
                    }

                    typeToDeserialize = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                }
                finally
                {
                    if (AppDomain.CurrentDomain != null)
                    {
                        AppDomain.CurrentDomain.AssemblyResolve -= DependentResolveEventHandler;
                    }
                }
            }
            // Only the types saved data is built of are created; any other name, or one that does
            // not resolve, stops the read.
            if (typeToDeserialize == null || !SavedDataTypes.IsAllowed(typeToDeserialize))
            {
                throw new SerializationException("Unexpected type in saved data: " + typeName);
            }
            return typeToDeserialize;
        }

        private Type GetTypeIngnoreAssemblyVersion(string assemblyName, string typeName)
        {
            // See if Generic Type
            int startIndex = typeName.IndexOf('[');
            while (startIndex >= 0)
            {
                // Find Comma
                startIndex = typeName.IndexOf(',', startIndex);

                // Generate Erase Index
                int endIndex = typeName.IndexOf(']', startIndex);

                // Erase
                typeName = typeName.Remove(startIndex, endIndex - startIndex);

                // Next Generic Type
                startIndex = typeName.IndexOf('[', startIndex);
            }
            return Type.GetType(typeName);
        }

        public static System.Reflection.Assembly DependentResolveEventHandler(object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly reqAssembly = null;
            try
            {
                string targetAssembly = args.Name.Substring(0, args.Name.IndexOf(','));
                if (args.Name.StartsWith(targetAssembly, StringComparison.OrdinalIgnoreCase))
                {
                    string resource = string.Format("{0}.dll", targetAssembly);
                    string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    var path2 = Path.Combine(path, resource);
                    if (System.IO.File.Exists(path2))
                    {
                        reqAssembly = System.Reflection.Assembly.LoadFrom(path2);
                    }
                }
            }
            catch
            { }
            return reqAssembly;
        }
    }


}
