/*
 * Stores string-to-string pairs that serialize as XML Item elements carrying Key and Value
 * attributes, renaming two older flat rate box names to their medium box names on read. ReadXml
 * consumes the wrapper element itself, WriteXml emits only the Item children, and Clone copies
 * each pair into a new map.
 */
namespace TalveVo {
    using System;
    using System.Xml.Serialization;
    using System.Xml;
    
    public class StringMap : SerializableDictionary<string, string>, ICloneable {
        public override void ReadXml(System.Xml.XmlReader reader) {
            // Captured before Read moves past the start tag, because an empty wrapper has no end
            // element to consume.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
                return;

            // Each child is expected to carry both attributes; a missing one yields null, and the
            // CompareTo call then throws.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement) {
                string key = reader["Key"];
                string value = reader["Value"];
                // For legacy data compatibility
                const string USPS_FROM = "USPS Flat Rate Priority Mail Box";
                const string USPS_TO = "USPS Medium Flat Rate Priority Mail Box";
                // Keys and values are checked separately, so either side of a pair can be renamed
                // on its own.
                if (key.CompareTo(USPS_FROM) == 0)
                    key = USPS_TO;
                if (key.CompareTo("Priority Mail International Flat Rate Box") == 0)
                    key = "Priority Mail International Medium Flat Rate Box";
                if (value.CompareTo(USPS_FROM) == 0)
                    value = USPS_TO;
                if (value.CompareTo("Priority Mail International Flat Rate Box") == 0)
                    value = "Priority Mail International Medium Flat Rate Box";
                Add(key, value);
                reader.Read();
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// The enclosing start and end tags are left to the caller.
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter writer) {
            foreach (string key in this.Keys) {
                writer.WriteStartElement("Item");
                writer.WriteAttributeString("Key", key);
                writer.WriteAttributeString("Value", this[key]);
                writer.WriteEndElement();
            }
        }

        public override object Clone() {
            StringMap c = new StringMap();
            foreach (string key in this.Keys)
                c.Add(key, this[key]);
            return c;
        }
    }
}
