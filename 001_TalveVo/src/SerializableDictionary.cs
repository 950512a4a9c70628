/*
 * Extends Dictionary so that XmlSerializer can read and write it. Each entry becomes
 * <Item><Key>…</Key><Value>…</Value></Item>, with the key and the value each written by an
 * XmlSerializer for its own type. ReadXml follows WriteXml step by step, and Clone copies the
 * entries into a new instance.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace TalveVo {
  [XmlRoot("dictionary")]
  public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable, System.ICloneable {

    #region IXmlSerializable Members

    System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema() {
      return null;
    }

    public virtual void ReadXml(System.Xml.XmlReader reader) {
      XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
      XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

      // An empty element such as <dictionary/> has no end tag, so after moving past it the method
      // returns with nothing added.
      bool wasEmpty = reader.IsEmptyElement;
      reader.Read();

      if(wasEmpty)
        return;

      // Entries are added to what the dictionary already holds, and a key already present makes
      // Add throw. MoveToContent skips whitespace, so this check sees the wrapper's end tag.
      while(reader.NodeType != System.Xml.XmlNodeType.EndElement) {
        reader.ReadStartElement("Item");

        reader.ReadStartElement("Key");
        TKey key = (TKey)keySerializer.Deserialize(reader);
        reader.ReadEndElement();

        reader.ReadStartElement("Value");
        TValue value = (TValue)valueSerializer.Deserialize(reader);
        reader.ReadEndElement();

        this.Add(key, value);

        reader.ReadEndElement();
        reader.MoveToContent();
      }
      reader.ReadEndElement();
    }

    public virtual void WriteXml(System.Xml.XmlWriter writer) {
      XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
      XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

      foreach(TKey key in this.Keys) {
        writer.WriteStartElement("Item");

        writer.WriteStartElement("Key");
        keySerializer.Serialize(writer, key);
        writer.WriteEndElement();

        writer.WriteStartElement("Value");
        TValue value = this[key];
        valueSerializer.Serialize(writer, value);
        writer.WriteEndElement();

        writer.WriteEndElement();
      }
    }

    #endregion

    /// <summary>
    /// Keys and values are copied as they are, so reference-type values end up shared between the
    /// two dictionaries.
    /// </summary>
    public virtual object Clone() {
      SerializableDictionary<TKey, TValue> clone = new SerializableDictionary<TKey, TValue>();
      foreach(TKey key in this.Keys) {
        clone.Add(key, this[key]);
      }
      return clone;
    }
  }
}
