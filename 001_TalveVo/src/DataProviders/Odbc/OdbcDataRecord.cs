using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using TalveVo.Profiles;

namespace TalveVo.DataProviders.Odbc
{
	/// <summary>
	/// One imported row: holds the configured column mappings for a profile and the string values
	/// read for them from the current reader row.
	/// </summary>
	internal class OdbcDataRecord
	{
		private class ImportFieldValue
		{
			internal OdbcFieldId FieldId;
			internal string UserFieldName;
			internal Type FieldType;
			internal int FieldIndex;
			internal string Value;
		}

		private List<ImportFieldValue> importFieldList;
		private Profile profile;
		private OdbcProvider odbcProvider;

		internal OdbcDataRecord(Profile profile)
		{
			this.profile = profile;
			this.odbcProvider = profile.Provider as OdbcProvider;
			// The field list is built once from the profile's map; each later ImportDatabaseRecord
			// call fills in indices, types and values on these same entries.
			BuildFieldList(odbcProvider.Import.FieldMap);
		}

		/// <summary>
		/// Returns the field value for the specified field, or <c>null</c> if the
		/// specified field was not found in the database.
		/// </summary>
		/// <param name="fieldId">The field to get the value for.</param>
		internal string GetFieldValue(OdbcFieldId fieldId)
		{
			// First look the value up in the importFieldList...
			ImportFieldValue field = LookupFieldValue(fieldId);
			if (field == null || field.Value == null)
			{
				// If the mapped DB field was not found in the resultset, or if the
				// mapping was not defined...
				// Return <null>
				return null;
			}

			// All enum values get mapped here...
			switch (fieldId)
			{
				// Raw codes are matched against the configured keys ignoring case; the result is
				// the numeric enum value as a string, or null when no key matches or the external
				// name has no enum value.
				case OdbcFieldId.MailClass:
				{
					MailClassMapping mapping;
					foreach (string key in odbcProvider.Import.MailClassCodes.Keys)
					{
						if (string.Compare(key, field.Value, true) == 0)
						{
							string externalName = odbcProvider.Import.MailClassCodes[key];
							if (TalveVoBatch.MailClasses.TryGetEnumValueForExternalName(externalName, out mapping))
							{
								return ((int) mapping).ToString();
							}
						}
					}
					return null;
				}

				case OdbcFieldId.Mailpiece:
				{
					Mailpiece mapping;
					foreach (string key in odbcProvider.Import.MailpieceCodes.Keys)
					{
						if (string.Compare(key, field.Value, true) == 0)
						{
							string externalName = odbcProvider.Import.MailpieceCodes[key];
							if (TalveVoBatch.Mailpieces.TryGetEnumValueForExternalName(externalName, out mapping))
							{
								return mapping.EnumValue.ToString();
							}
						}
					}
					return null;
				}

				case OdbcFieldId.TrackingService:
				{
					int mapping;
					foreach (string key in odbcProvider.Import.TrackingServiceCodes.Keys)
					{
						if (string.Compare(key, field.Value, true) == 0)
						{
							string externalName = odbcProvider.Import.TrackingServiceCodes[key];
							if (TalveVoBatch.TrackingServices.TryGetEnumValueForExternalName(externalName, out mapping))
							{
								return mapping.ToString();
							}
						}
					}
					return null;
				}

				case OdbcFieldId.Status:
				{
					OrderStatus mapping;
					foreach (string key in odbcProvider.Import.StatusCodes.Keys)
					{
						if (string.Compare(key, field.Value, true) == 0)
						{
							string externalName = odbcProvider.Import.StatusCodes[key];
							if (TalveVoBatch.StatusCodes.TryGetEnumValueForExternalName(externalName, out mapping))
							{
								return ((int) mapping).ToString();
							}
						}
					}
					return null;
				}

				case OdbcFieldId.Weight:
				{
					// Weight is stored as ounces: a value of "2.5" in pounds becomes 40.0.
					// Convert.ToDecimal throws on a non-numeric value.
					if (odbcProvider.WeightUnit == WeightUnit.Pounds)
					{
						decimal convertedWeight = Convert.ToDecimal(field.Value) * 16;
						return convertedWeight.ToString();
					}
					return field.Value;
				}

				case OdbcFieldId.OrderDate:
				{
					return field.Value;
				}

				default:
				{
					return field.Value;
				}
			}
		}

