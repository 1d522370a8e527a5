/*
 * Converts objects to and from XML text with XmlSerializer and re-indents XML documents. The
 * overloads without an encoding pass UTF-16 to the ones that take one. Serializar writes through
 * StringWriterWithEncoding, and SerializarOmitXml writes through an XmlWriter set up for
 * indentation and the declaration. Deserializar escapes stray ampersands with
 * RemoveCaracterEspecial before parsing, and readers and writers are closed in finally blocks.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace IXTEREN.Util
{
    public class XmlUtil
    {
        public static string Serializar<T>(T objeto)
        {
            return Serializar(objeto, Encoding.GetEncoding("UTF-16"));
        }

        public static string Serializar<T>(T objeto, Encoding pEncoding)
        {
            //Cria o Serializador do objeto
            XmlSerializer serializador = new XmlSerializer(typeof(T));
            StringWriterWithEncoding tw = new StringWriterWithEncoding(pEncoding);
             

            try
            {
                serializador.Serialize(tw, objeto);
                return tw.ToString();
            }
            finally
            {
                tw.Close();
            }

        }

        public static string Serializar<T>(T objeto, bool OmitXmlDeclaration, bool Identar)
        {
            // This overload honours OmitXmlDeclaration and Identar by forwarding to
            // SerializarOmitXml.
            return SerializarOmitXml<T>(objeto, Encoding.GetEncoding("UTF-16"), OmitXmlDeclaration, Identar);
        }

        public static string SerializarOmitXml<T>(T objeto, Encoding pEncoding, bool OmitXmlDeclaration, bool Identar)
        {
            //Cria o Serializador do objeto
            XmlSerializer serializador = new XmlSerializer(typeof(T));
            XmlWriterSettings settingsxml = new XmlWriterSettings();             
            StringWriter tw = new StringWriter();
            
            try
            {
                settingsxml.Encoding = pEncoding;
                settingsxml.Indent = Identar;
                settingsxml.OmitXmlDeclaration = OmitXmlDeclaration;

                using (tw = new StringWriter())
                {
                    // Disposing the XmlWriter before ToString flushes its buffered output into tw;
                    // reading tw inside the inner using could return incomplete XML.
                    using (XmlWriter writer = XmlWriter.Create(tw, settingsxml))
                    {
                        serializador.Serialize(writer, objeto);
                    }
                    
                    return tw.ToString();
                }
                
            }
            finally
            {
                tw.Close();
            }

        }

        public static T Deserializar<T>(string xml)
        {
            // Bare & characters are escaped before parsing; entities already escaped, such as &amp;,
            // are kept as they are.
            xml = RemoveCaracterEspecial(xml);
            //Transforma o XML de entrada em um serializador
            StringReader tr = new StringReader(xml);
            //Cria o Serializador do objeto
            XmlSerializer serializador = new XmlSerializer(typeof(T));

            // Exceptions from Deserialize reach the caller after the reader is closed.
            try
            {
                //Retorna o objeto resultante
                return (T)serializador.Deserialize(tr);
            }
            finally
            {
                tr.Close();
            }

        }

        public static string IdentarXml(string pXml)
        {
            return IdentarXml(pXml, Encoding.GetEncoding("UTF-16"));
        }

        public static string IdentarXml(string pXml, Encoding pEncoding)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the document are not
            // fetched while loading.
            doc.XmlResolver = null;
            doc.LoadXml(pXml);
            return IdentarXml(doc, pEncoding);
        }

        public static string IdentarXml(XmlDocument pXmlDoc)
        {
            return IdentarXml(pXmlDoc, Encoding.GetEncoding("UTF-16"));
        }

        public static string IdentarXml(XmlDocument pXmlDoc, Encoding pEncoding)
        {
            StringWriterWithEncoding sw = new StringWriterWithEncoding(pEncoding);
            XmlTextWriter xw = new XmlTextWriter(sw);
            // Indented formatting puts each element on its own indented line.
            xw.Formatting = Formatting.Indented;
            pXmlDoc.Save(xw);
            return sw.ToString();
        }

        /// <summary>
        /// The negative lookahead keeps the five predefined entities and decimal or hexadecimal
        /// character references, and escapes any other &amp;: "a &amp; b &amp;amp; c &amp;#38;
        /// &amp;nbsp;" becomes "a &amp;amp; b &amp;amp; c &amp;#38; &amp;amp;nbsp;".
        /// </summary>
        private static string RemoveCaracterEspecial(string xml) {
            return Regex.Replace(xml, @"&(?!(?:amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)", "&amp;");
        }

    }
}
