namespace TalveVo
{
    #region Using Directives

    using TalveVo.DataProviders.Xml;
    using TalveVo.Profiles;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Xsl;

    #endregion Using Directives

    /// <summary>
    /// This class encapsulates the Smuibar Document Control XML that's sent to Click N Ship
    /// when we import a batch. We start with a file or blob of XML from an e-commerce web server
    /// (in DALTEDOR or some other proprietary XML format), perform some minor preprocessing and
    /// then convert it into "Boing", which is what the Click N Ship API calls it.
    /// </summary>
    public class BoingDocument : XmlProcessing, ICloneable
    {
        /// <summary>
        /// Returns a clone of this object
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone copies field references, so the document is deep-cloned here;
            // otherwise both objects would edit the same XML.
            BoingDocument clone = (BoingDocument)this.MemberwiseClone();
            clone.doc = (XmlDocument)doc.Clone();
            // The copied nsMgr is bound to the old document's NameTable, so it is rebuilt for the
            // cloned document.
            clone.InitializeNameSpaceManager();
            return clone;
        }

        #region Member Variables

        // create the document to contain the xml
        private XmlDocument doc = new XmlDocument();

        /// <summary>
        /// Set by the caller, not from the XML. Empty until assigned.
        /// </summary>
        internal string OrderID = string.Empty;

        internal string ProfileName = string.Empty;

        internal string ProfileID = string.Empty;

        internal string BridgeProfileType = string.Empty;

        // Add a shortcut property that the document uses for queries, etc
        public XmlNamespaceManager nsMgr;

        /// <summary>
        /// Stays at its default until a Load method runs. The loaders record which source format
        /// they saw here.
        /// </summary>
        internal XmlDataSourceType XmlImportType; 
        #endregion

        #region Static Constructor