		/// <summary>
		/// Returns the field value for the specified field as a String; if the specified
		/// field was not found in the database then <see cref="String.Empty"/> is returned.
		/// </summary>
		/// <param name="fieldId">The field to get the value for.</param>
		/// <remarks>This method was specifically created to make the code easier to read.</remarks>
		internal string GetStringValue(OdbcFieldId fieldId)
		{
			string value = GetFieldValue(fieldId);
			// Turns a missing or unmapped field into an empty string so callers can parse or
			// concatenate without null checks.
			return (value != null) ? value : string.Empty;
		}

		/// <summary>
		/// The order matters: column indices must be resolved against this reader before values can
		/// be read by index.
		/// </summary>
		internal void ImportDatabaseRecord(OdbcDataReader reader)
		{
			AssignDatabaseFieldsToFieldList(reader);
			GetFieldValuesFromDatabase(reader);
		}
		
		private void BuildFieldList(SerializableDictionary<OdbcFieldId,string> fieldMap)
		{
			importFieldList = new List<ImportFieldValue>();

			foreach (OdbcFieldId fieldId in fieldMap.Keys)
			{
				ImportFieldValue field = new ImportFieldValue();
				field.FieldId = fieldId;
				// Stored upper-cased, although the column match is also case-insensitive.
				field.UserFieldName = fieldMap[fieldId].ToUpper();
				// -1 marks a mapped column that is absent from the result set; it stays -1 until a
				// matching column name is found.
				field.FieldIndex = -1;
				field.FieldType = null;

				importFieldList.Add(field);
			}
		}

		private void AssignDatabaseFieldsToFieldList(OdbcDataReader reader)
		{
			for (int i = 0; i < reader.FieldCount; i++)
			{
				string fieldName = reader.GetName(i);

				// Several mappings may name the same column; each of them gets the index.
				foreach (ImportFieldValue field in importFieldList)
				{
					if (string.Compare(field.UserFieldName, fieldName, true) == 0)
					{
						field.FieldIndex = i;
						field.FieldType = reader.GetFieldType(i);
					}
				}
			}
		}

		private void GetFieldValuesFromDatabase(OdbcDataReader reader)
		{
			foreach (ImportFieldValue field in importFieldList)
			{
				// A value read for an earlier row must not stand for this one.
				field.Value = null;
				try
				{
					if (field.FieldIndex == -1)
					{
						// The mapped field was not found in the DB resultset...
						// Just go to next field...
						continue;
					}

					// A DBNull column leaves Value null.
					if (reader.IsDBNull(field.FieldIndex))
					{
						// DB field was null or it could have been a DataType we did not map...
						continue;
					}

					GetTypedFieldValue(reader, field);
				}
				catch (Exception x)
				{
					SmuiApi.LogMessage(x);
					// A failed field keeps no value for this row; the fields after it are still
					// read.
					continue;
				}
			}
		}

		private ImportFieldValue LookupFieldValue(OdbcFieldId fieldId)
		{
			foreach (ImportFieldValue field in importFieldList)
			{
				if (field.FieldId == fieldId)
				{
					return field;
				}
			}

			return null;
		}

		private void GetTypedFieldValue(OdbcDataReader reader, ImportFieldValue field)
		{
			if (field.FieldType == typeof(int))
			{
				field.Value = reader.GetInt32(field.FieldIndex).ToString();
				return;
			}
			if (field.FieldType == typeof(string))
			{
				field.Value = reader.GetString(field.FieldIndex).ToString();
				return;
			}
			if (field.FieldType == typeof(DateTime))
			{
				field.Value = reader.GetDateTime(field.FieldIndex).ToString();
				return;
			}
			if (field.FieldType == typeof(decimal))
			{
				field.Value = reader.GetDecimal(field.FieldIndex).ToString();
				return;
			}
			if (field.FieldType == typeof(double))
			{
				field.Value = reader.GetDouble(field.FieldIndex).ToString();
				return;
			}
			if (field.FieldType == typeof(byte))
			{
				field.Value = Convert.ToInt32(reader.GetByte(field.FieldIndex)).ToString();
				return;
			}
			if (field.FieldType == typeof(bool))
			{
				field.Value = reader.GetBoolean(field.FieldIndex).ToString().ToLower();
				return;
			}
			if (field.FieldType == typeof(float))
			{
				field.Value = reader.GetFloat(field.FieldIndex).ToString();
				return;
			}
			if (field.FieldType == typeof(long))
			{
				field.Value = reader.GetInt64(field.FieldIndex).ToString();
				return;
			}

			// Columns of any other type get no value and act as absent.
			SmuiApi.LogMessage("OdbcImportDataRecord.GetTypedFieldValue: Unknown DB datatype " + field.FieldType.ToString());
		}

