namespace TrafficRacerUtility {

    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    public static class DataSerializer {

        public static void WriteToBinaryFile<T>(string filePath, T objectToWrite, bool append = false) {
            using(Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create)) {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(stream, objectToWrite);
            }
        }

        public static T ReadFromBinaryFile<T>(string filePath) {
            using(Stream stream = File.Open(filePath, FileMode.Open)) {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                return (T)binaryFormatter.Deserialize(stream);
            }
        }

    }
}
