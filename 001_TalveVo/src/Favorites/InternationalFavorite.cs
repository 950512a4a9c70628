/*
 * Builds a PILD-format XmlDocument from one Boing favorite item: ToXml creates the root, adds an
 * optional free-form return address, the recipient's manual address, recipient email and phone
 * values, display weight and a Print element. The private helpers read paths under the item
 * through GetItemNode and the boing document's child lookups, and each appends its elements to the
 * node it is given. Children are appended in call order, so the order of the calls in ToXml and
 * AddPrintElement sets the order of elements in the output. Conversion runs one way only; nothing
 * here reads PILD.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace TalveVo.Favorites
{
    /// <summary>
    /// Convert boing formatted favorite into an InternationalFavorite PILD format only.  This does not handle conversions
    /// from PILD to Boing.  
    /// </summary>
    /// <remarks>
    /// The Boing/PILD version needs to match.  Version 1 Boing is Dazzle Favorite version 1 and PILD version 100.
    /// </remarks>
    class InternationalFavorite : Favorite
    {
        public InternationalFavorite(BoingDocument boing, XmlNode item) : base(boing, item) { }

        public override XmlDocument ToXml()
        {
            XmlDocument pild = new XmlDocument();
            XmlNode root = CreateRootAndTypeElements(pild, "PILD");

            bool printEstampedRecipientEmail = false;
            string manuallyEnteredRecipientEmail = string.Empty;
            string manuallyEnteredRecipientPhoneNumber = string.Empty;

            // Presence of the first ordered email node alone sets SendRecipientEmails to 1, even
            // when its text is empty; without it the flag is 0 and the email value stays empty.
            XmlNode email = GetItemNode("Recipient/AddressFields/OrderedEmailAddresses/Address");
            if (email != null)
            {
                printEstampedRecipientEmail = true;
                manuallyEnteredRecipientEmail = email.InnerText;
            }
            XmlNode phoneNode = GetItemNode("Recipient/AddressFields/OrderedPhoneNumbers/Number");
            if (phoneNode != null)
            {
                manuallyEnteredRecipientPhoneNumber = phoneNode.InnerText;
            }
            // When this returns true but the sender has no multiline lines,
            // GetFreeFormReturnAddress yields an empty array and no FreeFormReturnAddress element
            // is written at all.
            if (UseFreeFormReturnAddressElement(boingItem))
            {
                string[] addressLines = GetFreeFormReturnAddress(boingItem);
                if (addressLines.Length > 0)
                {
                    XmlNode returnAddress = AddChild(root, "FreeFormReturnAddress");
                    foreach (string line in addressLines)
                    {
                        AddChildValue(returnAddress, "AddressLine", line);
                    }
                }
            }
            AddIntlAddressFromBoing(root);
            AddChildValue(root, "SendRecipientEmails", (printEstampedRecipientEmail ? 1 : 0));
            AddChildValue(root, "ManuallyEnteredRecipientEmail", manuallyEnteredRecipientEmail);
            AddChildValue(root, "ManuallyEnteredRecipientPhone", manuallyEnteredRecipientPhoneNumber);
            AddDisplayWeightInTenths(root);
            AddPrintElement(root);

            return pild;
        }

        /// <summary>
        /// Collects the text of each Line under Sender/MultilineAddress in document order; returns
        /// an empty array when that node is missing, which callers check through Length.
        /// </summary>
        private string[] GetFreeFormReturnAddress(XmlNode item)
        {
            List<string> list = new List<string>();
            XmlNode freeFormAddress = boing.GetChildNode(item, "Sender/MultilineAddress");
            if (freeFormAddress != null)
            {
                XmlNode[] lines = boing.GetChildNodes(freeFormAddress, "Line");
                foreach (XmlNode line in lines)
                {
                    list.Add(line.InnerText);
                }
            }
            return list.ToArray();
        }

        private void AddIntlAddressFromBoing(XmlNode pild)
        {
            
            //get the recipient address node
            XmlNode adr = GetItemNode("Recipient/AddressFields");
            // ManualAddress is always added, even if no recipient fields are found, so the PILD
            // output always carries the element, possibly with no children.
            XmlNode manual = AddChild(pild, "ManualAddress");

            //get the name
            XmlNode name = boing.GetChildNode(adr, "FullName");
            // FullName takes precedence: when it exists, FirstName and LastName are not read at
            // all; otherwise each of them is written only if present.
            if (name != null)
            {
                AddChildValue(manual, "FullName", name.InnerText);
            }
            else
            {
                name = boing.GetChildNode(adr, "FirstName");
                if (name != null) 
                {
                    AddChildValue(manual, "FirstName", name.InnerText);
                }
                name = boing.GetChildNode(adr, "LastName");
                if (name != null)
                {
                    AddChildValue(manual, "LastName", name.InnerText);
                }
            }
            // company is optional
            name = boing.GetChildNode(adr, "Company");
            if (name != null)
            {
                AddChildValue(manual, "Company", name.InnerText);
            }

         
            // multi-line address(es).  While Boing tells us we should have either MultilineAddress element or
            // Address1 and Address2 element(s).  Some may not.  Goal here is to capture that data and not ignore it
            // nor require it exists.
            name = boing.GetChildNode(adr, "MultilineAddress");
            if (name != null)
            {
                // Lines are joined with CRLF and no trailing separator; for example lines "12 Rue
                // A" and "Apt 3" give "12 Rue A\r\nApt 3".
                XmlNode[] lines = boing.GetChildNodes(name, "Line");
                StringBuilder address = new StringBuilder();
                foreach (XmlNode line in lines) 
                {
                    if (address.Length > 0) 
                    {
                        address.Append("\r\n");
                    }
                    address.Append(line.InnerText); 
                    
                }
                AddChildValue(manual, "MultiLineAddress", address.ToString());
            }

            // Address1 and Address2 are joined the same way, so when both exist and a
            // MultilineAddress also exists, the output gets two MultiLineAddress elements, the
            // multiline one first.
            StringBuilder a1a2 = new StringBuilder();
            XmlNode address1 = boing.GetChildNode(adr, "Address1");
            XmlNode address2 = boing.GetChildNode(adr, "Address2");
            if (address1 != null)
            {
                a1a2.Append(address1.InnerText);
            }
            if (address2 != null)
            {
                if (a1a2.Length > 0) 
                { 
                    a1a2.Append("\r\n"); 
                }
                a1a2.Append(address2.InnerText);
            }
            // If only Address2 exists it is written alone with no leading CRLF, because the
            // separator is added only when the builder already holds text.
            if (a1a2.Length > 0)
            {
                AddChildValue(manual, "MultiLineAddress", a1a2.ToString());
            }

            // city is required, lets check for it right here.
            name = boing.GetChildNode(adr, "City");
            // Although City is described as required, a missing City simply produces no City
            // element; nothing is raised here.
            if (name != null)
            {
                AddChildValue(manual, "City", name.InnerText);
            }
            // PILD has Province
            name = boing.GetChildNode(adr, "State");
            // Boing State fills the PILD Province element; a Province node is only consulted when
            // State is absent.
            if (name == null)
            {
                name = boing.GetChildNode(adr, "Province");  // not in Boing
            }
            if (name != null)
            {
                AddChildValue(manual, "Province", name.InnerText);
            }
            // PILD has PostalCode
            name = boing.GetChildNode(adr, "ZIP");  
            // ZIP is preferred and PostalCode is the fallback, both written as PostalCode.
            if (name == null)
            {
                name = boing.GetChildNode(adr, "PostalCode");  // not in Boing
            }
            if (name != null)
            {
                AddChildValue(manual, "PostalCode", name.InnerText);
            }

            // country is required
            name = boing.GetChildNode(adr, "Country");
            // As with City, a missing Country leaves out the Country element without any error.
            if (name != null)
            {
                AddChildValue(manual, "Country", name.InnerText);
            }
        }

        // create Print element and its child elements
        private XmlNode AddPrintElement(XmlNode pild)
        {
            XmlNode printNode = AddChild(pild, "Print");

            // find values from boing markup
            bool hidePostageAmount = false;
            string declaredValue = "0.00";
            string otherContentsInfo = string.Empty;

            // Only the existence of HidePostageAmount is tested, not its text, so a node
            // containing "false" still selects indicium type 5.
            XmlNode boingNode = GetItemNode("HidePostageAmount");
            if (boingNode != null)
            { // if exists (not necessarily hidden)
                hidePostageAmount = true;
            }
            boingNode = GetItemNode("CustomsInfo/DeclaredValue");
            if (boingNode != null)
            {
                // DeclaredValue text is copied unparsed, defaulting to "0.00", and the same string
                // feeds both DeclaredValue and DeclaredContentValue.
                declaredValue = boingNode.InnerText;
            }
            boingNode = GetItemNode("CustomsInfo/OtherContentsInfo");
            if (boingNode != null)
            {
                otherContentsInfo = boingNode.InnerText;
            }

            // values are hard-coded since intl is only postage stamps and type
            AddChildValue(printNode, "IndiciumType", (hidePostageAmount ? 5 : 4));
            AddChildValue(printNode, "DeclaredValue", declaredValue);
            AddChildValue(printNode, "DeclaredContentValue", declaredValue);
            AddChildValue(printNode, "IsAddressFreeForm", true);
            // These helpers each append their own children under Print, so moving a call changes
            // where its elements appear in the output.
            AddMailedFrom(printNode);
            AddSenderElement(printNode);
            AddWeightElements(printNode);
            AddOrderInfo(printNode);
            AddMailClass(printNode);
            AddChildValue(printNode, "Comments", otherContentsInfo);

            boingNode = GetItemNode("Services/DALTEDORInsurance");
            decimal insuranceAmount;
            // When GetDecimalAmount returns false, DALTEDORInsuredAmount is left out entirely
            // rather than written as 0.
            if (GetDecimalAmount(boingNode, out insuranceAmount))
            { // if exists and decimal
                AddChildValue(printNode, "DALTEDORInsuredAmount", insuranceAmount);
            }

            return printNode;
        }

        /// <summary>
        /// Writes the mail class group only for a known class; with MAIL_CLASS_UNKNOWN none of
        /// MailClass, FlatRate, FormFactor, IsLarge or IsSmall appears.
        /// </summary>
        private void AddMailClass(XmlNode print)
        {
            MailClass mailClass;
            Mailpiece mailpiece;
            bool isFlatRate, isLarge, isSmall, isLegalSize;
            MailClassFromBoing(out mailClass, out mailpiece, out isFlatRate, out isLarge, out isSmall, out isLegalSize);

            if (mailClass == MailClass.MAIL_CLASS_UNKNOWN) { return; }

            AddChildValue(print, "MailClass", (int)mailClass);
            AddChildValue(print, "FlatRate", isFlatRate);
            AddChildValue(print, "FormFactor", mailpiece.EnumValue);
            AddChildValue(print, "IsLarge", isLarge);
            AddChildValue(print, "IsSmall", isSmall);
            // IsLegalSize is emitted only when true, unlike the other flags, which are written as
            // either value.
            if (isLegalSize) { AddChildValue(print, "IsLegalSize", isLegalSize); }
        }

        /// <summary>
        /// GlobalMailService wins when present: its text is mapped to an InternationalService and
        /// then to both class and mailpiece in one call. Otherwise MailClass and Mailpiece are read
        /// independently, so either may be found without the other; a missing MailClass leaves
        /// MAIL_CLASS_UNKNOWN and a missing Mailpiece leaves the freshly constructed default.
        /// </summary>
        private void MailClassFromBoing(out MailClass mailClass, out Mailpiece mailpiece, out bool isFlatRate, out bool isLarge, out bool isSmall, out bool isLegalSize)
        {
            mailClass = MailClass.MAIL_CLASS_UNKNOWN;
            mailpiece = new Mailpiece();
            XmlNode mailClassNode = GetItemNode("GlobalMailService");
            if (mailClassNode != null)
            {
                InternationalService intlService = BoingDocument.GetInternationalService(mailClassNode.InnerText);
                SmuiApi.InternationalServiceToMailClassMailpiece(intlService, out mailClass, out mailpiece);
            }
            else
            {
                mailClassNode = GetItemNode("MailClass");
                if (mailClassNode != null) { mailClass = BoingDocument.GetMailClass(mailClassNode.InnerText); }
                mailClassNode = GetItemNode("Mailpiece");
                if (mailClassNode != null)
                { BoingDocument.Mailpieces.TryGetEnumValueForExternalName(mailClassNode.InnerText, out mailpiece); }
            }
            // All four size and rate flags come from whatever mailpiece was settled on above,
            // including the default one when no node was found.
            isFlatRate = mailpiece.IsFlatRate();
            isLarge = mailpiece.IsLarge();
            isSmall = mailpiece.IsSmall();
            isLegalSize = mailpiece.IsLegalSize();
        }

        // if Boing.Sender.MultilineAddress has content, then UseFreeformReturnAddressElement is true
        // if Boing.Sender has some text, we say no, else Boing.Sender is empty so we mirror,
        // if Sender empty and to Return, return will be empty, but we use returnAddress so alert fields will save
        private bool UseFreeFormReturnAddressElement(XmlNode item)
        {
            // A sender multiline address with content forces the free-form element; else any
            // return address fields turn it off; with neither, it falls back to true.
            if (HasContent(item, "Sender/MultilineAddress")) { return true; }  // note different nodes
            if (HasReturnAddressFields(item)) { return false; }
            return true;
        }

        // convert to PILD Sender element for IF- intl version of FF
        private XmlNode AddSenderElement(XmlNode parent)
        {
            string fullName = string.Empty;
            string firstName = string.Empty;
            string lastName = string.Empty;
            string companyName = string.Empty;
            string address1 = string.Empty;
            string address2 = string.Empty;
            string city = string.Empty;
            string state = string.Empty;
            string zip = string.Empty;
            string phoneNum = string.Empty;
            // All fields start as empty strings, so when Sender is missing every PILD Sender child
            // is still written, each with an empty value.
            XmlNode boingSender = GetItemNode("Sender");
            if (boingSender != null)
            {
                fullName = boing.GetChildString(boingSender, "FullName");
                firstName = boing.GetChildString(boingSender, "FirstName");
                lastName = boing.GetChildString(boingSender, "LastName");
                companyName = boing.GetChildString(boingSender, "Company");
                address1 = boing.GetChildString(boingSender, "Address1");
                address2 = boing.GetChildString(boingSender, "Address2");
                city = boing.GetChildString(boingSender, "City");
                state = boing.GetChildString(boingSender, "State");
                zip = boing.GetChildString(boingSender, "ZIP");
                // The phone is read through a nested path below Sender, not from a direct child.
                phoneNum = boing.GetChildString(boingSender, "OrderedPhoneNumbers/Number");
            }
            XmlNode pildSender = AddChild(parent, "Sender");
            //add first and last name
            if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(lastName)
                && !string.IsNullOrEmpty(fullName))
            {
                SplitName(fullName, out firstName, out lastName);
            }
            AddChildValue(pildSender, "FirstName", firstName);
            AddChildValue(pildSender, "LastName", lastName);
            AddChildValue(pildSender, "Company", companyName);
            // Boing Address1 and Address2 map to PILD Street1 and Street2.
            AddChildValue(pildSender, "Street1", address1);
            AddChildValue(pildSender, "Street2", address2);
            AddChildValue(pildSender, "City", city);
            AddChildValue(pildSender, "State", state);
            AddChildValue(pildSender, "ZIP", zip);
            AddChildValue(pildSender, "Phone", phoneNum);

            return pildSender;
        }

        /// <summary>
        /// Returns true only for a present, non-empty, parseable value above zero. For example
        /// "12.50" gives true with 12.50, while "0", "-3", "false" or "abc" give false; on false
        /// the amount is 0 where parsing fails and the parsed value otherwise.
        /// </summary>
        private bool GetDecimalAmount(XmlNode node, out decimal amount)
        {
            amount = 0.0m;
            if (node != null
                && !string.IsNullOrEmpty(node.InnerText)
                && node.InnerText != "false"
                && decimal.TryParse(node.InnerText, out amount)
                && amount > 0.0m)
            {
                return true;
            }
            return false;
        }
    }
}
