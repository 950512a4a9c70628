/*
 * Helpers for building and reading XML nodes: adding element children with an optional namespace,
 * writing typed values as XML text, reading node values as strings or bools, and re-indenting a
 * whole document through an identity XSLT. Every add path goes through the protected
 * AddChild(parent, name, ns). Value writers pass their values through TypeToString, so numbers,
 * booleans and dates use XmlConvert's invariant formats. The two-argument AddChild and
 * AddChildValue are virtual, and a subclass can override them to supply a namespace; SetValue
 * creates missing children through that virtual AddChild.
 */
namespace TalveVo
{
    #region Using Directives

    using System;
    using System.Xml;
    using System.Xml.XPath;

    #endregion Using Directives

    public partial class XmlProcessing
    {
        protected XmlNode AddChild(XmlNode parentNode, string name, string ns)
        {

            // The parent must be a node inside a document: an XmlDocument's own OwnerDocument is
            // null, so passing the document itself fails here.
            XmlNode node = parentNode.OwnerDocument.CreateNode( XmlNodeType.Element, name, ns );

            // The new element is appended as the last child, so two calls with the same name give
            // two sibling elements rather than replacing the first.
            parentNode.AppendChild(node);

            return node;
        }

        public virtual XmlNode AddChild(XmlNode parent, string name)
        {
            // An empty namespace URI creates an element with no namespace.
            return AddChild(parent, name, "");
        }

        public virtual XmlNode AddChildValue(XmlNode parent, string name, object value)
        {
            return AddChildValue( parent, name, "", value );
        }

        /// <summary>
        /// The value is written into the node just added, as SetValue writes it.
        /// </summary>
        protected XmlNode AddChildValue(XmlNode parent, string name, string ns, object value)
        {
            XmlNode node = AddChild(parent, name, ns);

            // TypeToString sets the text: true becomes "true", 3.5 becomes "3.5", and null becomes
            // an empty element.
            node.InnerText = TypeToString(value);

            return node;
        }

        public XPathNodeIterator Select(XmlNode node, string xpath)
        {
            XPathNavigator nav = node.CreateNavigator();
            // The navigator carries no namespace manager, so prefixed names in the expression
            // cannot be resolved when it is selected.
            XPathExpression exp = nav.Compile(xpath);

            return nav.Select(exp);
        }

        /// <summary>
        /// Returns true if the node exists and its value is non-empty
        /// </summary>
        public bool NodeHasValue(XmlNode node)
        {
            // An element's Value is null, and null differs from string.Empty, so any existing
            // element counts as having a value; only attributes or text nodes holding "" give
            // false.
            return ((node != null) && (node.Value != string.Empty));
        }

        /// <summary>
        /// Returns the node's value as a string
        /// </summary>
        public string GetStringValue(XmlNode node)
        {
            string s = string.Empty;

            if (node != null)
            {
                // Elements have a null Value, so their InnerText is used instead; attributes and
                // text nodes return Value directly.
                s = node.Value != null ? node.Value : node.InnerText;
            }

            return s;
        }

        /// <summary>
        /// Returns the node's value as a bool, or false if there's an error
        /// </summary>
        public bool GetBoolValue(XmlNode node)
        {
            bool value;

            // bool.TryParse accepts "true" or "False" in any case, but "1" or "yes" fail and yield
            // false.
            if (!bool.TryParse(this.GetStringValue(node), out value)) 
                value = false;

            return value;
        }

        /// <summary>
        /// Returns the child node's value as a string
        /// </summary>
        public string GetValue(XmlNode parent, string name)
        {
            return this.GetValue(parent, name, string.Empty);
        }

        public string GetValue(XmlNode parent, string name, string defaultValue)
        {
            // Without a namespace manager, an unprefixed name matches only children in no
            // namespace, and the first match is taken.
            XmlNode node = parent.SelectSingleNode(name);
            if (node == null)
            {
                return defaultValue;
            }
            else
            {
                // A missing child gives defaultValue, but a child that is present and empty gives
                // "", not the default.
                return GetStringValue(node);
            }

        }

        protected bool GetValue(XmlNode parent, string name, bool defaultValue)
        {
            XmlNode node = parent.SelectSingleNode(name);
            if (node == null)
            {
                return defaultValue;
            }
            else
            {
                // A child that is present but unparseable gives false even when defaultValue is
                // true.
                return GetBoolValue(node);
            }
        }

        protected XmlNode SetAttributeValue(XmlNode node, string attributeName,
                                                  object attributeValue)
        {
            // On an attribute the attributeName argument is not used; attributeValue must be a
            // string or null because of the cast.
            if (node is XmlAttribute)
                ((XmlAttribute) node).Value = (string)attributeValue;
            else
            {
               // Any node that is neither an attribute nor an element fails this cast.
               XmlElement element = (XmlElement) node;
               element.SetAttribute( attributeName, (string)attributeValue );
            }

            return node;
        }

        public XmlNode SetValue(XmlNode parent, string name, object value)
        {
           // The first child matching the XPath name is used and must be an element; a missing
           // child is created through the virtual AddChild.
           XmlElement node = (XmlElement)parent.SelectSingleNode(name);
           
           if (node == null)
            {
                node = (XmlElement)AddChild(parent, name);
            }

            // Setting InnerText replaces all existing content, including any child elements.
            node.InnerText = TypeToString(value);

            return node;
        }

