/*
 * Holds a profile's ODBC provider settings and runs its import and postback. FieldIdMap,
 * OdbcDataSource, OrderIdOptions and FieldMapping each copy themselves, so OdbcProvider.Clone can
 * replace every shared reference with a copy of its own. OdbcProvider keeps one FieldMapping for
 * import and one for postback that may be null, and EncryptData and DecryptData convert the
 * passwords and connection strings of both in place. Orders are read into a BoingDocument through
 * OdbcImportDataRecord or OdbcImportDataSet and filtered by date and order id; print results are
 * written back one order at a time through OdbcPostbackData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using TalveVo.Profiles;
using Selteza.Shared.Security.Encryption;
using Profile = TalveVo.Profiles.Profile;

namespace TalveVo.DataProviders.Odbc {
  [Serializable]
  public class FieldIdMap : SerializableDictionary<OdbcFieldId, string>, ICloneable {
    public override void ReadXml(XmlReader reader) {
      if(reader.IsEmptyElement) {
        reader.Read();
        return;
      }

      // read each <Item> sub-element
      while(reader.Read() &&
             (reader.NodeType == XmlNodeType.Element) &&
             (reader.LocalName == "Item")) {

        string keyValue = reader["Key"];
        string valValue = reader["Value"];
        OdbcFieldId key = (OdbcFieldId)Enum.Parse(typeof(OdbcFieldId), keyValue);

        Add(key, valValue);
      }
      reader.ReadEndElement();
    }

    /// <summary>
    /// Writes only the Item elements; XmlSerializer writes the enclosing element around
    /// IXmlSerializable output.
    /// </summary>
    public override void WriteXml(XmlWriter writer) {
      foreach(OdbcFieldId key in Keys) {
        writer.WriteStartElement("Item");
        writer.WriteAttributeString("Key", key.ToString());
        writer.WriteAttributeString("Value", this[key]);
        writer.WriteEndElement();
      }
    }
    /// <summary>
    /// Overridden so that the copy is a FieldIdMap: the base Clone builds a plain
    /// SerializableDictionary, which the cast in FieldMapping.Clone would reject. The values are
    /// immutable strings, so the two maps share nothing that can change.
    /// </summary>
    public override object Clone() {
      FieldIdMap clone = new FieldIdMap();
      foreach(var key in Keys) {
        clone.Add(key, this[key]);
      }

      return clone;
    }
  }

  [Serializable]
  public class OdbcDataSource : ICloneable {
    public string Dsn;
    public string Username;
    public string Password;
    public string Driver;
    public string ConnectionString;
    public string TableName;
    public string DataSourceFile;

    public int ConnectionTimeout;
    public bool HasColumnHeaders;
    public OdbcDataSourceType DataSourceType;

    /// <summary>
    /// True only for a .csv or .xls file, compared without regard to case. "orders.CSV" gives true,
    /// "orders.xlsx" gives false because its extension is ".xlsx", and a null or empty
    /// DataSourceFile gives false.
    /// </summary>
    public bool IsAppendOnly {
      get {
        if(string.IsNullOrEmpty(DataSourceFile)) {
          return false;
        } else {
          string ext = Path.GetExtension(DataSourceFile);
          return string.Compare(ext, ".csv", true) == 0 || string.Compare(ext, ".xls", true) == 0;
        }
      }
    }

    /// <summary>
    /// MemberwiseClone gives an independent copy here because every field is a string or a value
    /// type.
    /// </summary>
    public object Clone() {
      return MemberwiseClone();
    }
  }

  [Serializable]
  public class OrderIdOptions : ICloneable {
    public bool TrimLeadingWhitespace;
    public bool TrimTrailingWhitespace;
    public int NumberOfLeadingCharsToTrim;
    public int NumberOfTrailingCharsToTrim;

    /// <summary>
    /// Every field is a value type, so the memberwise copy shares nothing with the original.
    /// </summary>
    public object Clone() {
      return MemberwiseClone();
    }
  }

  [Serializable]
  public class FieldMapping : Validating, ICloneable {
    public OdbcDataSource DataSource = new OdbcDataSource();
    public StringMap MailpieceCodes = new StringMap();
    public StringMap MailClassCodes = new StringMap();
    public StringMap TrackingServiceCodes = new StringMap();
    public FieldIdMap FieldMap = new FieldIdMap();
    public StringMap StatusCodes = new StringMap();
    public bool UseFullAddress = true;
    public bool UseFullName = true;
    public bool IsAppendOnly {
      get {
        return DataSource.IsAppendOnly;
      }
    }

    /// <summary>
    /// Valid only when all six parts pass AllValid; the two bool flags are not checked.
    /// </summary>
    public override bool IsValid() {
      return AllValid(new object[] { DataSource, MailpieceCodes, MailClassCodes,
        TrackingServiceCodes, FieldMap, StatusCodes});
    }

    public object Clone() {
      // MemberwiseClone copies the bools but leaves the six references shared with this instance.
      // Each is then replaced by its own clone, so edits to the copy do not reach the original.
      FieldMapping clone = (FieldMapping)MemberwiseClone();
      clone.DataSource = (OdbcDataSource)DataSource.Clone();
      clone.MailpieceCodes = (StringMap)MailpieceCodes.Clone();
      clone.MailClassCodes = (StringMap)MailClassCodes.Clone();
      clone.TrackingServiceCodes = (StringMap)TrackingServiceCodes.Clone();
      clone.FieldMap = (FieldIdMap)FieldMap.Clone();
      clone.StatusCodes = (StringMap)StatusCodes.Clone();

      return clone;
    }
  }

  [Serializable]
  public class OdbcProvider : DataProvider {
    public OrderIdOptions OrderIdOptions = new OrderIdOptions();
    /// <summary>
    /// HH is the 24-hour clock, so morning and evening times stay apart.
    /// </summary>
    public string MailDateFormat = "MM/dd/yyyy HH:mm:ss";
    public string PrintDateFormat = "MM/dd/yyyy HH:mm:ss";
    public WeightUnit WeightUnit;
    public FieldMapping Import = new FieldMapping();
    public FieldMapping Postback = new FieldMapping();
    public bool UseSenderPhoneAsDefault;
    public bool PostbackEnabled;

    /// <summary>
    /// Connection strings are encrypted even when empty, and passwords only when non-empty; a null
    /// Postback is skipped. Values change in place, so a second call with no DecryptData in between
    /// encrypts the already encrypted text again.
    /// </summary>
    public override void EncryptData() {
      base.EncryptData();
      if(!string.IsNullOrEmpty(Import.DataSource.Password)) {
        Import.DataSource.Password = Crypt.Encrypt(Import.DataSource.Password);
      }
      Import.DataSource.ConnectionString = Crypt.Encrypt(Import.DataSource.ConnectionString);
      if(Postback != null) {
        if(!string.IsNullOrEmpty(Postback.DataSource.Password)) {
          Postback.DataSource.Password = Crypt.Encrypt(Postback.DataSource.Password);
        }
        Postback.DataSource.ConnectionString = Crypt.Encrypt(Postback.DataSource.ConnectionString);
      }
    }

    public override void DecryptData() {
      base.DecryptData();
      if(!string.IsNullOrEmpty(Import.DataSource.Password)) {
        Import.DataSource.Password = Crypt.Decrypt(Import.DataSource.Password);
      }
      // If a connection string cannot be decrypted, the exception is discarded and the stored
      // value is kept unchanged.
      try {
        Import.DataSource.ConnectionString = Crypt.Decrypt(Import.DataSource.ConnectionString);
      } catch {
      }
      if(Postback != null) {
        if(!string.IsNullOrEmpty(Postback.DataSource.Password)) {
          Postback.DataSource.Password = Crypt.Decrypt(Postback.DataSource.Password);
        }
        try {
          Postback.DataSource.ConnectionString = Crypt.Decrypt(Postback.DataSource.ConnectionString);
        } catch {
        }
      }

    }
    public override bool IsValid() {
      // Import must be valid, while Postback may also be null. The two date formats only need
      // content; they are not parsed here.
      if(base.IsValid() && 
        AllValid(new object[] { OrderIdOptions, Import }) && 
        IsValid(WeightUnit) && 
        HasContent(MailDateFormat) && 
        HasContent(PrintDateFormat) && 
        IsValidOrNull(Postback)) {

        return true;

      } else {
        return false;
      }
    }

    public override string GetDisplayPrefix() {
      return "ODBC";
    }
    public override string GetBridgeProfileType() {
      return Import.DataSource.DataSourceType.ToString();
    }

    /// <summary>
    /// Replaces the shared references left by MemberwiseClone with deep copies of both mappings
    /// and the order id options.
    /// </summary>
    protected override void DeepCopyFrom(DataProvider provider) {
      base.DeepCopyFrom(provider);

      OdbcProvider source = provider as OdbcProvider;
      OrderIdOptions = (OrderIdOptions)source.OrderIdOptions.Clone();
      Import = (FieldMapping)source.Import.Clone();
      // A null Postback in the source stays null in the copy.
      if(source.Postback != null) {
        Postback = (FieldMapping)source.Postback.Clone();
      } else {
        Postback = null;
      }
    }

    public override object Clone() {
      // MemberwiseClone alone would leave the copy sharing OrderIdOptions, Import and Postback
      // with this instance; DeepCopyFrom(this) replaces them.
      OdbcProvider clone = MemberwiseClone() as OdbcProvider;
      clone.DeepCopyFrom(this);
      return clone;
    }
    #region Scan Report
    /// <summary>
    /// Reads the record for one order id, builds a BoingDocument from it and narrows it to that
    /// order. With an order date mapping, only items from local midnight 90 days before today up to
    /// now are kept, with both bounds in UTC to match DateTimeKind.Utc; times become local only
    /// after filtering. No item left means the order id was not found.
    /// </summary>
    public override BoingDocument GetSingleScanOrder(Profile profile, string orderId) {
      OdbcImportDataRecord dataRecord = new OdbcImportDataRecord(profile);
      dataRecord.Read(orderId);
      BoingDocument doc = dataRecord.CreateBoingDocument();
      if(this.HasOrderDateImportMapping()) {
        DateTime minDate =
          (DateTime.Now).ToLocalTime().Date.Subtract(TimeSpan.FromDays(90)).ToUniversalTime();
        DateTime maxDate = DateTime.Now.ToUniversalTime();
        doc.FilterOnDates(minDate, maxDate, DateTimeKind.Utc);
      }
      doc.FilterOnOrderId(dataRecord.TrimOrderId(orderId));
      doc.ConvertToLocalTime();
      if(doc.GetItemNodes().Length == 0) {
        // Should not happen but anyway
        throw new OrderIdNotFoundException(profile, orderId);
      }
      return doc;
    }
    /// <summary>
    /// Requires the order date mapping, since the read is bounded by dates; either bound may be
    /// null. When no records are read, an empty new document replaces null, so filtering and time
    /// conversion always have a document. Afterwards maxDate, in UTC, becomes the profile's
    /// LastRefreshTime unless it is null or cancellation was requested.
    /// </summary>
    internal override BoingDocument GetBatchOrders(Profile profile, DateTime? minDate, DateTime? maxDate, ProgressCallbacks callbacks) {
      if(!this.HasOrderDateImportMapping()) {
        throw new OrderDateNotMappedException(profile);
      }
      BoingDocument doc = null;
      OdbcImportDataSet dataSet = new OdbcImportDataSet(profile, callbacks);
      int numRecordsRead = dataSet.Read(minDate, maxDate);
      if(numRecordsRead > 0) doc = dataSet.CreateBoingDocument();
      if(doc == null) doc = BoingDocument.CreateNewDocument();
      
      doc.FilterOnDates(minDate, maxDate);
      doc.ConvertToLocalTime();
      if(maxDate.HasValue && !callbacks.IsCancelRequested()) profile.LastRefreshTime = maxDate.Value.ToUniversalTime();
      return doc;
    }
    #endregion

    #region Postback
    public override void PostbackSingleScanOrder(Profile profile, string orderId, BoingDocument printResult) {
      XmlNode[] itemNodes = printResult.GetItemsForOrderId(profile, orderId);
      // The whole print result for the order is posted once, when it holds an item of the order.
      if(!string.IsNullOrEmpty(orderId) && itemNodes.Length > 0) {
        PostbackSingleItem(printResult, orderId);
      }
    }
    /// <summary>
    /// Each distinct order id is posted once. Ids are compared with BoingDocument.OrderIdsAreEqual
    /// instead of string equality, so ids that it treats as equal share one postback; items with an
    /// empty id are skipped.
    /// </summary>
    public override void PostbackBatchOrders(Profile profile, BoingDocument printResults) {
      XmlNode[] itemNodes = printResults.GetItemsForProfile(profile);
      List<string> postedOrderIds = new List<string>();
      foreach(XmlNode itemNode in itemNodes) {
        string orderId = printResults.GetOrderId(itemNode);
        if(!string.IsNullOrEmpty(orderId) && !postedOrderIds.Exists(id => BoingDocument.OrderIdsAreEqual(id, orderId))) {
          postedOrderIds.Add(orderId);
          // Each order is posted once, from its own filtered copy so the writer sees only that
          // order's items.
          BoingDocument onlyThisOrderId = (BoingDocument)printResults.Clone();
          onlyThisOrderId.FilterOnOrderId(orderId);
          PostbackSingleItem(onlyThisOrderId, orderId);
        }
      }
    }
    /// <summary>
    /// A new OdbcPostbackData is built from this provider for each order that is written.
    /// </summary>
    private void PostbackSingleItem(BoingDocument printResults, string orderId) {
      OdbcPostbackData postbackData = new OdbcPostbackData(this);
      postbackData.Write(orderId, printResults);
    }

    #endregion

    /// <summary>
    /// Only the import map is checked; fields mapped only for postback do not count.
    /// </summary>
    private bool HasFieldMapping(OdbcFieldId odbcFieldId) {
      return Import.FieldMap.ContainsKey(odbcFieldId);
    }
    internal bool HasStatusImportMapping() {
      return HasFieldMapping(OdbcFieldId.Status);
    }
    internal bool HasOrderDateImportMapping() {
      return HasFieldMapping(OdbcFieldId.OrderDate);
    }
    /// <summary>
    /// Flags are combined. For example, no OrderDate mapping and an import file ending in .xls
    /// gives Enabled | OrderDateNotMapped | AppendOnly, while a mapped order date and no data
    /// source file gives just Enabled.
    /// </summary>
    public override ProfileStatus GetStatus() {
      ProfileStatus status = ProfileStatus.Enabled;
      // Mapping check
      if(!HasFieldMapping(OdbcFieldId.OrderDate)) {
        status |= ProfileStatus.OrderDateNotMapped;
      }
      if((Import != null) && Import.IsAppendOnly) { 
        status|= ProfileStatus.AppendOnly;
      }
      return status;
    }
  }
}
