/*
 * Round-trips values for tests: the value is written, read back by the same serializer and
 * returned as a new object.
 */
namespace Cylarel.Tests
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    ///   Writes a value with a serializer and reads it back.
    /// </summary>
    internal static class Serialization
    {
        public static object RoundTrip(XmlObjectSerializer serializer, object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // Rewinds the stream to the start; without this, ReadObject would begin at the end
                // of what was just written.
                stream.Position = 0;
                return serializer.ReadObject(stream);
            }
        }

        public static object RoundTrip(XmlSerializer serializer, object value)
        {
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                // The XML is read back from the writer's complete string.
                using (StringReader reader = new StringReader(writer.ToString()))
                {
                    return serializer.Deserialize(reader);
                }
            }
        }
    }
}
