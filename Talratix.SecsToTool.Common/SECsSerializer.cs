/*
 * Converts an Equipment model to and from XML text. Serialize writes the model to a file, with the
 * header encoding changed to UTF-8. Deserialize reads a model back from a string, with DTDs
 * prohibited and no external resolver. Both methods turn any failure into InvalidCastException, so
 * the underlying exception is not passed on to callers.
 */
using System;
using Talratix.SecsToTool.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Talratix.SecsToTool.Common
{
    /// <summary>
    /// Serialize Class
    /// </summary>
    public class SECsSerializer
    {
        public void Serialize(Equipment equipment, string filename)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Equipment));

                StringWriter sw = new StringWriter();
                serializer.Serialize(sw, equipment);

                // Passing false overwrites an existing file rather than appending to it.
                StreamWriter swr = new StreamWriter(filename, false);
                
                // StringWriter output declares encoding "utf-16" in the XML header; rewriting it
                // to UTF-8 matches the StreamWriter, which writes UTF-8 by default. Only that first
                // occurrence is rewritten, so the model's own values stay as they are.
                string data = new System.Text.RegularExpressions.Regex("utf-16").Replace(sw.ToString(), "UTF-8", 1);
                
                try
                {
                    swr.WriteLine(data);
                }
                finally
                {
                    // Closing in finally releases the file even when the write throws.
                    swr.Close();
                }
                sw.Close();
            }
            catch
            {
                throw new System.InvalidCastException("Invalid Serialization");
            }
        }

        public Talratix.SecsToTool.ComponentModel.Equipment Deserialize(string data)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Equipment));
                StringReader sr = new StringReader(data);
                XmlReaderSettings settings = new XmlReaderSettings();
                // Any input containing a DTD throws, and the catch below reports it as "Invalid
                // Deserialization".
                settings.DtdProcessing = DtdProcessing.Prohibit;
                // With a null resolver, no external resources are fetched while reading.
                settings.XmlResolver = null;
                XmlReader reader = XmlReader.Create(sr, settings);
                Equipment equipment = (Equipment)serializer.Deserialize(reader);
                reader.Close();
                sr.Close();

                return equipment;
            }
            catch
            {
                throw new System.InvalidCastException("Invalid Deserialization");
            }
        }
    }

}
