/*
 * Serializes data-contract objects to and from WCF binary XML in memory. The static Serialize<T>
 * and Deserialize<T> methods each create a generic wrapper, which builds a DataContractSerializer
 * for T.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace ExternalInterface {
  internal class DataContractSerializer<T> {
    /// <summary>
    /// Fully qualified because this class's own name hides the framework serializer.
    /// </summary>
    private readonly System.Runtime.Serialization.DataContractSerializer _serializer;

    public DataContractSerializer() {
      _serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
    }

    public void Serialize(T instance, Stream stream) {
      var position = 0L;
      if (stream.CanSeek) {
        position = stream.Position;
      }
      // The writer does not own the stream, so disposing it leaves the stream open, which the
      // caller relies on in Serialize<T>.
      using (var writer = XmlDictionaryWriter.CreateBinaryWriter(stream, null, null, false)) {
        _serializer.WriteObject(writer, instance);
        writer.Flush();
      }
      // Restores the starting position, so a fresh MemoryStream comes back at 0, ready to be read.
      if (stream.CanSeek) {
        stream.Position = position;
      }
    }
    public T Deserialize(Stream stream) {
      // Max quotas lift the reader's limits on string length, array length and nesting depth.
      using (var reader = XmlDictionaryReader.CreateBinaryReader(stream, XmlDictionaryReaderQuotas.Max)) {
        return (T)_serializer.ReadObject(reader);
      }
    }
  }
  public static class SerializableDataContract {
    /// <summary>
    /// The caller owns the returned stream and must dispose it.
    /// </summary>
    public static Stream Serialize<T>(T instance) {
      var serializer = new DataContractSerializer<T>();
      var stream = new MemoryStream();
      serializer.Serialize(instance, stream);
      return stream;
    }

    public static T Deserialize<T>(Stream stream) {
      var serializer = new DataContractSerializer<T>();
      return serializer.Deserialize(stream);
    }
  }
}
