/*
 * Writes the PSLD favorite document for a domestic package item. ToXml creates the root, writes
 * the memo, the recipient e-mail flags and the display weight, and then builds a Print element.
 * Print holds the indicium type, a Rate with mailpiece, class, destination ZIP, dimensions,
 * weights and services, an optional return-address graphic, the recipients, the return address and
 * the order info. Elements appear in the order of these calls.
 */
using System;
using System.Xml;

namespace TalveVo.Favorites
{
	/// <summary>
	/// Used to describe packages type favorites.
	/// </summary>
	internal class PackagesFavorite : Favorite
    {
        #region Constructors
        public PackagesFavorite(BoingDocument boing, XmlNode item)
            : base(boing, item)
        {
        }
        #endregion // Constructors
        
        #region Subclass workers & helpers

      /// <summary>
      /// SendRecipientEmails becomes true when the address node merely exists, even if its text is
      /// empty.
      /// </summary>
      public override XmlDocument ToXml()
      {
         XmlDocument doc = new XmlDocument();
         XmlNode psld = this.CreateRootAndTypeElements(doc, "PSLD");

         bool sendRecipientEmails = false;
         XmlNode node = GetItemNode("Recipient/AddressFields/OrderedEmailAddresses/Address");
         string manuallyEnteredRecipientEmail = "";
         if (node != null)
         {
            manuallyEnteredRecipientEmail = node.InnerText;
            sendRecipientEmails = true;
         }

         node = GetItemNode("PrintedMemo");
         string memo = "";
         if (node != null)
         {
            memo = node.InnerText;
         }

		 // Memo and the e-mail value are always written, as "" when the item lacks them.
		 AddChildValue(psld, "Memo", memo);
         AddChildValue(psld, "SendRecipientEmails", sendRecipientEmails);
         AddChildValue(psld, "ManuallyEnteredRecipientEmail", manuallyEnteredRecipientEmail);

         this.AddDisplayWeightInTenths(psld);
         this.AddPrintElement(psld);
         return doc;
      }

		/// <summary>
		/// The HidePostageAmount node's presence alone, whatever its text, selects indicium type 5
		/// rather than 4.
		/// </summary>
		private XmlNode AddPrintElement(XmlNode psld)
		{
			XmlNode print = this.AddChild(psld, "Print");

			bool hidePostageAmount = false;
			string artwork = string.Empty;

			XmlNode node = this.GetItemNode("HidePostageAmount");
			if (node != null)
				hidePostageAmount = true;

			// A graphic on the item takes precedence over the document-level Layout/Desired/Style
			// setting.
			node = this.GetItemNode("LayoutStyle/ReturnAddressGraphic");
			if (node != null)
			{
				artwork = node.InnerText;
			}
			else
			{
				node = this.boing.GetChildNode("Layout/Desired/Style/ReturnAddressGraphic");
				if (node != null)
					artwork = node.InnerText;
			}

			AddChildValue(print, "IndiciumType", hidePostageAmount ? 5 : 4);

			this.AddMailedFrom(print);

			this.AddRateElement(print);

			// The Layout element is written only for a non-empty graphic.
			if (!string.IsNullOrEmpty(artwork))
			{
				XmlNode layout = this.AddChild(print, "Layout");
				AddChildValue(layout, "ReturnAddressGraphic", artwork);
			}

			this.AddRecipients(print);
			this.AddReturnAddress(print);

			this.AddOrderInfo(print);

			return print;
		}