        public void SetValues(XmlNode parent, string[] names, string[] values)
        {
            // The loop runs over names, so values must have at least as many entries.
            for (int i = 0; i < names.Length; ++i)
            {
                SetValue(parent, names[i], values[i]);
            }
        }

        public void SetValues(XmlNode parent, string[] names, bool[] values)
        {
            for (int i = 0; i < names.Length; ++i)
            {
                // Each bool is written as "true" or "false" via TypeToString.
                SetValue(parent, names[i], values[i]);
            }
        }

        public void SetValues(XmlNode parent, string[] names, byte[] values)
        {
            for (int i = 0; i < names.Length; ++i)
            {
                // Each byte is written as decimal digits, for example 255 becomes "255".
                SetValue(parent, names[i], values[i]);
            }
        }

        protected void SetValues(XmlNode parent, string[] names, int[] values)
        {
            for (int i = 0; i < names.Length; ++i)
            {
                SetValue(parent, names[i], values[i]);
            }
        }

        protected void SetValues(XmlNode parent, string[] names, float[] values)
        {
            for (int i = 0; i < names.Length; ++i)
            {
                SetValue(parent, names[i], values[i]);
            }
        }

        #region Pretty Printing...

        public static string PrettyPrint(XmlDocument xmlDoc)
        {
            // Binding the stylesheet's xsl prefix to the XSLT namespace makes its elements XSLT
            // instructions; any other ns would leave them as plain elements.
            return PrettyPrint(xmlDoc, "http://www.w3.org/1999/XSL/Transform");
        }


        public static string PrettyPrint(XmlDocument xmlDoc, string ns)
        {
            // The single identity template copies every node and attribute unchanged; only
            // indentation is added, and the XML declaration is left out of the output.
            string tmpStyleSheet = @"<xsl:stylesheet version=""1.0"" xmlns:xsl="""
                        + ns + @"""><xsl:output omit-xml-declaration=""yes"" indent=""yes"" encoding=""utf-8""/>"
                        + @"<xsl:template match=""node()|@*""><xsl:copy><xsl:apply-templates select=""node()|@*""/></xsl:copy>"
                        + @"</xsl:template></xsl:stylesheet>";

            System.IO.MemoryStream mStream = new System.IO.MemoryStream();

            byte[] bEncoded = System.Text.Encoding.Unicode.GetBytes(tmpStyleSheet);
            XmlReader reader = new XmlTextReader( new System.IO.MemoryStream( bEncoded));
            XmlDocument xslt = new XmlDocument();
            xslt.Load(reader);

            System.Xml.Xsl.XslTransform transform = new System.Xml.Xsl.XslTransform();
            transform.Load(xslt,null,null);

            // Output is written as UTF-8 bytes without a byte-order mark and decoded below with the
            // same encoding, so the two must be changed together.
            XmlTextWriter writer = new XmlTextWriter(mStream, new System.Text.UTF8Encoding(false));
            transform.Transform(xmlDoc, null, writer, null);

            return System.Text.Encoding.UTF8.GetString(mStream.ToArray());
        }
        #endregion Pretty Printing...

        /// <summary>
        /// Convert object into a string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>Option value of object as string</returns>
        public static string TypeToString(object value)
        {
            if (value == null)
                return "";

            // An enum reports its underlying type code, so an Int32-based enum value is written as
            // its number, for example "2", not its name.
            switch(Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean:
                    return XmlConvert.ToString((bool) value);

                case TypeCode.Char:
                    return XmlConvert.ToString((char) value);

                case TypeCode.Byte:
                    return XmlConvert.ToString((byte) value);

                case TypeCode.DateTime:
                    // KDateFormat writes seven fractional-second digits and the offset, such as
                    // "+02:00".
                    return XmlConvert.ToString((DateTime) value, KDateFormat);

                case TypeCode.Decimal:
                    return XmlConvert.ToString((decimal) value);

                case TypeCode.Double:
                    return XmlConvert.ToString((double) value);

                case TypeCode.Int16:
                    return XmlConvert.ToString((short) value);

                case TypeCode.Int32:
                    return XmlConvert.ToString((int) value);

                case TypeCode.Int64:
                    return XmlConvert.ToString((long) value);

                // Object-coded values, such as class instances, leave the switch and use ToString
                // below.
                case TypeCode.Object:
                    break;

                case TypeCode.SByte:
                    return XmlConvert.ToString((sbyte) value);

                case TypeCode.Single:
                    return XmlConvert.ToString((float) value);

                case TypeCode.String:
                    return (string) value;

                case TypeCode.UInt16:
                    return XmlConvert.ToString((ushort) value);

                case TypeCode.UInt32:
                    return XmlConvert.ToString((uint) value);

                case TypeCode.UInt64:
                    return XmlConvert.ToString((ulong) value);

                // DBNull becomes an empty string; Empty cannot occur here because null was handled
                // above.
                case TypeCode.DBNull:
                case TypeCode.Empty:
                default:
                    return String.Empty;
            }
            // Only the Object case reaches this line.
            return value.ToString();
        }

        #region Member Variables
        
        /// <summary>
        /// Format for date time value.
        /// </summary>
        protected const string KDateFormat = "yyyy-MM-dd'T'HH:mm:ss.fffffffzzz";
        
        #endregion Member Variables
    }

}
