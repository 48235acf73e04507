/*
 * Reads a MARCXML file into nested lists: one list per record element, and in it one two-item
 * array per datafield with the tag and the joined text of its subfields. The XPath queries match
 * elements by local name, so records are found with or without a namespace prefix or default
 * namespace.
 */
using System.Collections.Generic;
using System.Xml;

namespace PS_BIBLIO_Library_C_Sharp
{
    public class MARCXmlParser
    {
        public static List<List<string[]>> ParseXml(string xmlDatei)
        {
            /* Alternative die auch beim Namespace https://www.loc.gov/MARC21/slim funktioniert.
             */
            List<List<string[]>> records = new List<List<string[]>>();

            XmlDocument doc = new XmlDocument();
            doc.Load(xmlDatei);
            string value;

            // XPath-Ausdruck ohne expliziten Namespace-Manager
            XmlNodeList recordNodes = doc.SelectNodes("//*[local-name()='record']");

            foreach (XmlNode record in recordNodes)
            {
                List<string[]> fields = new List<string[]>();

                // XPath-Ausdruck ohne expliziten Namespace-Manager
                XmlNodeList datafieldNodes = record.SelectNodes(".//*[local-name()='datafield']");

                foreach (XmlNode datafield in datafieldNodes)
                {
                    // A datafield without a tag attribute, or a subfield without a code, makes the
                    // indexer return null, and the following Value access throws.
                    string tag = datafield.Attributes["tag"].Value;
                    value = "";

                    // XPath-Ausdruck ohne expliziten Namespace-Manager
                    XmlNodeList subfieldNodes = datafield.SelectNodes(".//*[local-name()='subfield']");

                    foreach (XmlNode subfield in subfieldNodes)
                    {
                        string code = subfield.Attributes["code"].Value;
                        string text = subfield.InnerText;
                        // Example: subfields a = Title and c = Author give the value "$a Title $c
                        // Author ", with a trailing space.
                        value += "$" + code + " " + text + " ";
                    }

                    fields.Add(new string[] { tag, value });
                }

                records.Add(fields);
            }

            return records;
        }

        private static XmlNamespaceManager GetNamespaceManager(XmlDocument doc)
        {
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(doc.NameTable);
            namespaceManager.AddNamespace("ns", "https://www.loc.gov/MARC21/slim");
            return namespaceManager;
        }
    }
}
