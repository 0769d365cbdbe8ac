// The wider pharmacy system's StringWriter that reports the encoding it is given, so an XML declaration written through it names that encoding.
using System.IO;
using System.Text;

namespace GARLADOR
{
    public class StringWriterWithEncoding : StringWriter
    {
        private readonly Encoding encoding;

        public StringWriterWithEncoding(StringBuilder sb, Encoding encoding) : base(sb)
        {
            this.encoding = encoding;
        }

        public override Encoding Encoding
        {
            get { return encoding; }
        }
    }
}
