/*
 * Holds a mailpiece's height, length and width as decimals behind plain get/set properties. These
 * properties do no checking, so zero, negative or any scale passes through unchanged. The type is
 * partial, and an instance is passed as the DimOuts argument of addBatchItemFull, which hands it
 * straight on to the server call.
 */
using System.Xml.Serialization;

namespace TalveVo
{
    /// <summary>
    /// mailpiece dimensions
    /// </summary>
    /// <component>
    ///     <name>MailpieceDimensions</name>
    ///     <type>DimOutsType</type>
    ///     <description></description>
    /// </component>
    public partial class DimOutsType
    {
        /// <summary>
        /// The backing fields start at 0 when the object is created, so a dimension never set reads
        /// as 0, the same as one set to 0.
        /// </summary>
        private decimal heightField;

        private decimal lengthField;

        private decimal widthField;
   
        /// <component>
        ///     <name>Height</name>
        ///     <type>decimal</type>
        ///     <description></description>
        /// </component>
        public decimal Height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }

        /// <component>
        ///     <name>Length</name>
        ///     <type>decimal</type>
        ///     <description></description>
        /// </component>
        public decimal Length
        {
            get
            {
                return this.lengthField;
            }
            set
            {
                this.lengthField = value;
            }
        }

        /// <component>
        ///     <name>Width</name>
        ///     <type>decimal</type>
        ///     <description></description>
        /// </component>
        public decimal Width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }
    }
}
