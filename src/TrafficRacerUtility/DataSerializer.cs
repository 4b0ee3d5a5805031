/*
 * Writes an object to a file with BinaryFormatter and reads one back, limiting reading to the
 * requested type and the types reachable through its fields. ReadFromBinaryFile installs a
 * DataTypesBinder built from typeof(T) before the stream is deserialized. Any type name in the
 * file outside that set ends the read with a SerializationException.
 */
namespace TrafficRacerUtility {

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    public static class DataSerializer {

        public static void WriteToBinaryFile<T>(string filePath, T objectToWrite, bool append = false) {
            // Append mode places another serialized object after the existing ones, but
            // ReadFromBinaryFile deserializes only the first object from the start of the file.
            using(Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create)) {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(stream, objectToWrite);
            }
        }

        public static T ReadFromBinaryFile<T>(string filePath) {
            using(Stream stream = File.Open(filePath, FileMode.Open)) {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new DataTypesBinder(typeof(T));
                return (T)binaryFormatter.Deserialize(stream);
            }
        }

        // Binds only the read type and the types of its fields: a file can create nothing else.
        private class DataTypesBinder : SerializationBinder {

            private readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

            public DataTypesBinder(Type type) {
                add(type);
            }

            private void add(Type type) {
                // Arrays are recorded by their element type, so a field of type string[][] adds
                // string.
                while(type.IsArray) {
                    type = type.GetElementType();
                }
                // Primitives are never mapped, and the ContainsKey check stops the recursion when
                // a type refers to itself.
                if(!type.IsPrimitive && !types.ContainsKey(type.FullName)) {
                    types.Add(type.FullName, type);
                    foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                        add(field.FieldType);
                    }
                }
            }

            public override Type BindToType(string assemblyName, string typeName) {
                Type type;
                if(!types.TryGetValue(typeName, out type)) {
                    throw new SerializationException(typeName + " is not data of this file.");
                }
                return type;
            }
        }

    }
}