		internal bool IsInternationalAddress()
		{
			string country = GetFieldValue(OdbcFieldId.RecipientCountry);

			// An empty or blank country is treated as domestic.
			if (string.IsNullOrEmpty(country) || country.Trim().Length == 0)
			{
				// If no Country was mapped, assume domestic...
				return false;
			}

			StringBuilder strippedStateName = new StringBuilder();

			// Strip out non-letters so we can compare against these values:
			//	"UnitedStates"
			//	"UnitedStatesofAmerica"
			//	"US"
			//	"USA"
			//	"USofA"

			foreach (char c in country)
			{
				// Spaces and punctuation are dropped, so "U.S.A." and "United States" both match,
				// ignoring case.
				if (Char.IsLetter(c))
				{
					strippedStateName.Append(c);
				}
			}

			string cleanName = strippedStateName.ToString();

			string[] usValues = new string[]
			{
				"UnitedStates",
				"UnitedStatesofAmerica",
				"US",
				"USA",
				"USofA",
			};

			bool isUS = false;
			for (int i = 0; i < usValues.Length && (! isUS); i++)
			{
				isUS = (0 == string.Compare(cleanName, usValues[i], true));
			}

			return ! isUS;
		}

		/// <summary>
		/// Checks if the specified mapped field has any content.
		/// An field is constesidered to "have content" if the value is 
		/// not <c>null</c>.
		/// </summary>
		/// <param name="fieldId">The field to check.</param>
		internal bool HasField(OdbcFieldId fieldId)
		{
			string fieldValue = GetFieldValue(fieldId);
			return (fieldValue != null);
		}

		/// <summary>
		/// Checks if the specified mapped field has any character content.
		/// An field is constesidered to "have content" if the value is 
		/// not <c>null</c> or <see cref="String.Empty"/>.
		/// </summary>
		/// <param name="fieldId">The field to check.</param>
		internal bool HasRawContent(OdbcFieldId fieldId)
		{
			ImportFieldValue field = LookupFieldValue(fieldId);
			// Unlike HasContent, this tests the raw database text before code mapping, so an
			// unmatched status code still counts as present.
			return field != null && field.Value != null && field.Value.Trim().Length > 0;
		}

		/// <summary>
		/// Checks if the specified mapped field has any character content.
		/// An field is constesidered to "have content" if the value is 
		/// not <c>null</c> or <see cref="String.Empty"/>.
		/// </summary>
		/// <param name="fieldId">The field to check.</param>
		internal bool HasContent(OdbcFieldId fieldId)
		{
			string fieldValue = GetFieldValue(fieldId);
			return (fieldValue != null) && (fieldValue.Trim().Length > 0);
		}

