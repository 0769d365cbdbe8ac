// Writes an object of the SCRIPT XML model (GARLADOR.DaldeVio.Classes) as indented XML text.
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace GARLADOR.DaldeVio
{
    public class ObjectXMLSerializer<T>
    {
        static readonly XmlSerializer serializer = new XmlSerializer(typeof(T));

        /// <summary>
        /// Serializes obj as UTF-8 XML, indented, one element a line, lines ending "\r\n"; null
        /// members are left out. The XML Schema instance declarations that XmlSerializer puts on the
        /// root are taken out, leaving their spaces ("Message   Type=..."), which the message
        /// builders replace by the SCRIPT namespace, version and release.
        /// </summary>
        public static string SaveToXMLFormat(T obj)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "  ";
            settings.NewLineChars = "\r\n";
            using (XmlWriter writer = XmlWriter.Create(new StringWriterWithEncoding(sb, Encoding.UTF8), settings))
            {
                serializer.Serialize(writer, obj);
            }
            return sb.ToString()
                .Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", "")
                .Replace("xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", "");
        }
    }
}
