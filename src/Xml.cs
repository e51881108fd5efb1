/*
 * Generic XmlSerializer helpers that turn objects into XML strings or files and read them back.
 * Registering an empty prefix and namespace keeps the xsi and xsd namespace declarations out of
 * the output, which for files can be switched off. The string form writes UTF-8 into memory and
 * decodes the bytes back to text.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace VALRELIO.Services.FileExchange
{
    /// <summary>
    /// XML序列化和反序列化
    /// </summary>
    public static class Xml
    {
        /// <summary>
        /// Extension form of XmlSerialize, callable as obj.SerializeToXmlStr().
        /// </summary>
        public static string SerializeToXmlStr<T>(this T obj, bool omitXmlDeclaration = false)
        {
            return XmlSerialize(obj, omitXmlDeclaration);
        }

        public static string XmlSerialize<T>(T obj, bool omitXmlDeclaration = false)
        {
            var stream = new MemoryStream();

            // UTF8Encoding(false) keeps a byte order mark out of the bytes, so the decoded string
            // does not begin with a U+FEFF character.
            XmlWriter xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings { OmitXmlDeclaration = omitXmlDeclaration, Encoding = new UTF8Encoding(false) });
            var ns = new XmlSerializerNamespaces();
            ns.Add(String.Empty, String.Empty);
            var serializer = new XmlSerializer(typeof (T));
            serializer.Serialize(xmlWriter, obj, ns);

            // The serializer flushes the writer before it returns, so the stream already holds
            // the whole document when its bytes are read.
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static void XmlSerialize<T>(string path, T obj, bool omitXmlDeclaration = false, bool removeDefaultNamespace = true)
        {
            // Disposing the writer at the end of the using block flushes and closes the file; an
            // existing file at path is overwritten.
            using (XmlWriter xmlWriter = XmlWriter.Create(path, new XmlWriterSettings { OmitXmlDeclaration = omitXmlDeclaration }))
            {
                var ns = new XmlSerializerNamespaces();
                // Passing false lets XmlSerializer emit its default xsi and xsd declarations.
                if (removeDefaultNamespace)
                    ns.Add(String.Empty, String.Empty);
                var serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(xmlWriter, obj, ns);
            }
        }

        /// <summary>
        /// 反序列化一个XML文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path">XML文件路径</param>
        public static T XmlFileDeserialize<T>(string path)
        {
            var xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the document
            // loads.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            // Deserialization starts at the root element through an XmlNodeReader, so T must match
            // that root.
            if (xmlDoc.DocumentElement != null)
                return (T)new XmlSerializer(typeof(T)).Deserialize(new XmlNodeReader(xmlDoc.DocumentElement));
            else
                return default(T);
        }

        /// <summary>
        /// 反序列化XML字符串为对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xmlStr">表示对象的XML字符串</param>
        /// <returns></returns>
        public static T XmlDeserialize<T>(string xmlStr)
            where T : class
        {
            // Malformed XML, or a root that does not match T, makes Deserialize throw
            // InvalidOperationException; the reader is disposed either way.
            using (XmlReader xmlReader = XmlReader.Create(new StringReader(xmlStr), new XmlReaderSettings()))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(xmlReader);
            }
        }
    }
}