		/// <summary>
		/// Checks if any one of the specified fields has content.
		/// </summary>
		internal bool HasAny(params OdbcFieldId[] ids)
		{
			foreach (OdbcFieldId id in ids)
			{
				if (HasContent(id))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns <c>true</c> if any character data has been read from the database,
		/// otherwise returns <c>false</c>.
		/// </summary>
		internal bool HasAnyContent()
		{
			// True as soon as any mapped field yields non-blank text after mapping.
			foreach (ImportFieldValue field in importFieldList)
			{
				if (HasContent(field.FieldId))
				{
					return true;
				}
			}

			return false;
		}

		internal bool HasReturnAddressFields()
		{
			return HasAny(OdbcFieldId.ReturnAddressName,
				OdbcFieldId.ReturnAddressCompany,
				OdbcFieldId.ReturnAddressLine1,
				OdbcFieldId.ReturnAddressLine2,
				OdbcFieldId.ReturnAddressCity,
				OdbcFieldId.ReturnAddressState,
				OdbcFieldId.ReturnAddressZip);
		}

		internal bool HasRecipientFields()
		{
			return HasAny(OdbcFieldId.RecipientAddress1,
				OdbcFieldId.RecipientAddress2,
				OdbcFieldId.RecipientCity,
				OdbcFieldId.RecipientCompany,
				OdbcFieldId.RecipientCountry,
				OdbcFieldId.RecipientEmail,
				OdbcFieldId.RecipientFirstName,
				OdbcFieldId.RecipientFullName,
				OdbcFieldId.RecipientLastName,
				OdbcFieldId.RecipientPhone,
				OdbcFieldId.RecipientState,
				OdbcFieldId.RecipientZip);
		}

		/// <summary>
		/// Appends one Item element under the document's print element; a child is written only
		/// when its field has non-blank content.
		/// </summary>
		internal void AddItemToBoing(BoingDocument bp)
		{
			XmlNode item = bp.AddChild(bp.PrintElement, "Item");

			AddChildIfPresent(bp, item, "OrderDate", OdbcFieldId.OrderDate);
			AddChildIfPresent(bp, item, "OrderID", OdbcFieldId.OrderId);
			AddDimensions(bp, item);
			AddMailClass(bp, item);
			AddChildIfPresent(bp, item, "PrintedMemo", OdbcFieldId.PrintedMessage);
			AddRecipient(bp, item);
			AddSender(bp, item);
			AddServices(bp, item);
			AddChildIfPresent(bp, item, "WeightOz", OdbcFieldId.Weight);
		}

		internal bool ItemQualifiesForImport()
		{
			bool qualifies = false;

			if (odbcProvider.HasStatusImportMapping())
			{
				// A blank or missing status imports the row; a status that cannot be mapped gives
				// null here and the row is skipped.
				if (! HasRawContent(OdbcFieldId.Status))
				{
					// No status code exists for this record; always import...
					qualifies = true;
				}
				else
				{
					// Check Order Status...
					string statusCode = GetFieldValue(OdbcFieldId.Status);
					if (! string.IsNullOrEmpty(statusCode))
					{
						try
						{
							// statusCode is the numeric enum value produced by GetFieldValue, so
							// Enum.Parse reads it as a number.
							OrderStatus status = (OrderStatus) Enum.Parse(typeof(OrderStatus), statusCode);
							qualifies = (status == OrderStatus.Unprinted);
						}
						catch (Exception)
						{
							// They must have mapped the Status code wrong for this
							// import file.  For example, maybe the user
							// mapped the Status code from a field that contains the
							// character "y" followed by spaces.  This status
							// selector cannot make any sense of "y ".  In that case,
							// don't try to import this row...
							qualifies = false;
						}
					}
				}
			}
			else
			{
				// No Status Code was mapped, so always import...
				qualifies = true;
			}

			return qualifies;
		}

		private void AddDimensions(BoingDocument bp, XmlNode item)
		{
			if (HasAny(OdbcFieldId.Length,OdbcFieldId.Width,OdbcFieldId.Height))
			{
				XmlElement dimensions = (XmlElement) bp.AddChild(item, "PackageDimensions");

				if (HasContent(OdbcFieldId.Height))
				{
					dimensions.SetAttribute("Height", GetFieldValue(OdbcFieldId.Height));
				}
				if (HasContent(OdbcFieldId.Length))
				{
					dimensions.SetAttribute("Length", GetFieldValue(OdbcFieldId.Length));
				}
				if (HasContent(OdbcFieldId.Width))
				{
					dimensions.SetAttribute("Width", GetFieldValue(OdbcFieldId.Width));
				}
			}
		}

		private void AddServices(BoingDocument bp, XmlNode item)
		{
			XmlNode services = bp.AddChild(item, "Services");

			if (HasContent(OdbcFieldId.TrackingService))
			{
				string trackingService = GetFieldValue(OdbcFieldId.TrackingService);
				int mapping;

				// Only the mapped values 1 and 2 add a service element; any other value leaves
				// Services empty.
				if (int.TryParse(trackingService, out mapping) && TalveVoBatch.TrackingServices.TryGetExternalName(mapping, out trackingService))
				{
					if (mapping == 1)
					{
						bp.AddChildValue(services, "SignatureConfirmation", true);
					}
					else if (mapping == 2)
					{
						bp.AddChildValue(services, "DeliveryConfirmation", true);
					}
				}
			}
		}

		private void AddRecipient(BoingDocument bp, XmlNode item)
		{
			// The Recipient element is always written, even when it stays empty.
			XmlNode recipient = bp.AddChild(item, "Recipient");

			if (! HasRecipientFields())
			{
				return;
			}

			bool isInternational = IsInternationalAddress();

			XmlNode addressFields = bp.AddChild(recipient, "AddressFields");

			AddChildIfPresent(bp, addressFields, "Address1", OdbcFieldId.RecipientAddress1);
			AddChildIfPresent(bp, addressFields, "Address2", OdbcFieldId.RecipientAddress2);
			AddChildIfPresent(bp, addressFields, "City", OdbcFieldId.RecipientCity);
			AddChildIfPresent(bp, addressFields, "Company", OdbcFieldId.RecipientCompany);
			AddChildIfPresent(bp, addressFields, "Country", OdbcFieldId.RecipientCountry);

			AddChildIfPresent(bp, addressFields, "FullName", OdbcFieldId.RecipientFullName);
			AddChildIfPresent(bp, addressFields, "FirstName", OdbcFieldId.RecipientFirstName);
			AddChildIfPresent(bp, addressFields, "LastName", OdbcFieldId.RecipientLastName);

			// A non-US country writes the state as Province and the zip as PostalCode without
			// padding.
			AddChildIfPresent(bp, addressFields, isInternational ? "Province" : "State", OdbcFieldId.RecipientState);

			if (HasContent(OdbcFieldId.RecipientZip))
			{
				string zipCode = GetFieldValue(OdbcFieldId.RecipientZip);

				if (isInternational)
				{
					bp.AddChildValue(addressFields, "PostalCode", zipCode);
				}
				else
				{
					bp.AddChildValue(addressFields, "ZIP", FixDomesticZipCode(zipCode));
				}
			}

			if (HasContent(OdbcFieldId.RecipientPhone))
			{
				XmlNode numbers = bp.AddChild(addressFields, "OrderedPhoneNumbers");
				bp.AddChildValue(numbers, "Number", GetFieldValue(OdbcFieldId.RecipientPhone));
			}

			if (HasContent(OdbcFieldId.RecipientEmail))
			{
				XmlNode addresses = bp.AddChild(addressFields, "OrderedEmailAddresses");
				bp.AddChildValue(addresses, "Address", GetFieldValue(OdbcFieldId.RecipientEmail));
			}
		}

		internal class MailClassInfo
		{
			internal MailClass mailClass = MailClass.MAIL_CLASS_UNKNOWN;
			internal Mailpiece formFactor = new Mailpiece();
			internal bool isFlatRate = false;
			internal bool isSmall = false;
			internal bool isLarge = false;
		}

		private void AddMailClass(BoingDocument bp, XmlNode item)
		{
			MailClassInfo info;
			GetMailClassInfo(out info);

			if (IsInternationalAddress())
			{
				string globalMailService = BoingDocument.GetGlobalMailServiceName(info.mailClass, info.formFactor);
				if (! string.IsNullOrEmpty(globalMailService))
				{
					bp.AddChildValue(item, "GlobalMailService", globalMailService);
				}
			}
			else
			{
				string mailClassService = BoingDocument.GetMailClassName(info.mailClass);
				if (! string.IsNullOrEmpty(mailClassService))
				{
					bp.AddChildValue(item, "MailClass", mailClassService);
				}
				string formFactor = BoingDocument.GetFormFactorName(info.formFactor);
				if (! string.IsNullOrEmpty(formFactor))
				{
					bp.AddChildValue(item, "Mailpiece", formFactor);
				}
			}
		}

		private void AddSender(BoingDocument bp, XmlNode item)
		{
			// The free-form address takes priority; the discrete fields are used only when it is
			// blank.
			if (! (HasContent(OdbcFieldId.ReturnAddressFreeForm) || HasReturnAddressFields()))
			{
				return;
			}

			XmlNode sender = bp.AddChild(item, "Sender");

			// First check for a free-form multiline address from the database...
			if (HasContent(OdbcFieldId.ReturnAddressFreeForm))
			{
				XmlNode fullAddress = bp.AddChild(sender, "MultilineAddress");

				string address = GetFieldValue(OdbcFieldId.ReturnAddressFreeForm);
				// Lines split on '\n' only, so a "\r\n" ending leaves a trailing '\r' on each
				// line.
				string[] lines = address.Split('\n');

				foreach (string line in lines)
				{
					bp.AddChildValue(fullAddress, "Line", line);
				}
			}
			else
			{
				// If they did not map a free-form return address to any field,
				// check to see if a discrete value was mapped for any part
				// of the return address...
				if (HasReturnAddressFields())
				{
					AddChildIfPresent(bp, sender, "FullName", OdbcFieldId.ReturnAddressName);
					AddChildIfPresent(bp, sender, "Company", OdbcFieldId.ReturnAddressCompany);
					AddChildIfPresent(bp, sender, "Address1", OdbcFieldId.ReturnAddressLine1);
					AddChildIfPresent(bp, sender, "Address2", OdbcFieldId.ReturnAddressLine2);
					AddChildIfPresent(bp, sender, "City", OdbcFieldId.ReturnAddressCity);
					AddChildIfPresent(bp, sender, "State", OdbcFieldId.ReturnAddressState);

					if (HasContent(OdbcFieldId.ReturnAddressZip))
					{
						string zipCode = GetFieldValue(OdbcFieldId.ReturnAddressZip);
						string cleanZipCode = FixDomesticZipCode(zipCode);
						bp.AddChildValue(sender, "ZIP", cleanZipCode);
					}
				}
			}
		}

		private void AddChildIfPresent(BoingDocument bp, XmlNode parent, string name, OdbcFieldId odbcFieldId)
		{
			if (HasContent(odbcFieldId))
			{
				bp.AddChildValue(parent, name, GetFieldValue(odbcFieldId));
			}
		}
		
		private void GetMailClassInfo(out MailClassInfo info)
		{
			info = new MailClassInfo();

			// A missing or unparsable mail class stays SHIPPER_UNKNOWN_MAIL_CLASS, and a bad
			// mailpiece value leaves the default form factor.
			MailClassMapping mapping = MailClassMapping.SHIPPER_UNKNOWN_MAIL_CLASS;

			if (HasContent(OdbcFieldId.MailClass))
			{
				try
				{
					mapping = (MailClassMapping) Int32.Parse(GetStringValue(OdbcFieldId.MailClass));
				}
				catch (Exception)
				{
				}
			}

			int mailpiece = -1;

			if (HasContent(OdbcFieldId.Mailpiece))
			{
				try
				{
					mailpiece = Int32.Parse(GetStringValue(OdbcFieldId.Mailpiece));
				}
				catch (Exception)
				{
				}
			}
			if (mailpiece != -1)
			{
				info.formFactor = new Mailpiece(mailpiece);
			}

			if (TalveVoBatch.IsDomestic(mapping))
			{
				info.mailClass = TalveVoBatch.DomesticMailClassMappings[mapping];
			}
			else if (TalveVoBatch.IsInternational(mapping))
			{
				InternationalService service = TalveVoBatch.InternationalMailClassMappings[mapping];
				// International services set both mail class and form factor, replacing any mapped
				// mailpiece.
				SmuiApi.InternationalServiceToMailClassMailpiece(service, out info.mailClass, out info.formFactor);
			}
		}

		private static string FixDomesticZipCode(string strzip)
		{
			// Convert *short* numeric zip codes like "3" to "00003".
			long lngzip;
			// Only positive numbers shorter than five characters are padded: "3" gives "00003";
			// "0", "12345-6789" and non-numeric text are returned as they are.
			if (
				(! string.IsNullOrEmpty(strzip)) &&
				long.TryParse(strzip,out lngzip) &&
				(lngzip > 0) &&
				(strzip.Length < 5))
			{
				strzip = strzip.PadLeft(5,'0');
			}

			return strzip;
		}
	}
}
