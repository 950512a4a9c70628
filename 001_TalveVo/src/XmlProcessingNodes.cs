namespace TalveVo
{
    using System.Xml;

    public partial class XmlProcessing
    {
        /// <summary>
        /// Normalizes a token such as an order ID for comparison: trimmed, upper case, null as
        /// empty, so order IDs compare without regard to case.
        /// </summary>
        public static string ToToken(string value)
        {
            return value == null ? string.Empty : value.Trim().ToUpperInvariant();
        }

        /// <summary>
        /// Appends a copy of a node from another document to parent. A null child adds nothing.
        /// </summary>
        public XmlNode ImportChild(XmlNode parent, XmlNode child)
        {
            if (child == null)
                return null;
            return parent.AppendChild(parent.OwnerDocument.ImportNode(child, true));
        }
    }
}
