using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;

using TalveVo.Profiles;
using TalveVo;

namespace TalveVo.DataProviders.Xml
{
    /// <summary>
    /// A data provider that reads from an XML file, which itself may be a really low tech
    /// database, but it's still a database.
    /// </summary>
    [Serializable]
    public class XmlProvider : DataProvider
    {
        public string XmlPath = string.Empty;
        public XmlDataSourceType XmlType;

        private string postbackFolder = string.Empty;

        public string PostbackFolder
        {
            get 
            {
                // A blank or whitespace-only setting falls back to the folder holding XmlPath.
                if(postbackFolder.Trim().Length == 0)
                    return Path.GetDirectoryName(XmlPath);
                else
                    return postbackFolder; 
            }
            set { postbackFolder = value; }
        }

        /// <summary>
        /// Gets the Bridge profile type that corresponds to this data provider.
        /// </summary>
        /// <returns></returns>
        public override string GetBridgeProfileType()
        {
            return "StampsXML";
        }

        protected override void DeepCopyFrom(DataProvider provider)
        {
            base.DeepCopyFrom(provider);
        }
        #region Validation
        public override bool IsValid()
        {
            return base.IsValid() &&
                Enum.IsDefined(typeof(XmlDataSourceType), XmlType) &&
                Validating.HasContent(XmlPath);
        }
        #endregion
        #region Misc Methods
        public override string GetDisplayPrefix()
        {
            return "XML";
        }

        public bool FileExists()
        {
            return File.Exists(XmlPath);
        }

        public override object Clone()
        {
            // MemberwiseClone already copies XmlPath, XmlType and the postback folder, which are
            // strings and an enum; DeepCopyFrom only has base state to copy.
            XmlProvider clone = this.MemberwiseClone() as XmlProvider;
            clone.DeepCopyFrom(this);
            return clone;
        }
        #endregion
        #region Order Scan Methods
        /// <summary>
        /// Scans the given XmlProvider for a specified order ID string.
        /// </summary>
        /// <param name="profile">The profile being used to scan.</param>
        /// <param name="orderId">The order ID string being scanned.</param>
        /// <returns>An XmlDocument object containing the matched orders.</returns>
        public override BoingDocument GetSingleScanOrder(Profile profile, string orderId)
        {
            if (!File.Exists(XmlPath))
                throw new ProfileNotFoundException(XmlPath);

            BoingDocument doc = BoingDocument.CreateFromFile(XmlPath);

            // Cache the schema type for this file
            XmlType = doc.XmlImportType;
            doc.FilterOnOrderId(orderId);

            // If there are no results, throw an exception
            if(doc.GetItemNodes().Length == 0)
                throw new OrderIdNotFoundException(profile, orderId);

            return doc;
        }
        /// <summary>
        /// Gets a batch of orders upon user request.
        /// </summary>
        /// <param name="profile">The profile being used.</param>
        /// <param name="minDate">Only gets orders after this date, if not null.</param>
        /// <param name="maxDate">Only gets orders before this date, if not null.</param>
        /// <returns>An XmlDocument containing the orders scanned.</returns>
        internal override BoingDocument GetBatchOrders(Profile profile, 
            DateTime? minDate, DateTime? maxDate, ProgressCallbacks callbacks)
        {
            if (!File.Exists(XmlPath))
                throw new ProfileNotFoundException(XmlPath);

            // Progress is coarse. It uses a total of 100, with reports at 0, at 50 after loading,
            // and at 100 at the end.
            callbacks.SetTotal(100);
            callbacks.UpdateStatus("Importing Orders...", 0);

            BoingDocument doc = BoingDocument.CreateFromFile(XmlPath);
            callbacks.UpdateStatus("Importing Orders...", 50);

            // XmlType is overwritten on every load, so after a scan it reflects the last file read
            // rather than the configured value.
            XmlType = doc.XmlImportType;
            // Dates are filtered and converted only when at least one bound is given; otherwise
            // times stay as read. Filtering runs before conversion, so bounds are compared against
            // the file's own times.
            if (minDate.HasValue || maxDate.HasValue)
            {
                doc.FilterOnDates(minDate, maxDate);
                doc.ConvertToLocalTime();
            }

            callbacks.UpdateStatus("Importing Orders...", 100);
            return doc;
        }
        #endregion
        #region Validation
        public static XmlValidationResult ValidateXmlFile(string filename)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps Load from fetching external DTDs or entities the file
            // references.
            doc.XmlResolver = null;
            // Derived exceptions are caught before their bases, as C# requires:
            // ArgumentNullException before ArgumentException, and the not-found types before
            // IOException. Putting a base handler higher does not compile, and widening one would
            // hide the finer result.
            try
            {
                // The file is parsed twice. Plain XML comes first, so a malformed file reports
                // InvalidXml. Then it is read as a BoingDocument, where an ArgumentException means
                // well-formed XML in a layout it does not recognise.
                doc.Load(filename);
                // Only ArgumentException is mapped here; any other error from CreateFromFile or
                // GetItemNodes falls through to the outer handlers.
                try
                {
                    // Make sure all the bells are ringing
                    BoingDocument bd = BoingDocument.CreateFromFile(filename);
                    bd.GetItemNodes();
                }
                catch (ArgumentException)
                {
                    return XmlValidationResult.UnknownFormat;
                }
                return XmlValidationResult.Valid;
            }
            catch (XmlException)
            {
                return XmlValidationResult.InvalidXml;
            }
            catch (ArgumentNullException)
            {
                return XmlValidationResult.InvalidFilename;
            }
            catch (ArgumentException)
            {
                return XmlValidationResult.InvalidFilename;
            }
            catch (PathTooLongException)
            {
                return XmlValidationResult.InvalidFilename;
            }
            catch (DirectoryNotFoundException)
            {
                return XmlValidationResult.FileNotFound;
            }
            catch (FileNotFoundException)
            {
                return XmlValidationResult.FileNotFound;
            }
            catch (IOException)
            {
                return XmlValidationResult.FileReadError;
            }
            catch (UnauthorizedAccessException)
            {
                return XmlValidationResult.AccessError;
            }
            catch (NotSupportedException)
            {
                return XmlValidationResult.InvalidFilename;
            }
            catch (System.Security.SecurityException)
            {
                return XmlValidationResult.AccessError;
            }
            catch (Exception)
            {
                return XmlValidationResult.UnknownError;
            }
        }