        /// <summary>
        /// Reads optional overrides of the defaults from the registry and sets up the
        /// mail class and international service name mappings.
        /// </summary>
        static BoingDocument()
        {
            // Registry.GetValue returns the supplied default when the value is missing but null
            // when the key is missing. Casting that null throws, so a missing key keeps every
            // default.
            try
            {
                // These reads run in order and share one try block. If one throws, for example on
                // a value that is not a DWORD, it and every read after it keep the built-in
                // default.
                BoingRequireNamespace = ((int)Registry.GetValue(REGKEY, "BoingRequireNamespace", (BoingRequireNamespace ? 1 : 0)) == 0 ? false : true);
                BoingAllowTodayAsOrderDate = ((int)Registry.GetValue(REGKEY, "BoingAllowTodayAsOrderDate", (BoingAllowTodayAsOrderDate ? 1 : 0)) == 0 ? false : true);
                BoingPreprocessXml = ((int)Registry.GetValue(REGKEY, "BoingPreprocessXml", (BoingPreprocessXml ? 1 : 0)) == 0 ? false : true);
                BoingDefaultNamespace = (string)Registry.GetValue(REGKEY, "BoingDefaultNamespace", BoingDefaultNamespace);
            }
            catch (Exception)
            {
                // Just ignore any exceptions; use the existing defaults.
            }

            // Lookups that find no mapping use this unknown value.
            DomesticMailClasses.UnknownValue = MailClass.MAIL_CLASS_UNKNOWN;
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_BOUND_PRINTED_MATTER, "bound printed matter");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_EXPRESS, "express");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_FIRST_CLASS, "first class");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_LIBRARY_MAIL, "library mail");
            // This international mail class is listed under the domestic mapping table.
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_INTL_MATTER_FOR_BLIND, "matter for the blind");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_MEDIA_MAIL, "media mail");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_PARCEL_POST, "parcel post");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_PRESORT_FIRST_CLASS, "presort first class");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_PRESORT_STANDARD, "presort standard mail");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_PRIORITY, "priority");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_STANDARD, "regular standard mail");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_INTL_FIRST_CLASS, "international first class");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_INTL_PRIORITY, "international priority");
            DomesticMailClasses.AddExternalName(MailClass.MAIL_CLASS_INTL_EXPRESS, "international express");

            // Same pattern for international services: unknown value first, then the external
            // names.
            InternationalServices.UnknownValue = InternationalService.service_intl_unknown;
            InternationalServices.AddExternalName(InternationalService.service_intl_express_mail, "express");
            InternationalServices.AddExternalName(InternationalService.service_intl_express_flat_rate_envelope, "express flat rate envelope");
            InternationalServices.AddExternalName(InternationalService.service_intl_express_legal_flat_rate_envelope, "express legal flat rate envelope");
            InternationalServices.AddExternalName(InternationalService.service_intl_first_class_flat, "first class flat");
            InternationalServices.AddExternalName(InternationalService.service_intl_first_class_parcel, "first class parcel");
            InternationalServices.AddExternalName(InternationalService.service_intl_priority_mail, "priority");
            // Two external names map to the same service, so reverse lookups from that service
            // have two candidate names.
            InternationalServices.AddExternalName(InternationalService.service_intl_priority_flat_rate_box, "priority medium flat rate box");
            InternationalServices.AddExternalName(InternationalService.service_intl_priority_flat_rate_box, "priority flat rate box");
            InternationalServices.AddExternalName(InternationalService.service_intl_priority_flat_rate_envelope, "priority flat rate envelope");
            InternationalServices.AddExternalName(InternationalService.service_intl_priority_legal_flat_rate_envelope, "priority legal flat rate envelope");
            InternationalServices.AddExternalName(InternationalService.service_intl_priority_large_flat_rate_box, "priority large flat rate box");
            InternationalServices.AddExternalName(InternationalService.service_intl_priority_small_flat_rate_box, "priority small flat rate box");
        }

        #endregion Static Constructor

        #region Constructors and Static Creation Methods

        /// <summary>
        /// Private so that instances come only from the static Create methods, which load or build
        /// the XML.
        /// </summary>
        private BoingDocument()
        {
            InitializeNameSpaceManager();
        }
        
        private void InitializeNameSpaceManager()
        {
            // Add a shortcut property that the document uses for queries, etc
            nsMgr = new XmlNamespaceManager(doc.NameTable);
            // Every "daltedor:" query in this class uses this prefix. The URI comes from a static
            // setting that may have been overridden from the registry before any instance exists.
            nsMgr.AddNamespace(NS_DALTEDOR, BoingDefaultNamespace);
        }

        /// <summary>
        /// Builds an empty batch: a declaration, a namespaced Print root and empty Configuration
        /// and Layout children.
        /// </summary>
        public static BoingDocument CreateNewDocument()
        {
            BoingDocument boingDoc = new BoingDocument();

            //declaration node
            XmlNode nodeTop = boingDoc.XmlDocument.CreateXmlDeclaration("1.0","utf-8", null);
            boingDoc.XmlDocument.AppendChild(nodeTop);

            //swap in the right namespace
            XmlElement printNode = boingDoc.XmlDocument.CreateElement("Print", BoingDefaultNamespace);
            // PrintElement checks for this root. Without it, every query that goes through
            // PrintElement throws.
            boingDoc.XmlDocument.AppendChild(printNode);

            // This resolves to the override below, so Configuration gets the default namespace,
            // the same as Print.
            boingDoc.AddChild( boingDoc.PrintElement, "Configuration" );

            // Precreate Layout since we boil the config settings in and 
            // it's handy to have it there
            boingDoc.AddChild( boingDoc.PrintElement, "Layout" );

            return boingDoc;
        }


        public static BoingDocument CreateFromString(string xml)
        {
            using (new ScopedTimer("BoingDocument.CreateFromString"))
            {
                BoingDocument boingDoc = new BoingDocument();
                // A parse failure throws XmlException from LoadXml before the import type is set.
                boingDoc.LoadFromString(xml);

                return boingDoc;
            }
        }

        public static BoingDocument CreateFromFile(string path)
        {
            using (new ScopedTimer("BoingDocument.CreateFromFile"))
            {
                BoingDocument boingDoc = new BoingDocument();
                boingDoc.LoadFromFile(path);
                return boingDoc;
            }
        }

        #endregion

        #region Methods - XML Loaders

        public void LoadFromString(string xml)
        {
            // Text input is never checked for the alternate format. Only LoadFromFile translates
            // it.
            doc.LoadXml(xml);
            Preprocess();
            // Set after preprocessing, so a string load always records the Stamps source type.
            this.XmlImportType = XmlDataSourceType.Stamps;
        }

        public void LoadFromFile(string filename)
        {
            using (new ScopedTimer("BoingProcessor.LoadFromFile: doc.Load"))
            {
                 doc.Load(filename);
            }

            // Format yet to be determined
            if (doc.SelectSingleNode("/DAZzle[ translate( @Start, 'printg', 'PRINTG' ) = 'PRINTING' ]") != null)
            {
                XslCompiledTransform xform = new XslCompiledTransform();

                string errorMessage = "Failed to translate DAZzle XML file";

                // Every stylesheet load failure is logged and rethrown as ArgumentException with
                // the same message, so callers see one exception type.
                try
                {
                    DazzleStylesheetLocation = System.IO.Path.Combine(SmuiApi.GetTransformsFolder(), "dazzle-to-daltedor.xslt");
                    xform.Load(DazzleStylesheetLocation);
                }
                catch (DirectoryNotFoundException)
                {
                    string message = string.Format("Couldn't find directory for stylesheet \"{0}\"",
                                                    DazzleStylesheetLocation);
                    SmuiApi.LogMessage(message);
                    throw new ArgumentException(errorMessage);
                }
                catch (System.IO.FileNotFoundException)
                {
                    string message = string.Format("Couldn't find DAZzle-to-Boing stylesheet at \"{0}\"",
                                                    DazzleStylesheetLocation);
                    SmuiApi.LogMessage(message);
                    throw new ArgumentException(errorMessage);
                }
                catch (XmlException ex)
                {
                    LogExceptionWithLinePosMessage("DAZzle-to-Boing stylesheet parse error", ex.LineNumber, ex.LinePosition, ex.Message);
                    throw new ArgumentException(errorMessage);
                }
                catch (XsltException ex)
                {
                    LogExceptionWithLinePosMessage("DAZzle-to-Boing stylesheet error", ex.LineNumber, ex.LinePosition, ex.Message);
                    throw new ArgumentException(errorMessage);
                }

                // The transform reads a re-serialised copy of doc and writes text, and doc is
                // reloaded from that text afterwards.
                StringWriter sw = new StringWriter();

                try
                {
                    xform.Transform(new XmlTextReader(new StringReader(doc.OuterXml)),
                                    new XmlTextWriter(sw));
                }
                catch (XsltException ex)
                {
                    LogExceptionWithLinePosMessage("DAZzle-to-Boing transform failed", ex.LineNumber, ex.LinePosition, ex.Message);
                    throw new ArgumentException("Unable to translate DAZzle XML file");
                }

                // A declaration is added before the transform output, and the combined text is
                // parsed as the new document.
                string xml = "<?xml version='1.0'?>\r\n" + sw.ToString();
                try
                {
                    doc.LoadXml(xml);
                }
                catch (XmlException ex)
                {
                    LogExceptionWithLinePosMessage("Translated Boing loading failed", ex.LineNumber, ex.LinePosition, ex.Message);
                    // Rethrown unchanged, so a bad translation surfaces as XmlException and not
                    // ArgumentException.
                    throw;
                }

                this.XmlImportType = XmlDataSourceType.Endicia;
            }
            else
            {
                this.XmlImportType = XmlDataSourceType.Stamps;
            }

            // Runs for both formats, and after translation, so preprocessing always sees the data
            // in its translated form.
            Preprocess();
        }
        #endregion Methods - XML Loaders

        #region Methods - XML Utilities

        /// <summary>
        /// Add a child element to the XML at the specified location, applying the configured default namespace.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public override XmlNode AddChild(XmlNode parent, string name)
        {
            // Adds the namespace for every element this class creates, so the namespaced "daltedor:"
            // lookups in GetChildNode will find them.
            return AddChild(parent, name, BoingDefaultNamespace);
        }

        /// <summary>
        /// Add a child value at the specified location, applying the configured default namespace.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override XmlNode AddChildValue(XmlNode parent, string name, object value)
        {
            return AddChildValue(parent, name, BoingDefaultNamespace, value);
        }

        /// <summary>
        /// Applies a profile to each item in an imported Boing document. This process
        /// involves "boiling" explicitly configured option values into a Boing document, as
        /// described by the Click N Ship API.
        /// </summary>
        /// <param name="profile"></param>
        public void ApplyProfile(Profile profile)
        {
            // These are recorded even if the profile has no graphic and the document has no items.
            ProfileName = profile.Name;
            ProfileID = profile.ID;
            BridgeProfileType = profile.GetBridgeProfileType();

            if (!string.IsNullOrEmpty(profile.ReturnAddressGraphicPath))
            {
                // PrintElement throws when the root is not Print, so this getter never returns
                // null.
                XmlNode layoutNodeParent = this.PrintElement;

                if (layoutNodeParent != null)
                {
                    // Add or Get the Layout node
                    XmlNode layoutNode = this.GetOrAddChildNode(layoutNodeParent, "Layout");

                    // Add or Get the Desired node
                    XmlNode desiredNode = this.GetOrAddChildNode(layoutNode, "Desired");

                    // Add or Get the Style node
                    XmlNode styleNode = this.GetOrAddChildNode(desiredNode, "Style");

                    // Add or Get ReturnAddressGraphic node
                    XmlNode returnAddressGraphicNode = this.GetOrAddChildNode(styleNode, "ReturnAddressGraphic");

                    // Add return address embossing to layout configuration
                    if (string.IsNullOrEmpty(returnAddressGraphicNode.InnerText))
                    {
                        // A graphic already present in the document wins. The profile only fills
                        // an empty or missing one.
                        returnAddressGraphicNode.InnerText = profile.ReturnAddressGraphicPath;
                    }                        
                }
            }

            // Takes a snapshot array, so the document can change while the items are processed.
            XmlNode[] items = GetItemNodes();

            foreach (XmlNode node in items)
            {
                ApplyProfileToItem(profile, node);
            }
        }

        /// <summary>
        /// Perform a few last-minute format corrections, if preprocessing is enabled.
        /// </summary>
        private void Preprocess()
        {
            // When preprocessing is disabled, the document is used exactly as loaded.
            if (BoingPreprocessXml)
            {
                try
                {
                    using (new ScopedTimer("BoingDocument.Preprocess"))
                    {
                        string xml = SmuiApi.PreprocessXml(doc);
                        // The text is parsed into a new document on the same name table, so nsMgr
                        // still serves it, and replaces doc only once it has loaded: malformed
                        // text leaves doc as loaded. Nodes obtained before this call are no longer
                        // part of doc.
                        XmlDocument preprocessed = new XmlDocument(doc.NameTable);
                        preprocessed.LoadXml(xml);
                        doc = preprocessed;
                    }
                }
               catch (Exception ex)
               {
                   // Errors are only logged, so a load still succeeds when preprocessing fails.
                   SmuiApi.LogMessage(ex);
               }
            }
        }

        #endregion Methods - XML Utilities

        #region Wouldn't it be nice if these were properties

        public System.Xml.XmlDocument XmlDocument
        {
            get { return doc; }
        }
        #endregion

        /// <summary>
        /// Remove orders whose OrderDate is outside the given date range.
        /// </summary>
        public void FilterOnDates(DateTime? minDate, DateTime? maxDate, DateTimeKind kind)
        {
            // The array is a snapshot, so removing items inside the loop does not skip any of
            // them.
            XmlNode[] orderNodes = GetItemNodes();

            foreach (XmlNode node in orderNodes)
            {
                // Getting the node also rewrites "today" to a concrete date in the document.
                XmlNode orderDateNode = GetOrderDateNode(node);
                if ((orderDateNode == null) || string.IsNullOrEmpty(orderDateNode.InnerText))
                {
                    // Stay safe. No date, no import.
                    PrintElement.RemoveChild(node);
                }
                else if (!InDateRange(orderDateNode.InnerText, minDate, maxDate, kind))
                {
                    // An unparsable date also removes the item, because InDateRange returns false
                    // when parsing fails.
                    PrintElement.RemoveChild(node);
                }
            }
        }

        /// <summary>
        /// Unspecified kind compares parsed dates without converting them.
        /// </summary>
        public void FilterOnDates(DateTime? minDate, DateTime? maxDate)
        {
            FilterOnDates(minDate, maxDate, DateTimeKind.Unspecified);
        }

        public void ConvertToLocalTime()
        {
            XmlNode[] orderNodes = GetItemNodes();

            foreach (XmlNode node in orderNodes)
            {
                XmlNode orderDateNode = GetOrderDateNode(node);
                if (orderDateNode != null)
                {
                    DateTime utcOrderDate;
                    // Values that do not parse are left untouched.
                    if (StringToDateTime(orderDateNode.InnerText, out utcOrderDate, DateTimeKind.Utc))
                    {
                        DateTime localOrderDate = utcOrderDate.ToLocalTime();
                        // Written with the current culture's default format, not the round-trip
                        // form TypeToString uses.
                        orderDateNode.InnerText = localOrderDate.ToString();
                    }
                }
            }
        }

        public void FixRecipientAddressState()
        {
            XmlNode[] itemNodes = GetItemNodes();

            foreach (XmlNode item in itemNodes)
            {
                XmlNode recipient = GetChildNode(item, "Recipient");

                if (recipient != null)
                {
                    XmlNode addressFields = GetChildNode(recipient, "AddressFields");

                    if (addressFields != null)
                    {
                        XmlNode state = GetChildNode(addressFields, "State");

                        // Compares ignoring case, so "unknown" and "UNKNOWN" also match.
                        if (state != null
                            && String.Compare(state.InnerText, "Unknown", true) == 0)
                        {
                            // The replacement is an empty State element appended after the other
                            // fields, so it no longer keeps its original position.
                            addressFields.RemoveChild(state);

                            AddChild(addressFields, "State");
                        }
                    }
                }
            }
        }

        public void FixBillingAddressState()
        {
            XmlNode[] itemNodes = GetItemNodes();

            foreach (XmlNode item in itemNodes)
            {
                XmlNode billingAddress = GetChildNode(item, "BillingAddress");                

                if (billingAddress != null)
                {
                    XmlNode state = GetChildNode(billingAddress, "State");

                    if (state != null
                        && String.Compare(state.InnerText, "Unknown", true) == 0)
                    {
                        // Same replacement as for the recipient: an empty State, now the last
                        // child.
                        billingAddress.RemoveChild(state);

                        AddChild(billingAddress, "State");
                    }
                }
            }
        }

        /// <summary>
        /// Causes only the order with the given order ID to be used. The order ID comparison
        /// is not case-sensitive.
        /// </summary>
        public void FilterOnOrderId(string filterOrderId)
        {
            // Snapshot array, so removal during the loop is allowed.
            XmlNode[] orderNodes = GetItemNodes();

            foreach (XmlNode node in orderNodes)
            {
                string orderId = GetOrderId(node);
                if (string.IsNullOrEmpty(orderId))
                {
                    // Stay safe. No ID, no import.
                    PrintElement.RemoveChild(node);
                }
                else if (!OrderIdsAreEqual(filterOrderId, orderId))
                {
                    // Matching uses the same normalisation as CompareOrderIds.
                    PrintElement.RemoveChild(node);
                }
            }
        }

        /// <summary>
        /// Returns the Boing document's Print element
        /// </summary>
        public XmlElement PrintElement
        {
            get
            {
                XmlElement result = doc.DocumentElement;
                // Compares the qualified name, so a Print root with a prefix such as "daltedor:Print"
                // is rejected.
                if (result == null || result.Name != "Print")
                {
                    throw new ArgumentException("No 'Print' element found");
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the list of 'Item' elements within the document
        /// </summary>
        public XmlNode[] GetItemNodes()
        {
            // Returns direct Item children of Print only, in document order.
            return GetChildNodes(PrintElement, "Item");
        }

        /// <summary>
        /// Returns the child of the given parent with the given name, or null if
        /// such a child does not exist. Names containing '/' are followed as a path.
        /// </summary>
        public XmlNode GetChildNode(XmlNode parent, string name)
        {
            XmlNode result = null;
            if ((parent != null) && !(string.IsNullOrEmpty(name)))
            {
                // The prefix covers only the first step. A name with '/' matches only when each
                // step is also in the namespace, and otherwise falls through to the path walk
                // below.
                result = parent.SelectSingleNode("daltedor:" + name, this.nsMgr);
                // The fallback finds unqualified elements only when the namespace is not required.
                if ((result == null) && !(BoingRequireNamespace))
                {
                    result = parent.SelectSingleNode(name);
                }
            }

            // Applies even when parent is null. GetPathNode then returns null, since each lookup
            // on a null parent fails.
            if ((null == result) && name.Contains(@"/"))
            {
                result = GetPathNode(parent, name);
            }

            return result;
        }

        public XmlNode GetChildNode(string name)
        {
            return GetChildNode(this.XmlDocument, name);
        }

       
        /// <summary>
        /// returns an xml node that goes down a specified path from the parent
        /// object. ie. GetChildNode( myParentNode, @"Recipient/AddressFields/Name" )
        /// note that the path doesn't start with the node name.
        /// </summary>
        /// <param name="parent">xml node to start search from</param>
        /// <param name="path">slash (/) delimited path from parent node</param>
        /// <returns>resulting node (or null)</returns>
        public XmlNode GetPathNode(XmlNode parent, string path)
        {
            // Empty pieces, such as those from a trailing '/', make the lookup return null.
            string[] pathPieces = path.Split('/');

            XmlNode result = null;
            foreach (string piece in pathPieces)
            {
                // Each step takes the first match only, so later siblings with the same name are
                // never searched.
                result = GetChildNode(parent, piece);

                if (null == result)
                {
                    return null;
                }
                else
                {
                    parent = result;
                }
            }

            return result;
        }

        public XmlNode GetPathNode(string path)
        {
            return GetPathNode(this.XmlDocument, path);
        }


        /// <summary>
        /// Returns the InnerText of the child node with the given name
        /// </summary>
        public string GetChildString(XmlNode parent, string name)
        {
            XmlNode node = GetChildNode(parent, name);
            if (node == null)
            {
                return string.Empty;
            }

            return node.InnerText;
        }

        /// <summary>
        /// Same lookup as GetChildNode, but returns ALL the results.
        /// </summary>
        public XmlNode[] GetChildNodes(XmlNode parent, string name)
        {
            // Unlike GetChildNode, a null parent or an empty name throws here and does not return
            // an empty result.
            if ((parent == null) || (string.IsNullOrEmpty(name)))
            {
                throw new ArgumentException();
            }

            XmlNodeList nodes = parent.SelectNodes("daltedor:" + name, this.nsMgr);
            // The unqualified query replaces the namespaced one only when that found nothing, so a
            // mix of both kinds is never combined.
            if (nodes.Count == 0 && !BoingRequireNamespace)
            {
                nodes = parent.SelectNodes(name);
            }

            if ((nodes.Count == 0) && (name.Contains(@"/")))
            {
                return GetPathNodes(parent, name);
            }

            List<XmlNode> matchingNodes = new List<XmlNode>();
            foreach (XmlNode node in nodes)
            {
                matchingNodes.Add(node);
            }

            return matchingNodes.ToArray();
        }

        public XmlNode[] GetChildNodes(string name)
        {
            return GetChildNodes(this.XmlDocument, name);
        }

        /// <summary>
        /// Works exactly like GetPathNode, but returns all resulting nodes.
        /// <b>ALSO.</b> It will return an EMPTY list if it hits any DEAD ENDS
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public XmlNode[] GetPathNodes(XmlNode parent, string path)
        {
            string[] pathPieces = path.Split('/');

            XmlNode result = null;
            // Every step except the last resolves to the first match. Only the final step returns
            // all matches.
            for (int iCount = 0; iCount < pathPieces.Length - 1; iCount++)
            {
                result = GetChildNode(parent, pathPieces[iCount]);

                if (null == result)
                {
                    return new XmlNode[0];
                }
                else
                {
                    parent = result;
                }
            }

            // A final piece that itself fails and contains no '/' returns an empty array, not
            // null.
            return GetChildNodes(parent, pathPieces[pathPieces.Length - 1]);
        }

        public XmlNode[] GetPathNodes( string path )
        {
            return GetPathNodes(this.XmlDocument, path);
        }

        /// <summary>
        /// Returns the child of the given parent with the given name.
        /// If one does not exist, it will be created.
        /// </summary>
        public XmlNode GetOrAddChildNode(XmlNode parent, string name)
        {  
            // Lookup follows the namespace rules of GetChildNode, and creation adds the default
            // namespace.
            XmlNode result = GetChildNode(parent, name);
            if (result == null)
                result = AddChild(parent, name);

            return result;
        }


        /// <summary>
        /// Returns the child of the given parent with the given name.
        /// If one does not exist, it will be created, and set to the default value.
        /// </summary>
        public XmlNode GetOrAddChildNode(XmlNode parent, string name, object defaultValue)
        {
            XmlNode result = GetChildNode(parent, name);
            if (result == null)
            {
                // The default is written only when the node is created. An existing node keeps its
                // text.
                result = AddChildValue(parent, name, defaultValue);
            }

            return result;
        }

        //-- This method is used for date filtering
        public static bool InDateRange(DateTime? dateTime, DateTime? minDateTime, DateTime? maxDateTime)
        {
            // A null date is never in range, even when both bounds are null.
            if (!dateTime.HasValue)
                return false;

            bool inRange = false;
            // Half-open range: minDateTime is included and maxDateTime is excluded, so a maximum
            // of midnight leaves out that day.
            if (minDateTime.HasValue && maxDateTime.HasValue)
                inRange = (dateTime >= minDateTime) && (dateTime < maxDateTime);
            else if (minDateTime.HasValue)
                inRange = (dateTime >= minDateTime);
            else if (maxDateTime.HasValue)
                inRange = (dateTime < maxDateTime);
            else
                inRange = true; // zilch

            return inRange;
        }

        /// <summary>
        /// Returns true if the given date is in the date range. Each date is normalized
        /// to the given kind before being compared.
        /// </summary>
        /// <param name="strDateTime"></param>
        /// <param name="minDateTime"></param>
        /// <param name="maxDateTime"></param>
        /// <param name="kind"></param>
        /// <returns></returns>
        public static bool InDateRange(string strDateTime, DateTime? minDateTime, DateTime? maxDateTime, DateTimeKind kind)
        {
            DateTime temp;
            // A string that does not parse counts as out of range.
            return StringToDateTime(strDateTime, out temp, kind) && InDateRange(temp, minDateTime, maxDateTime);
        }

        /// <summary>
        /// Compares the order IDs. Returns 0 if they are the same.
        /// Return a value less than zero if the first precedes the second, and greater than
        /// zero if the first follows the second. This method uses <cref>ToToken(string)</cref>
        /// to normalize the order IDs.
        /// </summary>
        /// <returns></returns>
        public static int CompareOrderIds(string orderId1, string orderId2)
        {
            string key1 = ToToken(orderId1);
            string key2 = ToToken(orderId2);

            // Culture-sensitive ordinal comparison is not used here, so ordering follows the
            // current culture's rules on the normalised keys.
            return String.Compare(key1, key2);
        }

        public static bool OrderIdsAreEqual(string orderId1, string orderId2)
        {
            return CompareOrderIds(orderId1, orderId2) == 0;
        }

        public override string ToString()    
        {
            // No declaration formatting or indentation. ToFormattedString gives the indented form.
            return doc.InnerXml;
        }

        public string ToFormattedString()
        {
            return XmlProcessing.PrettyPrint(doc);
        }

        /// <summary>
        /// Converts a string date into a DateTime object which has the same date
        /// and time values as the string.
        /// </summary>
        /// <param name="strDate"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        internal static bool StringToDateTime(string strDate, out DateTime dt, DateTimeKind kind)
        {
            // Parsed with the current culture. A string with no offset parses as Unspecified kind,
            // which Convert then treats according to the DateTime rules for that kind.
            bool ok = DateTime.TryParse(strDate, out dt);
            if (ok)
            {
                dt = Convert(dt, kind);
            }

            return ok;
        }

        /// <summary>
        /// Convert the given date and time to the desired kind. If the date and time
        /// is local and you convert it to UTC, it will be adjusted accordingly. If the date and
        /// time is UTC and you convert it to local, it will be adjusted accordingly. For date and
        /// times already in the desired kind, no conversion takes place.
        /// </summary>
        internal static DateTime Convert(DateTime dt, DateTimeKind kind)
        {
            // DateTime.ToUniversalTime() and DateTime.ToLocalTime() do nothing if the
            // source date/time is already the desired kind...
            switch (kind)
            {
                case DateTimeKind.Local:
                    return dt.ToLocalTime();
                case DateTimeKind.Utc:
                    return dt.ToUniversalTime();
                // Unspecified kind returns the value unchanged.
                default:
                    return dt;
            }
        }

        internal static MailClass GetMailClass(string boingName)
        {
            MailClass mailClass;
            // The result is ignored. On a miss, whatever the out value holds is returned.
            DomesticMailClasses.TryGetEnumValueForExternalName(boingName, out mailClass);
            return mailClass;
        }

        internal static string GetMailClassName(MailClass mailClass)
        {
            string name;
            DomesticMailClasses.TryGetExternalName(mailClass, out name);
            return name;
        }

        internal static InternationalService GetInternationalService(string boingName)
        {
            InternationalService service;
            InternationalServices.TryGetEnumValueForExternalName(boingName, out service);
            return service;
        }

        internal static string GetInternationalServiceName(InternationalService ins)
        {
            string name;
            InternationalServices.TryGetExternalName(ins, out name);
            return name;
        }

        internal static string GetFormFactorName(Mailpiece formFactor)
        {
            string name;
            Mailpieces.TryGetExternalName(formFactor, out name);
            return name;
        }

        internal static string GetGlobalMailServiceName(MailClass mailClass, Mailpiece formFactor)
        {
            // Maps the class and form factor to a service first, then to its external name.
            return GetInternationalServiceName(SmuiApi.GetInternationalService(mailClass, formFactor));
        }

        private static void LogExceptionWithLinePosMessage(string intro, int line, int pos, string message)
        {
            string log = String.Format("{0} at line {1}, position {2}: {3}", intro, line, pos, message);
            SmuiApi.LogMessage(log);
        }

        /// <summary>
        /// Returns the item nodes whose shipping profile identity belongs to the given profile.
        /// </summary>
        internal XmlNode[] GetItemsForProfile(Profile profile)
        {
            List<XmlNode> itemNodes = new List<XmlNode>();
            XmlNode[] nodes = GetItemNodes();
            foreach (XmlNode node in nodes)
            {
                // Items without a ShippingProfile pass null to HasId.
                if (profile.HasId(GetProfileId(node)))
                    itemNodes.Add(node);
            }

            return itemNodes.ToArray();
        }

        internal XmlNode[] GetItemsForOrderId(Profile profile, string orderId)
        {
            XmlNode[] nodes = GetItemsForProfile(profile);

            List<XmlNode> itemNodes = new List<XmlNode>();
            foreach (XmlNode node in nodes)
            {
                string id = GetOrderId(node);
                // Order IDs are compared with the same normalisation as FilterOnOrderId.
                if (OrderIdsAreEqual(orderId, id))
                    itemNodes.Add(node);
            }

            return itemNodes.ToArray();
        }

        internal XmlNode GetItemWithOrderIdentity(string orderIdentity)
        {
            XmlNode result = null;

            XmlNode[] nodes = GetItemNodes();
            foreach (XmlNode node in nodes)
            {
                // Exact, case-sensitive match. The first item with that identity wins.
                if (GetOrderIdentity(node) == orderIdentity)
                {
                    result = node;
                    break;
                }
            }

            return result;
        }

        internal string GetPostbackFilePath()
        {
            string path = string.Empty;

            XmlNode configNode = GetConfigNode();
            if (configNode != null)
                path = GetChildString(configNode, "ResultFile");

            return path;
        }

        internal XmlNode GetConfigNode()
        {
            return GetChildNode(PrintElement, "Configuration");
        }

        internal XmlNode GetLayoutNode()
        {
            return GetChildNode(PrintElement, "Layout");
        }

        internal string GetProfileId(XmlNode item)
        {
            // Null when there is no ShippingProfile. Empty when it exists without Identity.
            string id = null;
            XmlNode shippingProfileNode = GetChildNode(item, "ShippingProfile");
            if (shippingProfileNode != null)
                id = GetChildString(shippingProfileNode, "Identity");

            return id;
        }

        internal void SetProfileId(XmlNode item, string profileId)
        {
            XmlNode shippingProfileNode = GetOrAddChildNode(item, "ShippingProfile");
            XmlNode identityNode = GetOrAddChildNode(shippingProfileNode, "Identity");
            identityNode.InnerText = profileId;
        }

        internal string GetTranslation(XmlNode item)
        {
            string translation = null;
            XmlNode shippingProfileNode = GetChildNode(item, "ShippingProfile");
            if (shippingProfileNode != null)
                translation = GetChildString(shippingProfileNode, "Translation");

            return translation;
        }

        internal XmlNode GetSenderAddress(XmlNode item)
        {
            return GetChildNode(item, "Sender");
        }

        public string GetOrderId(XmlNode item)
        {
            return GetChildString(item, "OrderID");
        }

        internal void ApplyProfileToItem(Profile profile, XmlNode item)
        {
            // A null profile leaves the item unchanged.
            if (profile == null) return;

            // Sender profile settings
            ApplyProfileToSender(profile, item);

            if (profile.UseHiddenPostage)
            {
                this.GetOrAddChildNode( item, "HidePostageAmount" );
            }

            // Add shipment email notification if requested in profile
            if (profile.SendEmailNotification)
            {
                // Add or Get RecipientEmailOptions node
                XmlNode recipientEmailOptionsNode = this.GetOrAddChildNode(item, "RecipientEmailOptions");

                // Remove shipment notification node
                XmlNode shipmentNotificationNode = this.GetChildNode(recipientEmailOptionsNode, "ShipmentNotification");
                // Removing first and then adding leaves exactly one ShipmentNotification, holding
                // "true", whatever value it had before.
                if (shipmentNotificationNode != null)
                {
                    recipientEmailOptionsNode.RemoveChild(shipmentNotificationNode);
                }

                // Add shipment notification
                this.AddChildValue(recipientEmailOptionsNode, "ShipmentNotification", true);                    
            }
        }

        private void ApplyProfileToSender(Profile profile, XmlNode item)
        {
            XmlNode node = GetOrAddChildNode(item, "Sender");

            // A phone number already in the document is kept. The profile's number is added only
            // when none exists.
            if (!string.IsNullOrEmpty(profile.SenderPhoneNumber))
            {
                XmlNode numbersNode = GetOrAddChildNode(node, "OrderedPhoneNumbers");
                XmlNode numberNode = GetChildNode(numbersNode, "Number");
                if (numberNode == null)
                    AddChildValue(numbersNode, "Number", profile.SenderPhoneNumber);
            }

            // If the sender contains no address field values, we use
            // what's in the profile.

            bool senderHasAddress = false;
            // Phone-number children do not count as an address. This also covers the
            // OrderedPhoneNumbers element the step above may just have created.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if ((childNode.Name != "OrderedPhoneNumbers") &&
                    (childNode.Name != "CategorizedPhoneNumbers"))
                {
                    senderHasAddress = true;
                    break;
                }
            }

            if (!senderHasAddress)
            {
                switch (profile.ReturnAddressMode)
                {
                    case ReturnAddressMode.NotSet:
                        break;

                    case ReturnAddressMode.UsePostageMeterAddress:
                        {
                            // The list must hold every MeterAddressField index used below, or an
                            // ArgumentOutOfRangeException is thrown.
                            List<string> returnAddress = TalveVoBatch.MeterAddress;

                            AddChildValue(node, "FullName", returnAddress[ (int) MeterAddressField.NAME]);
                            AddChildValue(node, "Company", returnAddress[ (int) MeterAddressField.COMPANY]);
                            AddChildValue(node, "Address1", returnAddress[ (int) MeterAddressField.ADDRESS]);
                            AddChildValue(node, "City", returnAddress[ (int) MeterAddressField.CITY]);
                            AddChildValue(node, "State", returnAddress[ (int) MeterAddressField.STATE]);
                            AddChildValue(node, "ZIP", returnAddress[ (int) MeterAddressField.ZIP]);
                            break;
                        }

                    case ReturnAddressMode.UseStaticAddress:
                        {
                            // One Line element is written per profile entry, in the profile's
                            // order. An empty list leaves an empty MultilineAddress.
                            XmlNode addressNode = AddChild(node, "MultilineAddress");
                            foreach (string val in profile.ReturnAddress)
                            {
                                AddChildValue(addressNode, "Line", val);
                            }
                            break;
                        }
                }
            }
        }

        internal XmlNode GetOrderDateNode(XmlNode item)
        {
            XmlNode node = GetChildNode(item, "OrderDate");
            if (node != null)
            {
                string value = node.InnerText;
                // Writes the result back, so reading the date also rewrites "today" in the
                // document itself.
                CheckForSpecialDates(ref value);
                node.InnerText = value;
            }

            return node;
        }

        internal static void CheckForSpecialDates(ref string orderDate)
        {
            // Matches "today" in any letter case, and only when the setting allows it.
            if (!(string.IsNullOrEmpty(orderDate))
                && BoingAllowTodayAsOrderDate
                && String.Compare(orderDate, "today", true) == 0)
            {
                DateTime today = DateTime.Today;
                // Zero-padded year-month-day, for example year 7, month 3 and day 9 give
                // "0007-03-09", which DateTime.TryParse accepts.
                orderDate = String.Format("{0:D4}-{1:D2}-{2:D2}",
                    today.Year, today.Month, today.Day);
            }
        }

        /// <summary>
        /// This sets the order ID. If the item node has no ID, a new one will be created.
        /// </summary>
        internal void SetOrderId(XmlNode item, string orderId)
        {
            // Only the first OrderID is updated when several exist.
            XmlNode orderIdNode = GetOrAddChildNode(item, "OrderID");
            orderIdNode.InnerText = orderId;
        }

        internal string GetOrderIdentity(XmlNode item)
        {
            return GetChildString(item, "Identity");
        }

        internal void SetOrderIdentity(XmlNode item, string identity)
        {
            XmlNode identityNode = GetOrAddChildNode(item, "Identity");
            identityNode.InnerText = identity;
        }

        #region XML Names

        /// <summary>
        /// The registry key holding optional overrides of the settings below
        /// </summary>
        private const string REGKEY = "HKEY_CURRENT_USER\\Software\\Stamps.com\\IPostage\\Shipper";

        /// <summary>
        /// The prefix under which the DALTEDOR namespace is registered for queries.
        /// </summary>
        private const string NS_DALTEDOR = "daltedor";

        /// <summary>
        /// Set to false to allow Boing documents without a namespace
        /// </summary>
        private static bool BoingRequireNamespace = true;

        /// <summary>
        /// Set to true to allow "<OrderDate>today</OrderDate>".
        /// </summary>
        private static bool BoingAllowTodayAsOrderDate = true;

        /// <summary>
        /// Set to true to preprocess the XML after loading it.
        /// </summary>
        private static bool BoingPreprocessXml = true;

        /// <summary>
        /// The Rensarex application may have provided us with an DALTEDOR XML file without
        /// specifying a context. If so, we'll use the values below as our defaults.
        /// </summary>
        private static string BoingDefaultNamespace = "http://stamps.com/xml/namespace/2009/8/Client/BatchProcessingV1";

        // XPath style sheets we'll use for batch preprocessing.
        private static string DazzleStylesheetLocation = "";

        // Mappings from domestic mail classes to their Click N Ship names.
        private static EnumeratedValues<MailClass> DomesticMailClasses = new EnumeratedValues<MailClass>();


        // Mappings from international services to their Click N Ship names.
        private static EnumeratedValues<InternationalService> InternationalServices = new EnumeratedValues<InternationalService>();

        /// <summary>
        /// Unlike the two tables above, nothing in the static constructor fills this one, and it is
        /// internal.
        /// </summary>
        internal static EnumeratedValues<Mailpiece> Mailpieces = new EnumeratedValues<Mailpiece>();
        #endregion


    }
}
