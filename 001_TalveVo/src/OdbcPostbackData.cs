/*
 * Writes the result of a printed order back into a row of a user's ODBC table, using the profile's
 * map from print-result fields to the user's column names. Write runs a fixed sequence. It builds
 * the field list from the map, then runs a probe SELECT that learns each mapped column's data type
 * and whether the order's row exists. It converts the print values into column text, then builds
 * and executes one UPDATE or INSERT. The instance fields carry state between these steps, so the
 * helpers only work when called in Write's order on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.Text;

using TalveVo.DataProviders.Odbc;
using TalveVo.Profiles;

namespace TalveVo
{
    /// <summary>
    /// Write overwrites orderId and postbackFields on every call, so an instance holds the state of
    /// one order at a time.
    /// </summary>
    public class OdbcPostbackData
    {
        /// <summary>
        /// Supplies every postback setting the steps read: connection string, table name, field
        /// map, code tables, date formats and weight unit.
        /// </summary>
        private OdbcProvider odbcProvider;
        /// <summary>
        /// Set by Write and read by the probe query, the print-data map and the UPDATE's WHERE
        /// clause.
        /// </summary>
        private string orderId = null;
        /// <summary>
        /// One entry per field-map key, rebuilt on each Write; the probe fills in each entry's
        /// column type and CopyPrintResultToFieldList fills in its value.
        /// </summary>
        private List<PostbackFieldTypeInfo> postbackFields;
        /// <summary>
        /// User column mapped to OrderId; it keys the probe query and the UPDATE's WHERE clause,
        /// and keeps its last value if a later map has no OrderId key.
        /// </summary>
        private string tableKeyColumnName = null;

        public OdbcPostbackData(OdbcProvider provider)
        {
            odbcProvider = provider;
        }

        public void Write(string orderId, BoingDocument printResult)
        {
            if (!odbcProvider.PostbackEnabled)
            {
                SmuiApi.LogMessage("Postback is disabled in the profile.");
                return;
            }

            // One connection is shared by the probe and the final statement; the using block
            // disposes it even when a step throws.
            using (OdbcConnection connection = new OdbcConnection(odbcProvider.Postback.DataSource.ConnectionString))
            {
                connection.Open();

                this.orderId = orderId;

                // Must run before the probe, which reads postbackFields and tableKeyColumnName.
                BuildPostbackFieldList(odbcProvider.Postback.FieldMap);

                // Besides reporting whether the row exists, the probe records each column's CLR
                // type, which later picks the date format and whether values are quoted.
                bool recordFound = GetColumnDataTypes(connection);

                Dictionary<OdbcFieldId, string> clientPrintData = GetPrintData(printResult);
                // A null print-data map ends the write without touching the table.
                if (clientPrintData == null)
                    return;
                // Runs after the probe because date fields choose their format from the column
                // type it recorded.
                CopyPrintResultToFieldList(odbcProvider.Postback.FieldMap, clientPrintData);

                string queryString;

                // A CSV data source always gets a new row appended; any other source updates the
                // existing row when the probe found one and inserts otherwise.
                if ((odbcProvider.Postback.DataSource.DataSourceType == OdbcDataSourceType.CsvFile) || (recordFound == false))
                {
                    queryString = BuildInsertQueryString(connection);
                }
                else
                {
                    queryString = BuildUpdateQueryString(connection);
                }

                // BuildUpdateQueryString returns null when no mapped field has a value, and then
                // nothing is written.
                if (!string.IsNullOrEmpty(queryString))
                {
                    WriteDataToDB(connection, queryString);
                }

                connection.Close();
            }
        }


        /// <summary>
        /// Turns the profile's field map into the working list, one entry per key, pairing the
        /// internal field id with the user's column name.
        /// </summary>
        private void BuildPostbackFieldList(SerializableDictionary<OdbcFieldId, string> fieldMap)
        {
            postbackFields = new List<PostbackFieldTypeInfo>();
            foreach (OdbcFieldId key in fieldMap.Keys)
            {
                PostbackFieldTypeInfo fieldTypeInfo = new PostbackFieldTypeInfo();
                fieldTypeInfo.DaltedorFieldName = key;
                fieldTypeInfo.UserFieldName = fieldMap[key];
                postbackFields.Add(fieldTypeInfo);
                // The OrderId mapping doubles as the table's key column for lookups and updates.
                if (key == OdbcFieldId.OrderId)
                {
                    tableKeyColumnName = fieldMap[key];
                }
            }
        }

        /// <summary>
        /// Probes the table with a SELECT of every mapped column filtered on the order id and
        /// returns whether a row matched. For order "1042" the first query ends in = '1042' and the
        /// second in = 1042, so the key matches whether it is a text or a numeric column. For order
        /// "A7" ToSqlLiteral quotes both, so the two queries are identical.
        /// </summary>
        private bool GetColumnDataTypes(OdbcConnection connection)
        {
            StringBuilder fieldNameList = new StringBuilder();
            StringBuilder searchOrderIdWithQuotes = new StringBuilder();
            StringBuilder searchOrderIdWithoutQuotes = new StringBuilder();
            bool isRowFound = false;
            OdbcCommandBuilder commandBuilder = new OdbcCommandBuilder();


            string delimiter = "";

            fieldNameList.Append("SELECT ");
            // create a list of user field names will we query
            // ultimately to determine the data types of each field
            // and to see if the order id column 
            foreach (PostbackFieldTypeInfo postbackField in postbackFields)
            {
                fieldNameList.Append(delimiter);
                // Identifier quoting comes from the driver through OdbcCommandBuilder, so names
                // with spaces or reserved words still parse.
                fieldNameList.Append(string.Format("{0}", commandBuilder.QuoteIdentifier(postbackField.UserFieldName, connection)));
                if (delimiter.Length == 0)
                    delimiter = ", ";
            }
            fieldNameList.Append(string.Format(" FROM {0}", commandBuilder.QuoteIdentifier(odbcProvider.Postback.DataSource.TableName, connection)));
            searchOrderIdWithQuotes.Append(fieldNameList.ToString());
            searchOrderIdWithQuotes.Append(" WHERE " + commandBuilder.QuoteIdentifier(tableKeyColumnName, connection) + " = " + ToSqlLiteral(orderId, true));
            searchOrderIdWithoutQuotes.Append(fieldNameList.ToString());
            searchOrderIdWithoutQuotes.Append(" WHERE " + commandBuilder.QuoteIdentifier(tableKeyColumnName, connection) + " = " + ToSqlLiteral(orderId, false));

            // Perform two queries, one with quotes for the orderid and one without so
            // that we can determine if it is a char or a number when we see the data types.
            // When both fail, the last error is raised rather than guessing at the row.
            Exception lookupError = null;
            // The quoted form is tried first, and the loop returns on the first query that runs
            // without an exception.
            foreach (string queryString in new string[] { searchOrderIdWithQuotes.ToString(), searchOrderIdWithoutQuotes.ToString() })
            {
                bool dbAccessSuccess = true;
                OdbcCommand command = null;
                OdbcDataReader reader = null;
                try
                {
                    command = new OdbcCommand(queryString, connection);
                    // Only the first row is needed: its schema supplies the column types and its
                    // presence answers whether the order exists.
                    reader = command.ExecuteReader(CommandBehavior.SingleRow);
                    reader.Read();
                    for (int index = 0; index < reader.FieldCount; index++)
                    {
                        string userFieldName = reader.GetName(index);
                        foreach (PostbackFieldTypeInfo postbackField in postbackFields)
                        {
                            // Columns are matched to entries by exact, case-sensitive name; an
                            // unmatched entry keeps a null FieldType, which IsQuotesOn treats as
                            // text.
                            if (postbackField.UserFieldName == userFieldName)
                            {
                                postbackField.FieldType = reader.GetFieldType(index);
                                break;
                            }
                        }
                    }
                    // Types are taken from the reader's schema before HasRows is checked, so they
                    // are recorded even when no row matched.
                    isRowFound = reader.HasRows;
                }
                catch (Exception ex)
                {
                    dbAccessSuccess = false;
                    lookupError = ex;
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }

                if (dbAccessSuccess)
                    return isRowFound;
            }

            // Reached only when both queries threw; the exception from the unquoted attempt is
            // rethrown.
            throw lookupError;
        }

        /// <summary>
        /// Collects every print-result value into a map keyed by internal field id; exceptions from
        /// reading the print result propagate to Write.
        /// </summary>
        private Dictionary<OdbcFieldId, string> GetPrintData(BoingDocument printResult)
        {
            Dictionary<OdbcFieldId, string> clientPrintData = null;

            try
            {
                PrintResultXml pr = new PrintResultXml(printResult);
                clientPrintData = new Dictionary<OdbcFieldId, string>();
                string mailclass;
                string mailpiece;
                // Mail class and mailpiece come from one call through out parameters rather than
                // separate properties.
                pr.GetMailClassMailpiece(out mailclass, out mailpiece);
                clientPrintData.Add(OdbcFieldId.CostCode, pr.CostCode);
                clientPrintData.Add(OdbcFieldId.InsuranceFee, pr.InsuranceFee);
                clientPrintData.Add(OdbcFieldId.InsuredValue, pr.InsuredValue);
                clientPrintData.Add(OdbcFieldId.MailClass, mailclass);
                clientPrintData.Add(OdbcFieldId.MailDate, pr.MailDate);
                clientPrintData.Add(OdbcFieldId.Mailpiece, mailpiece);
                // The order id is the one passed to Write, not a value read from the print result.
                clientPrintData.Add(OdbcFieldId.OrderId, orderId);
                clientPrintData.Add(OdbcFieldId.PostageAmount, pr.PostageAmount);
                clientPrintData.Add(OdbcFieldId.PrintDate, pr.PrintDate);
                clientPrintData.Add(OdbcFieldId.RecipientAddress1, pr.RecipientAddress1);
                clientPrintData.Add(OdbcFieldId.RecipientAddress2, pr.RecipientAddress2);
                clientPrintData.Add(OdbcFieldId.RecipientCity, pr.RecipientCity);
                clientPrintData.Add(OdbcFieldId.RecipientCompany, pr.RecipientCompany);
                clientPrintData.Add(OdbcFieldId.RecipientCountry, pr.RecipientCountry);
                clientPrintData.Add(OdbcFieldId.RecipientEmail, pr.RecipientEmail);
                clientPrintData.Add(OdbcFieldId.RecipientFirstName, pr.RecipientFirstName);
                clientPrintData.Add(OdbcFieldId.RecipientFullName, pr.RecipientFullName);
                clientPrintData.Add(OdbcFieldId.RecipientLastName, pr.RecipientLastName);
                clientPrintData.Add(OdbcFieldId.RecipientPhone, pr.RecipientPhone);
                clientPrintData.Add(OdbcFieldId.RecipientState, pr.RecipientState);
                clientPrintData.Add(OdbcFieldId.RecipientZip, pr.RecipientZip);
                clientPrintData.Add(OdbcFieldId.Status, pr.Status);
                clientPrintData.Add(OdbcFieldId.TrackingNumber, pr.TrackingNumber);
                clientPrintData.Add(OdbcFieldId.TransactionId, pr.TransactionId);
                clientPrintData.Add(OdbcFieldId.Weight, pr.WeightOz);

            }
            catch (Exception)
            {
                throw;
            }

            return clientPrintData;
        }
     
        /// <summary>
        /// Converts each mapped print value into the text written to its column; an entry with no
        /// print value, or whose conversion finds no match, keeps a null Value and is left out of
        /// the statement.
        /// </summary>
        private void CopyPrintResultToFieldList(SerializableDictionary<OdbcFieldId, string> fieldMap, Dictionary<OdbcFieldId, string> clientPrintData)
        {
            foreach (PostbackFieldTypeInfo postbackField in postbackFields)
            {
                string printDataValue;
                if (clientPrintData.TryGetValue(postbackField.DaltedorFieldName, out printDataValue))
                {
                    switch (postbackField.DaltedorFieldName)
                    {
                        case OdbcFieldId.MailClass:
                            string mailClassResult;
                            // Two lookups: the print value maps to a shared result name, which
                            // maps to the user's own code in the profile; a miss at either step
                            // leaves the column unwritten.
                            if (PrintResultMapping.Instance.MailClassResultMap.TryGetValue(printDataValue, out mailClassResult))
                            {
                                string mailClassCode;
                                if (odbcProvider.Postback.MailClassCodes.TryGetValue(mailClassResult, out mailClassCode))
                                    postbackField.Value = mailClassCode;
                            }
                            break;
                        case OdbcFieldId.Mailpiece:
                            string mailpieceResult;
                            if (PrintResultMapping.Instance.MailpieceResultMap.TryGetValue(printDataValue, out mailpieceResult))
                            {
                                string mailpieceNameCode;
                                if (odbcProvider.Postback.MailpieceCodes.TryGetValue(mailpieceResult, out mailpieceNameCode))
                                    postbackField.Value = mailpieceNameCode;
                            }
                            break;
                        case OdbcFieldId.MailDate:
                            // DateTime.Parse uses the current culture and throws on an empty or
                            // unparseable date.
                            DateTime mailDate = DateTime.Parse(printDataValue);
                            // A DateTime column gets a fixed invariant month/day/year format; any
                            // other column type gets the profile's own MailDateFormat.
                            if(postbackField.FieldType == typeof(DateTime))
                                postbackField.Value = mailDate.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                            else
                                postbackField.Value = mailDate.ToString(odbcProvider.MailDateFormat, CultureInfo.InvariantCulture);
                            break;
                        case OdbcFieldId.PrintDate:
                            DateTime printDate = DateTime.Parse(printDataValue);
                            if (postbackField.FieldType == typeof(DateTime))
                                postbackField.Value = printDate.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                            else
                                postbackField.Value = printDate.ToString(odbcProvider.PrintDateFormat, CultureInfo.InvariantCulture);
                            break;
                        case OdbcFieldId.Weight:
                            // An empty weight leaves the column unwritten rather than writing
                            // zero.
                            if (string.IsNullOrEmpty(printDataValue))
                                break;
                            // Check the user configuration to see what weight units they want to report (lbs or oz)
                            if (odbcProvider.WeightUnit == WeightUnit.Ounces)
                                postbackField.Value = printDataValue;
                            else
                            {
                                // Print weights are in ounces; for example "40" becomes 40 / 16 =
                                // 2.5, written as "2.50".
                                double weightInPounds = Convert.ToDouble(printDataValue, CultureInfo.InvariantCulture) / 16.0;
                                postbackField.Value = weightInPounds.ToString("f2", CultureInfo.InvariantCulture);
                            }
                            break;
                        default:
                            postbackField.Value = printDataValue;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Numeric and boolean column types are written bare; every other type, including a column
        /// whose type the probe never found, is written as a quoted string.
        /// </summary>
        private bool IsQuotesOn(PostbackFieldTypeInfo value)
        {
         
            if (value.FieldType == typeof(int) ||
                value.FieldType == typeof(decimal) ||
                value.FieldType == typeof(double) ||
                value.FieldType == typeof(Byte) ||
                value.FieldType == typeof(bool) ||
                value.FieldType == typeof(float) ||
                value.FieldType == typeof(Int64) 
                )
                return false;
            else
                return true;
        }

        /// <summary>
        /// A null value becomes empty text. When quoted is false the value stays bare only if it
        /// parses as an invariant double or a bool, so "12.5" stays 12.5 but "abc" still becomes
        /// 'abc'. Quoted output doubles any single quote, so O'Neil becomes 'O''Neil'.
        /// </summary>
        private static string ToSqlLiteral(string value, bool quoted)
        {
            string text = value ?? string.Empty;
            if (!quoted)
            {
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _) ||
                    bool.TryParse(text, out _))
                    return text;
            }
            return "'" + text.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Builds UPDATE table SET col = value, … WHERE key = orderId from entries that have a
        /// value; the OrderId entry only ever feeds the WHERE clause.
        /// </summary>
        private string BuildUpdateQueryString(OdbcConnection connection)
        {
            OdbcCommandBuilder commandBuilder = new OdbcCommandBuilder();
            StringBuilder queryString = new StringBuilder();

            queryString.Append("UPDATE ");
            queryString.Append(commandBuilder.QuoteIdentifier(odbcProvider.Postback.DataSource.TableName, connection));
            int valueCount = 0;
            string whereClause = null;
            foreach (PostbackFieldTypeInfo userFieldValue in postbackFields)
            {
                if (userFieldValue.DaltedorFieldName == OdbcFieldId.OrderId)
                {
                    // The key is quoted according to the key column's probed type, just like the
                    // SET values.
                    if(IsQuotesOn(userFieldValue))  
                        whereClause = string.Format(" WHERE {0} = {1}", 
                            commandBuilder.QuoteIdentifier(tableKeyColumnName, connection), ToSqlLiteral(orderId, true));
                    else
                        whereClause = string.Format(" WHERE {0} = {1}",
                            commandBuilder.QuoteIdentifier(tableKeyColumnName, connection), ToSqlLiteral(orderId, false));
                }
                else if (userFieldValue.Value != null)
                {
                    // " SET " precedes the first assignment and ", " precedes each later one,
                    // giving "SET a = 1, b = 'x'".
                    if (valueCount == 0)
                        queryString.Append(" SET ");
                    if (valueCount > 0)
                        queryString.Append(", ");
                    if (IsQuotesOn(userFieldValue))
                        queryString.Append(string.Format("{0} = {1}",
                             commandBuilder.QuoteIdentifier(userFieldValue.UserFieldName, connection), ToSqlLiteral(userFieldValue.Value, true)));
                    else
                    {
                        queryString.Append(string.Format("{0} = {1}",
                            commandBuilder.QuoteIdentifier(userFieldValue.UserFieldName, connection), ToSqlLiteral(userFieldValue.Value, false)));
                    }
                    valueCount += 1;
                }
            }
            queryString.Append(whereClause);
            // With no assignments the statement would be invalid, so null is returned and Write
            // skips the write.
            if (valueCount == 0)
                return null;
            return queryString.ToString();
        }

        /// <summary>
        /// Builds INSERT INTO table (cols) VALUES (vals) from every entry with a value, including
        /// the order id column, keeping the two lists in the same order so each value lines up with
        /// its column.
        /// </summary>
        private string BuildInsertQueryString(OdbcConnection connection)
        {
            OdbcCommandBuilder commandBuilder = new OdbcCommandBuilder();
            StringBuilder queryString = new StringBuilder();

            queryString.Append("INSERT INTO " + commandBuilder.QuoteIdentifier(odbcProvider.Postback.DataSource.TableName, connection) + " ");
            StringBuilder destinationFieldString = new StringBuilder();
            StringBuilder valuesString = new StringBuilder();
            bool isValueWritten = false;
            foreach (PostbackFieldTypeInfo userFieldValue in postbackFields)
            {
                if (userFieldValue.Value != null)
                {
                    // Separators go before every item after the first in both lists, keeping them
                    // aligned.
                    if (isValueWritten)
                    {
                        destinationFieldString.Append(", ");
                        valuesString.Append(", ");
                    }

                    destinationFieldString.Append(string.Format("{0}",
                        commandBuilder.QuoteIdentifier(userFieldValue.UserFieldName, connection)));
                    if (IsQuotesOn(userFieldValue))
                        valuesString.Append(ToSqlLiteral(userFieldValue.Value, true));
                    else
                        valuesString.Append(ToSqlLiteral(userFieldValue.Value, false));
                    isValueWritten = true;
                }
            }
            // Columns and values are logged separately before the statement is assembled.
            SmuiApi.LogMessage(string.Format("INSERT:  {0}", destinationFieldString.ToString()));
            SmuiApi.LogMessage(string.Format(" VALUES: {0}", valuesString.ToString()));
            queryString.Append(string.Format(" ({0}) VALUES ({1}) ", destinationFieldString.ToString(), valuesString.ToString()));
            return queryString.ToString();
        }

        /// <summary>
        /// Runs the finished statement on the shared connection; any exception propagates to
        /// Write's caller.
        /// </summary>
        private void WriteDataToDB(OdbcConnection connection, string queryString)
        {
            OdbcCommand command = null;
            try
            {
                command = new OdbcCommand(queryString, connection);
                command.ExecuteNonQuery();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