		/// <summary>
		/// Rate is always created, and Services is always added under it even when no values exist.
		/// </summary>
		private void AddRateElement(XmlNode print)
		{
			XmlNode rate = this.AddChild(print, "Rate");

			XmlNode mailpiece = this.GetItemNode("Mailpiece");
			if (mailpiece != null)
			{
				Mailpiece model;
				// The external mailpiece name is mapped to a Mailpiece. An entry in
				// MailpieceExternalValues for that Mailpiece overrides its EnumValue.
				BoingDocument.Mailpieces.TryGetEnumValueForExternalName(mailpiece.InnerText, out model);

				int mailpieceValue = model.EnumValue;

				if (MailpieceExternalValues.ContainsKey(model))
					mailpieceValue = MailpieceExternalValues[model];

				AddChildValue(rate, "Mailpiece", mailpieceValue);
			
			}

			XmlNode mailClass = this.GetItemNode("MailClass");
			if (mailClass != null)
				AddChildValue(rate, "MailClass", (int)BoingDocument.GetMailClass(mailClass.InnerText));

         XmlNode wrappedNode = GetItemNode("Recipient/AddressFields/ZIP");
			if (wrappedNode != null)
				AddChildValue(rate, "DestinationZIP", wrappedNode.InnerText);

			wrappedNode = GetItemNode("PackageDimensions");
			if (wrappedNode != null)
			{
				XmlAttributeCollection attributes = wrappedNode.Attributes;

				// Dimensions are read as attributes in the boing document's default namespace and
				// copied as text; a missing attribute is skipped.
				wrappedNode = attributes.GetNamedItem("Length", boing.nsMgr.DefaultNamespace);
				if (wrappedNode != null)
					AddChildValue(rate, "Length", wrappedNode.InnerText);

                wrappedNode = attributes.GetNamedItem("Width", boing.nsMgr.DefaultNamespace);
                if (wrappedNode != null)
					AddChildValue(rate, "Width", wrappedNode.InnerText);

                wrappedNode = attributes.GetNamedItem("Height", boing.nsMgr.DefaultNamespace);
                if (wrappedNode != null)
					AddChildValue(rate, "Height", wrappedNode.InnerText);
			}

			this.AddWeightElements(rate);

			this.AddServicesElement(rate);
		}

		/// <summary>
		/// Delivery and signature confirmation are written only when the text is "true", ignoring
		/// case and surrounding whitespace.
		/// </summary>
		private void AddServicesElement(XmlNode rate)
		{
			XmlNode services = this.AddChild(rate, "Services");

			XmlNode wrappedNode = this.GetItemNode("Services/DeliveryConfirmation");
			if (wrappedNode != null)
			{
				string value = wrappedNode.InnerText.ToLower().Trim();
				if (value == "true")
					AddChildValue(services, "DeliveryConfirmation", "true");
			}

			wrappedNode = this.GetItemNode("Services/SignatureConfirmation");
			if (wrappedNode != null)
			{
				string value = wrappedNode.InnerText.ToLower().Trim();
				if (value == "true")
					AddChildValue(services, "SignatureConfirmation", "true");
			}

			wrappedNode = this.GetItemNode("Services/ReturnReceipt");
			if (wrappedNode != null)
			{
				// Any text other than exactly "false", including empty text, writes true. The
				// element is added to rate rather than to services.
				if (string.IsNullOrEmpty(wrappedNode.InnerText)
						|| wrappedNode.InnerText != "false")
					AddChildValue(rate, "ReturnReceipt", "true");
			}

			decimal amount;
			wrappedNode = this.GetItemNode("Services/RegisteredMail");
			// A positive registered amount adds an empty RegisteredMail marker followed by
			// DeclaredValue.
			if (this.GetDecimalAmount(wrappedNode, out amount))
			{
				this.AddChild(services, "RegisteredMail");
				AddChildValue(services, "DeclaredValue", amount);
			}

			wrappedNode = this.GetItemNode("Services/COD");
			if (this.GetDecimalAmount(wrappedNode, out amount))
				AddChildValue(services, "COD", amount);

			wrappedNode = this.GetItemNode("Services/DALTEDORInsurance");
			if (this.GetDecimalAmount(wrappedNode, out amount))
			{
				// DALTEDOR and USPS insurance both write InsuredAmount, so an item carrying both
				// produces two InsuredAmount elements.
				this.AddChild(services, "DALTEDORInsuredMail");
				AddChildValue(services, "InsuredAmount", amount);
				AddChildValue(services, "DALTEDORInsuredAmount", amount);
			}

			wrappedNode = this.GetItemNode("Services/USPSInsurance");
			if (this.GetDecimalAmount(wrappedNode, out amount))
			{
				this.AddChild(services, "InsuredMail");
				AddChildValue(services, "InsuredAmount", amount);
			}
		}

		/// <summary>
		/// Returns true only for text that parses as a decimal above zero, so "12.50" gives true
		/// with 12.50, while "", "false", "abc", "0" and "-5" give false. The amount is meaningful
		/// only when the result is true.
		/// </summary>
		private bool GetDecimalAmount(XmlNode node, out decimal amount)
		{
			amount = (decimal) 0.0;
			if (node != null && !string.IsNullOrEmpty(node.InnerText)
								  && node.InnerText != "false" 
								  && (decimal.TryParse(node.InnerText, out amount))
								  && (amount > (decimal) 0.0))
				return true;
			return false;
		}
        #endregion // Subclass workers & helpers
    }
}
