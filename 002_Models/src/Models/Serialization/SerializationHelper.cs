/*
 * Wraps BinaryFormatter for the model types. Serialize and Deserialize use formatters from
 * CreateFormatter, which attach the shared MySerializationBinder so stored type names are the
 * short registered codes. DeepClone instead round-trips an object through a plain formatter in
 * memory.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace PellaRa.LineGene.Models.Serialization
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Created on first read of Binder and then shared, so types added through RegistryType
        /// stay visible to every formatter made afterwards.
        /// </summary>
        private static MySerializationBinder _binder = null;
        public static MySerializationBinder Binder
        {
            get
            {
                if (_binder == null)
                    _binder = new MySerializationBinder();

                return _binder;
            }
        }

        public static IFormatter CreateFormatter(Type serializeType)
        {
            var formatter = new BinaryFormatter();
            formatter.Binder = Binder;
            return formatter;
        }

        public static T DeepClone<T>(T obj) where T : ISerializable
        {
            using (Stream stream = new MemoryStream())
            {
                // This formatter has no binder, so the copy uses default type names and does not
                // depend on the object's types being registered.
                IFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                // Rewinds to the start, because Serialize leaves the position at the end and
                // Deserialize reads from the current position.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }

        public static byte[] Serialize<T>(T obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                IFormatter formatter = CreateFormatter(typeof(T));
                formatter.Serialize(ms, obj);
                ms.Seek(0, SeekOrigin.Begin);
                return ms.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                // An unregistered code inside the data throws from the binder during Deserialize.
                // If the root object is some other type, the cast to T throws an
                // InvalidCastException.
                IFormatter formatter = CreateFormatter(typeof(T));
                ms.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(ms);
            }
        }
    }
}