        /// <summary>
        /// Several results share one message. Any value not listed falls to the default and yields
        /// the empty string, the same as Valid.
        /// </summary>
        public static string GetValidationResultMessage(XmlValidationResult result)
        {
            switch (result)
            {
                case XmlValidationResult.AccessError:
                    return "File could not be accessed";
                case XmlValidationResult.FileNotFound:
                    return "File could not be located";
                case XmlValidationResult.FileReadError:
                case XmlValidationResult.UnknownError:
                    return "File could not be read";
                case XmlValidationResult.InvalidFilename:
                    return "Invalid file name";
                case XmlValidationResult.InvalidXml:
                case XmlValidationResult.UnknownFormat:
                    return "Invalid XML";
                default:
                case XmlValidationResult.Valid:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets a message describing validity of the file.
        /// </summary>
        /// <param name="filename">The filename to validate.</param>
        /// <returns>A string describing the validity of the file. Empty if valid.</returns>
        public static string GetValidationMessage(string filename)
        {
            return GetValidationResultMessage(ValidateXmlFile(filename));
        }
        #endregion

        /// <summary>
        /// Writes back amended XML files to provide postback data.
        /// </summary>
        /// <param name="profile">The current profile in use.</param>
        /// <param name="orderId">The XML element corresponding to the order ID.</param>
        /// <param name="printResult">The postback information to write.</param>
        public override void PostbackSingleScanOrder(Profile profile, string orderId, BoingDocument printResult)
        {
            XmlNode[] items = printResult.GetItemsForOrderId(profile, orderId);
            PostbackItems(printResult, profile, items);
        }

        /// <summary>
        /// Writes back amended XML files to provide postback data in batch.
        /// </summary>
        /// <param name="profile">The current profile in use.</param>
        /// <param name="printResult">The postback information to write.</param>
        public override void PostbackBatchOrders(Profile profile, BoingDocument printResults)
        {
            XmlNode[] items = printResults.GetItemsForProfile(profile);
            PostbackItems(printResults, profile, items);
        }
        /// <summary>
        /// Sorts the items post-print to see if any require further translation by TalveVo,
        /// and then writes the items to file.
        /// </summary>
        /// <param name="printResult"></param>
        /// <param name="profile"></param>
        /// <param name="items"></param>
        private void PostbackItems(BoingDocument printResult, Profile profile, 
            XmlNode[] items)
        {
            // Separate the items out by what we're about to name the file
            Dictionary<string, List<XmlNode>> itemsByTranslation = 
                new Dictionary<string, List<XmlNode>>();
            // Items with a null translation are grouped with the empty-string ones, so both end in
            // the native Boing output. Each group produces its own postback file.
            foreach (XmlNode item in items)
            {
                string translation = printResult.GetTranslation(item);
                if (translation == null)
                    translation = string.Empty;
                if (!itemsByTranslation.ContainsKey(translation))
                    itemsByTranslation.Add(translation, new List<XmlNode>());
                itemsByTranslation[translation].Add(item);
            }
            foreach (string translation in itemsByTranslation.Keys)
                PostbackItemsForTranslation(printResult, profile, translation, 
                    itemsByTranslation[translation]);
        }
        private void PostbackItemsForTranslation(BoingDocument printResult, Profile profile, 
            string translation, List<XmlNode> items)
        {
            try
            {
                // Create a new document
                BoingDocument postbackDoc = BoingDocument.CreateNewDocument();
                // Steal the config node from the printed document so the user
                // doesn't appear as unknown
                XmlNode configNode = postbackDoc.GetConfigNode();
                // A new document may already carry a config node. It is removed first so the
                // result holds only the one copied from the printed document.
                if(configNode != null)
                    postbackDoc.PrintElement.RemoveChild(configNode);
                postbackDoc.ImportChild(postbackDoc.PrintElement, printResult.GetConfigNode());

                // And take the layout too, in case we want to do something
                // based on it later
                XmlNode layoutNode = postbackDoc.GetLayoutNode();
                // Removed for the same reason, leaving a single layout node taken from the printed
                // document.
                if (layoutNode != null)
                    postbackDoc.PrintElement.RemoveChild(layoutNode);
                postbackDoc.ImportChild(postbackDoc.PrintElement, printResult.GetLayoutNode());

                // Add all the items for this translation
                foreach (XmlNode item in items)
                    postbackDoc.ImportChild(postbackDoc.PrintElement, item);

                // Do the translation
                if (string.IsNullOrEmpty(translation))
                    PostbackBoingItems(profile, postbackDoc);
                else if (translation == "dazzle")
                    PostbackDazzleItems(profile, postbackDoc);
                else
                    throw new ArgumentException("Unknown XML Translation in Postback: " + translation);
            }
            catch (Exception ex)
            {
                SmuiApi.LogMessage(ex);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// Writes the items to file after translating them to the DAZzle XML schema.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="postback"></param>
        private void PostbackDazzleItems(Profile profile, BoingDocument postback)
        {
            XslCompiledTransform transform = new XslCompiledTransform();

            // Find the XSLT to translate using the known name and location
            string folder = SmuiApi.GetTransformsFolder();

            const string errorMessage = "Failed translating to DAZzle XML file";

            // Load failures are logged with their detail, then surfaced as an ArgumentException
            // carrying only a generic message and no inner exception.
            try
            {
                transform.Load(Path.Combine(folder, "daltedor-to-dazzle.xslt"));
            }
            catch (DirectoryNotFoundException)
            {
                string msg = string.Format("Couldn't find directory for stylesheet \"{0}\"", folder);
                SmuiApi.LogMessage(msg);
                throw new ArgumentException(errorMessage);
            }
            catch (FileNotFoundException)
            {
                string msg = string.Format("Couldn't find DALTEDOR-to-DAZzle stylesheet at \"{0}\"", folder);
                SmuiApi.LogMessage(msg);
                throw new ArgumentException(errorMessage);
            }
            catch (XmlException ex)
            {
                LogExceptionWithLinePosMessage("DALTEDOR-to-DAZzle stylesheet parse error",
                    ex.LineNumber, ex.LinePosition, ex.Message);
                throw new ArgumentException(errorMessage);
            }
            catch (XsltException ex)
            {
                LogExceptionWithLinePosMessage("DALTEDOR-to-DAZzle stylesheet error",
                    ex.LineNumber, ex.LinePosition, ex.Message);
                throw new ArgumentException(errorMessage);
            }

            // Write the manipulated data to a string
            StringWriter stringWriter = new StringWriter();

            try
            {
                // The input is rebuilt from OuterXml, so the stylesheet sees the assembled
                // postback document, not the file on disk.
                transform.Transform(
                    new XmlTextReader(new StringReader(postback.XmlDocument.OuterXml)),
                    new XmlTextWriter(stringWriter));
            }
            catch (XsltException ex)
            {
                LogExceptionWithLinePosMessage("DALTEDOR-to-DAZzle transform failed",
                    ex.LineNumber, ex.LinePosition, ex.Message);
                throw new ArgumentException("Unable to translate to DAZzle XML file");
            }

            try
            {
                // Dispose of all arbitrary attributes
                string xml = "<?xml version='1.0'?>\r\n" + stringWriter.ToString();
                XmlDocument docToSave = new XmlDocument();
                // LoadXml needs the declaration at the very start, so the transform output must
                // not carry one of its own. A second declaration throws an XmlException.
                docToSave.LoadXml(xml);
                // The name is computed after the transform, so |t reflects the save time.
                string postbackFile = GetPostbackFileName(profile);
                docToSave.Save(postbackFile);
            }
            catch (XmlException ex)
            {
                LogExceptionWithLinePosMessage("Saving DAZzle Translation failed",
                    ex.LineNumber, ex.LinePosition, ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                SmuiApi.LogMessage(ex);
                throw;
            }
        }

        /// <summary>
        /// Logs an exception that occured while an XML transform was occuring.
        /// </summary>
        /// <param name="intro">An introduction to frame the message: eg. "XSLT failed."</param>
        /// <param name="line">The line on which the exception occurred.</param>
        /// <param name="pos">The position in the line where the exception occurred.</param>
        /// <param name="message">Relevant detail from the exception.</param>
        private static void LogExceptionWithLinePosMessage(string intro, int line, int pos, string message)
        {
            string msg = string.Format("{0} at line {1}, position {2}: {3}",
                intro, line, pos, message);
            SmuiApi.LogMessage(msg);
        }

        /// <summary>
        /// Saves the items to a file.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="postback"></param>
        /// <returns></returns>
        private void PostbackBoingItems(Profile profile, BoingDocument postback)
        {
            string filename = GetPostbackFileName(profile);
            // Any failure saving under the computed name retries at the default path; a failure
            // there propagates to the caller.
            try
            {
                postback.XmlDocument.Save(filename);
            }
            catch (Exception)
            {
                //Use default XML output file and save to default location
                filename = GetDefaultPostbackFilePath();
                postback.XmlDocument.Save(filename);
            }
        }

        /// <summary>
        /// Figures out what the postback result file should be called, based on user settings,
        /// the profile, and possibly the contents of the file being output.
        /// </summary>
        /// <param name="profile">The profile being used.</param>
        /// <returns>A fully qualified path for the postback file.</returns>
        private string GetPostbackFileName(Profile profile)
        {
            string path = string.Empty;
            // A missing postback path in the input, or any error reading it, yields an empty
            // string and so the default path.
            string postbackName = GetResultFileFromInputFile();

            if (string.IsNullOrEmpty(postbackName))
            {
                path = GetDefaultPostbackFilePath();
            }
            else
            {
                path = GetEscapedPostbackFilePath(postbackName);
            }

            return path;
        }

        private string GetDefaultPostbackFilePath()
        {
            // With XmlPath "C:\orders\in.xml" this yields
            // "C:\orders\in_YYYY-MM-DD-HH-MM-SS.output", using local time.
            return ProcessEscapes(@"|p\|b_|t.output");
        }

        private string GetEscapedPostbackFilePath(string resultFile)
        {
            string resultName = ProcessEscapes(resultFile);
            // A relative result name resolves against the folder of XmlPath, so "out\r.xml" with
            // XmlPath "C:\orders\in.xml" gives "C:\orders\out\r.xml".
            return GetAbsoluteFilePath(resultName, XmlPath);
        }

        /// <summary>
        /// Substitute escape characters in a string. Currently supported tokens:
        /// |p  parent folder of the input XML file
        /// |t  a timestamp in the format YYYY-MM-DD-HH-MM-SS
        /// |b  the base name of the input XML file, without file extension
        /// || a literal "|"
        /// </summary>
        /// <param name="input">The string to be processed.</param>
        /// <returns></returns>
        private string ProcessEscapes(string input)
        {
            StringBuilder builder = new StringBuilder();
            bool escaped = false;

            // A '|' makes the next character a token. "||" gives one bar, and |b, |p and |t
            // expand. Any other character is dropped together with its bar, so "a|xb" becomes
            // "ab". A lone '|' at the end is dropped.
            foreach (char c in input)
            {
                if (escaped)
                {
                    if (c == '|')
                    {
                        builder.Append('|');
                    }
                    else
                    {
                        switch (c)
                        {
                            case 'b':
                                builder.Append(Path.GetFileNameWithoutExtension(XmlPath));
                                break;
                            case 'p':
                                // GetDirectoryName returns null for a root path such as "C:\", so
                                // the root itself stands in as the parent folder.
                                string parent = Path.GetDirectoryName(XmlPath);
                                if (parent == null)
                                    parent = Path.GetPathRoot(XmlPath);
                                builder.Append(parent);
                                break;
                            case 't':
                                builder.Append(GetTimeStampString());
                                break;
                            default:
                                break;
                        }
                    }
                    escaped = false;
                }
                else
                {
                    if (c == '|')
                        escaped = true;
                    else
                        builder.Append(c);
                }
            }

            string output = builder.ToString();
            while (output.Contains("/"))
                output = output.Replace("/", @"\");
            // This collapses doubled backslashes, which arise when |p yields a root such as "C:\"
            // and the pattern adds its own "\", so "C:\\in_x.output" becomes "C:\in_x.output". The
            // loop stops when the first pair sits at index 0, so a UNC path such as
            // "\\server\share\x" keeps its leading pair.
            while (output.Contains("\\\\") && output.IndexOf("\\\\") > 0)
                output = output.Replace(@"\\", @"\");
            SmuiApi.LogMessage(string.Format("XML Postback: Converted '{0}' to '{1}'", input, output));
            return output;
        }

        /// <summary>
        /// Gets a string which represents the current time in the format YYYY-MM-DD-HH-MM-SS
        /// </summary>
        /// <returns></returns>
        private string GetTimeStampString()
        {
            DateTime now = DateTime.Now;
            // Fields are zero-padded, so 9:05:03 ends in "-09-05-03" and names sort by time. Two
            // names made within the same second coincide, and Save replaces an existing file.
            string timestamp = string.Format("{0:D4}-{1:D2}-{2:D2}-{3:D2}-{4:D2}-{5:D2}",
                now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
            return timestamp;
        }

        /// <summary>
        /// Determines what the result file is supposed to be by looking at information
        /// in the input file.
        /// </summary>
        /// <returns>A string with the candidate filename.</returns>
        private string GetResultFileFromInputFile()
        {
            string resultName = string.Empty;
            try
            {
                // The input file is loaded again here, separately from the scan, only to read its
                // postback path.
                BoingDocument bd = BoingDocument.CreateFromFile(XmlPath);
                resultName = bd.GetPostbackFilePath();
            }
            catch(Exception)
            {
            }
            return resultName;
        }

        /// <summary>
        /// If a path is absolute, simply returns it. Otherwise, takes a path in relative form
        /// and relativeTo, which may be either a file or a folder, and returns an absolute
        /// path to the result.
        /// </summary>
        /// <param name="relativePath">The path to make absolute.</param>
        /// <param name="relativeTo">The path the other is relative to.</param>
        /// <returns>The full path based on relativeTo.</returns>
        private string GetAbsoluteFilePath(string relativePath, string relativeTo)
        {
            string path = relativePath;
            // The current directory is process-wide, so it is changed only for GetFullPath and
            // restored in finally even when resolution throws. Other threads see the change
            // meanwhile.
            string toRestore = Directory.GetCurrentDirectory();
            try
            {
                // relativeTo counts as a folder unless a file exists at that path. An absolute
                // relativePath passes through GetFullPath with only normalisation.
                if (File.Exists(relativeTo))
                    Directory.SetCurrentDirectory(Path.GetDirectoryName(relativeTo));
                else
                    Directory.SetCurrentDirectory(relativeTo);
                path = Path.GetFullPath(relativePath);
            }
            finally
            {
                if (!string.IsNullOrEmpty(toRestore))
                    Directory.SetCurrentDirectory(toRestore);
            }
            return path;
        }

        public override string GetXmlImportFilePath()
        {
            return XmlPath;
        }

        public override ProfileStatus GetStatus()
        {
            // This reports Enabled whether or not XmlPath exists.
            return ProfileStatus.Enabled;
        }

        public override bool SupportsPackingSlips
        {
            get { return true; }
        }
    }
}
