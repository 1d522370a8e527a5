/*
 * Lets a StringWriter report a chosen encoding, which XmlWriter then writes in the XML
 * declaration.
 */
using System.IO;
using System.Text;

namespace IXTEREN.Util
{
    public sealed class StringWriterWithEncoding : StringWriter
    {
        private readonly Encoding encoding;

        public override Encoding Encoding { get { return encoding; } }

        public StringWriterWithEncoding(Encoding pEncoding) { encoding = pEncoding; }
    }
}
