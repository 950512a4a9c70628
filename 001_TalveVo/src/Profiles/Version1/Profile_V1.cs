/*
 * Reads an older XML profile layout and turns it into the current Profile with an ODBC provider.
 * LoadAndConvert runs LoadFromDisk, which deserializes the file with XmlSerializer and returns
 * null on any error, then ToV2, then DecryptData on the result. ToV2 copies settings onto the
 * provider and rewrites the import and postback field maps through the two id-translation
 * overloads, which throw ArgumentException for an id they don't list. Clone gives a copy whose
 * lists, dictionaries and data sources are separate from this instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using TalveVo.DataProviders;
using TalveVo.DataProviders.Odbc;
using TalveVo.Profiles;

namespace TalveVo.Profiles.Version1
{
    /// <summary>
    /// XmlSerializer writes and reads the public fields under a root element named Profile and uses
    /// each field name as an element name, so renaming a field stops older files from filling it.
    /// </summary>
    [Serializable]
    [XmlRoot("Profile")]
    public class Profile_V1 : ICloneable
    {
        public string Name;
        public bool UseHiddenPostage;
        /// <summary>
        /// Field initializers run in the parameterless constructor that XmlSerializer calls, so
        /// they are the values left in place when a file lacks the matching element.
        /// </summary>
        public OrderIdOptions OrderIdOptions = new OrderIdOptions();
        public WeightUnit WeightUnit;
        public bool UseSenderPhoneAsDefault;
        public bool UseReturnAddressGraphic;
        public string ReturnAddressGraphicPath;
        /// <summary>
        /// This format string is also the fallback ToV2 writes when either date format is null or
        /// empty.
        /// </summary>
        public string MailDateFormat = "MM/dd/yyyy HH:mm:ss";
        public string PrintDateFormat = "MM/dd/yyyy HH:mm:ss";
        /// <summary>
        /// Unlike ImportDataSource this starts as null, and both Clone and ToV2 test for null
        /// before using it.
        /// </summary>
        public OdbcDataSource PostbackDataSource;
        public bool PostbackEnabled;
        public List<string> ReturnAddress = new List<string>();
        public ReturnAddressMode ReturnAddressMode = ReturnAddressMode.UsePostageMeterAddress;

        /// <summary>
        /// Clone and ToV2 call methods on this without a null check, so it relies on the
        /// initializer or on the file supplying it.
        /// </summary>
        public OdbcDataSource ImportDataSource = new OdbcDataSource();
        public SerializableDictionary<string, string> MailpieceImportCodes = new SerializableDictionary<string, string>();
        public SerializableDictionary<string, string> MailClassImportCodes = new SerializableDictionary<string, string>();
        public SerializableDictionary<string, string> TrackingServiceImportCodes = new SerializableDictionary<string, string>();
        /// <summary>
        /// Keyed by the older ImportFieldId; ToV2 rewrites each key to an OdbcFieldId through
        /// ToV2(ImportFieldId).
        /// </summary>
        public SerializableDictionary<ImportFieldId, string> ImportFieldMap = new SerializableDictionary<ImportFieldId, string>();
        public bool ImportFullAddress = true;
        public bool ImportFullName = true;

        public SerializableDictionary<string, string> MailpiecePostbackCodes = new SerializableDictionary<string, string>();
        public SerializableDictionary<string, string> MailClassPostbackCodes = new SerializableDictionary<string, string>();
        /// <summary>
        /// Keyed by PostbackFieldId and translated the same way through ToV2(PostbackFieldId).
        /// </summary>
        public SerializableDictionary<PostbackFieldId, string> PostbackFieldMap = new SerializableDictionary<PostbackFieldId, string>();
        public bool PostbackFullName = true;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances while
        /// reading a file.
        /// </summary>
        public Profile_V1()
        {
        }

        public Profile_V1(string name)
        {
            Name = name;
        }

        /// <summary>
        /// MemberwiseClone copies value fields and shares every reference, so each mutable
        /// reference field is then replaced. OrderIdOptions and the data sources get their own
        /// Clone, the list becomes a new list of the same strings, and each dictionary becomes a
        /// new one filled key by key. Strings such as Name stay shared, as strings are immutable.
        /// </summary>
        public object Clone()
        {
            Profile_V1 v1 = (Profile_V1) MemberwiseClone();
            v1.OrderIdOptions = (OrderIdOptions) OrderIdOptions.Clone();
            v1.ImportDataSource = (OdbcDataSource) ImportDataSource.Clone();
            // A null PostbackDataSource stays null in the copy instead of being cloned.
            v1.PostbackDataSource = (PostbackDataSource == null) ? (null) : ((OdbcDataSource) PostbackDataSource.Clone());
            v1.ReturnAddress = new List<string>(ReturnAddress);
            v1.MailpieceImportCodes = new SerializableDictionary<string, string>();
            v1.MailClassImportCodes = new SerializableDictionary<string, string>();
            v1.TrackingServiceImportCodes = new SerializableDictionary<string, string>();
            v1.ImportFieldMap = new SerializableDictionary<ImportFieldId, string>();
            v1.MailpiecePostbackCodes = new SerializableDictionary<string, string>();
            v1.MailClassPostbackCodes = new SerializableDictionary<string, string>();
            v1.PostbackFieldMap = new SerializableDictionary<PostbackFieldId, string>();
            // Add can't meet a duplicate key here, because the target was just created empty and
            // the source keys are already unique.
            foreach (string key in MailpieceImportCodes.Keys)
            {
                v1.MailpieceImportCodes.Add(key, MailpieceImportCodes[key]);
            }
            foreach (string key in TrackingServiceImportCodes.Keys)
            {
                v1.TrackingServiceImportCodes.Add(key, TrackingServiceImportCodes[key]);
            }
            foreach (string key in MailClassImportCodes.Keys)
            {
                v1.MailClassImportCodes.Add(key, MailClassImportCodes[key]);
            }
            foreach (ImportFieldId key in ImportFieldMap.Keys)
            {
                v1.ImportFieldMap.Add(key, ImportFieldMap[key]);
            }
            foreach (string key in MailpiecePostbackCodes.Keys)
            {
                v1.MailpiecePostbackCodes.Add(key, MailpiecePostbackCodes[key]);
            }
            foreach (string key in MailClassPostbackCodes.Keys)
            {
                v1.MailClassPostbackCodes.Add(key, MailClassPostbackCodes[key]);
            }
            foreach (PostbackFieldId key in PostbackFieldMap.Keys)
            {
                v1.PostbackFieldMap.Add(key, PostbackFieldMap[key]);
            }
            return v1;
        }

        /// <summary>
        /// Any exception is caught and becomes a null result, such as a missing file under
        /// FileMode.Open or XML that doesn't match this layout, so callers can't tell the causes
        /// apart.
        /// </summary>
        internal static Profile_V1 LoadFromDisk(string path)
        {
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof (Profile_V1));
                    // Deserialization reads straight from the stream, which is rewound to the
                    // start first.
                    stream.Position = 0L;
                    return(Profile_V1) serializer.Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A null from LoadFromDisk is passed straight back. ToV2 only marks the new profile as
        /// encrypted, and DecryptData runs on it afterwards, once every field has been copied.
        /// Exceptions from ToV2 are not caught here, such as ArgumentException for an unlisted
        /// field id.
        /// </summary>
        internal static Profile LoadAndConvert(string path)
        {
            Profile_V1 v = LoadFromDisk(path);
            if (v == null)
            {
                return null;
            }
            Profile profile = v.ToV2();
            if (profile != null)
                profile.DecryptData();
            return profile;
        }

        /// <summary>
        /// Translates an old import field id to the OdbcFieldId of the same name; for example,
        /// ImportFieldId.Weight becomes OdbcFieldId.Weight. ToV2() calls it for every key of
        /// ImportFieldMap.
        /// </summary>
        internal OdbcFieldId ToV2(ImportFieldId id)
        {
            switch (id)
            {
                case ImportFieldId.RecipientFullName:
                    return OdbcFieldId.RecipientFullName;

                case ImportFieldId.RecipientCompany:
                    return OdbcFieldId.RecipientCompany;

                case ImportFieldId.RecipientAddress1:
                    return OdbcFieldId.RecipientAddress1;

                case ImportFieldId.RecipientAddress2:
                    return OdbcFieldId.RecipientAddress2;

                case ImportFieldId.RecipientCity:
                    return OdbcFieldId.RecipientCity;

                case ImportFieldId.RecipientState:
                    return OdbcFieldId.RecipientState;

                case ImportFieldId.RecipientZip:
                    return OdbcFieldId.RecipientZip;

                case ImportFieldId.RecipientCountry:
                    return OdbcFieldId.RecipientCountry;

                case ImportFieldId.RecipientFirstName:
                    return OdbcFieldId.RecipientFirstName;

                case ImportFieldId.RecipientLastName:
                    return OdbcFieldId.RecipientLastName;

                case ImportFieldId.RecipientPhone:
                    return OdbcFieldId.RecipientPhone;

                case ImportFieldId.RecipientEmail:
                    return OdbcFieldId.RecipientEmail;

                case ImportFieldId.PrintedMessage:
                    return OdbcFieldId.PrintedMessage;

                case ImportFieldId.ReturnAddressFreeForm:
                    return OdbcFieldId.ReturnAddressFreeForm;

                case ImportFieldId.ReturnAddressName:
                    return OdbcFieldId.ReturnAddressName;

                case ImportFieldId.ReturnAddressCompany:
                    return OdbcFieldId.ReturnAddressCompany;

                case ImportFieldId.ReturnAddressLine1:
                    return OdbcFieldId.ReturnAddressLine1;

                case ImportFieldId.ReturnAddressLine2:
                    return OdbcFieldId.ReturnAddressLine2;

                case ImportFieldId.ReturnAddressCity:
                    return OdbcFieldId.ReturnAddressCity;

                case ImportFieldId.ReturnAddressState:
                    return OdbcFieldId.ReturnAddressState;

                case ImportFieldId.ReturnAddressZip:
                    return OdbcFieldId.ReturnAddressZip;

                case ImportFieldId.OrderId:
                    return OdbcFieldId.OrderId;

                case ImportFieldId.Weight:
                    return OdbcFieldId.Weight;

                case ImportFieldId.Width:
                    return OdbcFieldId.Width;

                case ImportFieldId.Height:
                    return OdbcFieldId.Height;

                case ImportFieldId.Length:
                    return OdbcFieldId.Length;

                case ImportFieldId.Mailpiece:
                    return OdbcFieldId.Mailpiece;

                case ImportFieldId.MailClass:
                    return OdbcFieldId.MailClass;

                case ImportFieldId.TrackingService:
                    return OdbcFieldId.TrackingService;

                case ImportFieldId.PackageValue:
                    return OdbcFieldId.PackageValue;
            }
            // Reached for any ImportFieldId value without a case, such as an integer cast to the
            // enum, and the exception ends the whole conversion.
            throw new ArgumentException();
        }

        /// <summary>
        /// Does the same for postback field ids. Import and postback ids both land in the one
        /// OdbcFieldId set, so ImportFieldId.OrderId and PostbackFieldId.OrderId both become
        /// OdbcFieldId.OrderId, each in its own FieldMapping.
        /// </summary>
        internal OdbcFieldId ToV2(PostbackFieldId id)
        {
            switch (id)
            {
                case PostbackFieldId.TransactionId:
                    return OdbcFieldId.TransactionId;

                case PostbackFieldId.TrackingNumber:
                    return OdbcFieldId.TrackingNumber;

                case PostbackFieldId.PostageAmount:
                    return OdbcFieldId.PostageAmount;

                case PostbackFieldId.CostCode:
                    return OdbcFieldId.CostCode;

                case PostbackFieldId.MailDate:
                    return OdbcFieldId.MailDate;

                case PostbackFieldId.PrintDate:
                    return OdbcFieldId.PrintDate;

                case PostbackFieldId.OrderId:
                    return OdbcFieldId.OrderId;

                case PostbackFieldId.RecipientFullName:
                    return OdbcFieldId.RecipientFullName;

                case PostbackFieldId.RecipientCompany:
                    return OdbcFieldId.RecipientCompany;

                case PostbackFieldId.RecipientAddress1:
                    return OdbcFieldId.RecipientAddress1;

                case PostbackFieldId.RecipientAddress2:
                    return OdbcFieldId.RecipientAddress2;

                case PostbackFieldId.RecipientCity:
                    return OdbcFieldId.RecipientCity;

                case PostbackFieldId.RecipientState:
                    return OdbcFieldId.RecipientState;

                case PostbackFieldId.RecipientZip:
                    return OdbcFieldId.RecipientZip;

                case PostbackFieldId.RecipientCountry:
                    return OdbcFieldId.RecipientCountry;

                case PostbackFieldId.RecipientFirstName:
                    return OdbcFieldId.RecipientFirstName;

                case PostbackFieldId.RecipientLastName:
                    return OdbcFieldId.RecipientLastName;

                case PostbackFieldId.RecipientPhone:
                    return OdbcFieldId.RecipientPhone;

                case PostbackFieldId.RecipientEmail:
                    return OdbcFieldId.RecipientEmail;

                case PostbackFieldId.Weight:
                    return OdbcFieldId.Weight;

                case PostbackFieldId.Mailpiece:
                    return OdbcFieldId.Mailpiece;

                case PostbackFieldId.MailClass:
                    return OdbcFieldId.MailClass;

                case PostbackFieldId.InsuranceFee:
                    return OdbcFieldId.InsuranceFee;

                case PostbackFieldId.InsuredValue:
                    return OdbcFieldId.InsuredValue;

                case PostbackFieldId.Status:
                    return OdbcFieldId.Status;
            }
            // Any PostbackFieldId value without a case ends up here and aborts ToV2() for the
            // profile.
            throw new ArgumentException();
        }

        /// <summary>
        /// Builds a fresh Profile rather than filling an existing one. The id comes from GenerateId
        /// because this layout stores no id, and the email and phone settings get fixed values
        /// because the old layout has no fields for them.
        /// </summary>
        internal Profile ToV2()
        {
            Profile profile = new Profile(ProviderType.Odbc);
            profile.ProfileType = ProfileType.Odbc;
            profile.GenerateId();
            profile.Name = Name;
            profile.encrypted = true;
            profile.ReturnAddress = ReturnAddress;
            profile.ReturnAddressGraphicPath = ReturnAddressGraphicPath;
            profile.SendEmailNotification = false;
            profile.SenderPhoneNumber = string.Empty;
            profile.UseHiddenPostage = UseHiddenPostage;
            profile.UseReturnAddressGraphic = UseReturnAddressGraphic;
            // The field's enum is translated to TalveVo.Profiles.ReturnAddressMode:
            // UseStaticAddress maps to UseStaticAddress, and every other value, including
            // UsePostageMeterAddress, maps to UsePostageMeterAddress.
            profile.ReturnAddressMode = (ReturnAddressMode == ReturnAddressMode.UseStaticAddress) ? (TalveVo.Profiles.ReturnAddressMode.UseStaticAddress) : (TalveVo.Profiles.ReturnAddressMode.UsePostageMeterAddress);
            // The as-cast gives null for anything other than an OdbcProvider, so the settings
            // below rely on the Profile built with ProviderType.Odbc holding one.
            OdbcProvider provider = profile.Provider as OdbcProvider;
            provider.OrderIdOptions = this.OrderIdOptions.ToV2();
            // Pounds stays Pounds; Ounces and any other value, including an unnamed one, become
            // Ounces.
            switch (WeightUnit)
            {
                case WeightUnit.Pounds:
                    provider.WeightUnit = TalveVo.DataProviders.Odbc.WeightUnit.Pounds;
                    break;

                case WeightUnit.Ounces:
                default:
                    provider.WeightUnit = TalveVo.DataProviders.Odbc.WeightUnit.Ounces;
                    break;
            }
            provider.MailDateFormat = MailDateFormat;
            // A null or empty format from the file, for example an empty MailDateFormat element,
            // is replaced with the default instead of being carried over.
            if (string.IsNullOrEmpty(provider.MailDateFormat))
            {
                provider.MailDateFormat = "MM/dd/yyyy HH:mm:ss";
            }
            provider.PrintDateFormat = PrintDateFormat;
            if (string.IsNullOrEmpty(provider.PrintDateFormat))
            {
                provider.PrintDateFormat = "MM/dd/yyyy HH:mm:ss";
            }
            provider.UseSenderPhoneAsDefault = UseSenderPhoneAsDefault;
            // Import gets a new FieldMapping that is always filled, with each code table copied
            // into it key by key.
            provider.Import = new FieldMapping();
            provider.Import.DataSource = ImportDataSource.ToV2();
            foreach (string code in MailpieceImportCodes.Keys)
            {
                provider.Import.MailpieceCodes.Add(code, MailpieceImportCodes[code]);
            }
            foreach (string code in MailClassImportCodes.Keys)
            {
                provider.Import.MailClassCodes.Add(code, MailClassImportCodes[code]);
            }
            foreach (string code in TrackingServiceImportCodes.Keys)
            {
                provider.Import.TrackingServiceCodes.Add(code, TrackingServiceImportCodes[code]);
            }
            foreach (ImportFieldId id in ImportFieldMap.Keys)
            {
                // Each key is translated to an OdbcFieldId and its string value is copied
                // unchanged; a key with no translation throws ArgumentException.
                provider.Import.FieldMap.Add(ToV2(id), ImportFieldMap[id]);
            }
            provider.Import.UseFullAddress = ImportFullAddress;
            provider.Import.UseFullName = ImportFullName;
            provider.PostbackEnabled = PostbackEnabled;
            // Postback always gets a new FieldMapping, but its data source, codes, field map and
            // UseFullName are set only when the file had a PostbackDataSource; PostbackEnabled is
            // copied either way.
            provider.Postback = new FieldMapping();
            if (PostbackDataSource != null)
            {
                provider.Postback.DataSource = PostbackDataSource.ToV2();
                // The postback side has no tracking-service table, so only mailpiece and mail
                // class codes are copied.
                foreach (string code in MailpiecePostbackCodes.Keys)
                {
                    provider.Postback.MailpieceCodes.Add(code, MailpiecePostbackCodes[code]);
                }
                foreach (string code in MailClassPostbackCodes.Keys)
                {
                    provider.Postback.MailClassCodes.Add(code, MailClassPostbackCodes[code]);
                }
                foreach (PostbackFieldId id in PostbackFieldMap.Keys)
                {
                    provider.Postback.FieldMap.Add(ToV2(id), PostbackFieldMap[id]);
                }
                provider.Postback.UseFullName = PostbackFullName;
            }
            return profile;
        }
    }
}
