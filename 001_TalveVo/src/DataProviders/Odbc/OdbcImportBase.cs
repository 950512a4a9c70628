/*
 * Opens ODBC connections from the profile's import data source and looks up a single order row by
 * its ID. OdbcImportDataRecord trims the incoming ID according to the provider's order ID options,
 * then builds a parameterized text query and, if the ID parses as a number, a second numeric
 * query. It runs these in order until one returns a row. The matched row is loaded into one
 * OdbcDataRecord held for the object's lifetime, which GetFieldValue and CreateBoingDocument then
 * read, so Read must run before either one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Data.Odbc;
using System.Web.Services.Protocols;
using TalveVo.Profiles;


namespace TalveVo.DataProviders.Odbc
{
	public class OdbcImportBase
	{
		protected Profile profile;
		protected OdbcProvider odbcProvider;

		protected OdbcImportBase(Profile profile)
		{
			this.profile = profile;
			this.odbcProvider = profile.Provider as OdbcProvider;
		}

		protected string ConnectionString
		{
			get
			{
				return odbcProvider.Import.DataSource.ConnectionString;
			}
		}

		/// <summary>
		/// Opens a database connection using the current DataSource connection string.
		/// </summary>
		protected OdbcConnection OpenConnection()
		{
			try
			{
				OdbcConnection connection = new OdbcConnection(ConnectionString);
				connection.Open();
				return connection;
			}
			catch (OdbcException x)
			{
				// Only OdbcException is wrapped, with the profile and connection string attached;
				// any other exception from construction or Open propagates unchanged.
				throw new OdbcConnectionException(profile, ConnectionString, x);
			}
		}
	}

	/// <summary>
	/// Provides the methods required to import individual orders from a database with an ODBC connection.
	/// </summary>
	public class OdbcImportDataRecord : OdbcImportBase
	{
		private OdbcDataRecord record;

		internal OdbcImportDataRecord(Profile profile) : base(profile)
		{
			this.record = new OdbcDataRecord(profile);
		}

		internal Profile Profile
		{
			get
			{
				return this.profile;
			}
		}

		/// <summary>
		/// Get the first record in the table that has a matching Order ID.
		/// </summary>
		/// <param name="orderId">Order ID to use as query criteria.</param>
		/// <remarks>
		/// Returns 1 if a record was found, otherwise 0.
		/// </remarks>
		internal int Read(string orderId)
		{
			orderId = TrimOrderId(orderId);
			using (OdbcConnection connection = OpenConnection())
			{
				object[] parameterValues;
				// The two arrays are parallel: parameterValues[i] is bound to queryStringList[i].
				string[] queryStringList = BuildOrderIdQueries(connection,orderId,out parameterValues);

				int result = 0;

				// The text query is tried first; the numeric one runs only when the text query
				// found no row or threw.
				for (int i = 0; i < queryStringList.Length; i++)
				{
					try
					{
						if (this.ReadSingleRecord(connection,queryStringList[i],parameterValues[i]))
						{
							result = 1;
							break;
						}
					}
					catch (Exception x)
					{
						// A failing query is logged and the next one is tried; if every query
						// fails or finds nothing, result stays 0.
						SmuiApi.LogMessage(x);
					}
				}

				connection.Close();
				return result;
			}
		}

		private string[] BuildOrderIdQueries(OdbcConnection connection, string orderId, out object[] parameterValues)
		{
			List<string> queryList = new List<string>();
			List<object> parameterList = new List<object>();

			using (OdbcCommandBuilder builder = new OdbcCommandBuilder())
			{
				string quotedTableName = builder.QuoteIdentifier(odbcProvider.Import.DataSource.TableName, connection);
				string quotedIdFieldName = builder.QuoteIdentifier(odbcProvider.Import.FieldMap[OdbcFieldId.OrderId], connection);
				string textQuery = string.Format("SELECT * FROM {0} WHERE {1} = ?", quotedTableName, quotedIdFieldName);
				queryList.Add(textQuery);
				parameterList.Add(orderId);

				double doubleValue;
				// For example, "00123" parses to 123.0, so a second query compares the column
				// against the double 123; "A-17" adds no second query.
				if (double.TryParse(orderId,out doubleValue))
				{
					string numberQuery = string.Format("SELECT * FROM {0} WHERE {1} = ?", quotedTableName, quotedIdFieldName);
					queryList.Add(numberQuery);
					parameterList.Add(doubleValue);
				}
			}

			parameterValues = parameterList.ToArray();
			return queryList.ToArray();
		}

		internal string TrimOrderId(string orderId)
		{
			char[] whitespaceChars = new char[2] { ' ', '\t' };

			if (odbcProvider.OrderIdOptions.TrimLeadingWhitespace)
			{
				orderId = orderId.TrimStart(whitespaceChars);
			}
			if (odbcProvider.OrderIdOptions.TrimTrailingWhitespace)
			{
				orderId = orderId.TrimEnd(whitespaceChars);
			}

			// Example: "AB1234X" with 2 leading and 1 trailing chars to trim gives Substring(2, 7
			// - 3), which is "1234"; if the two counts add up to more than the length, the ID
			// becomes empty.
			int numberOfCharsToTrim = odbcProvider.OrderIdOptions.NumberOfLeadingCharsToTrim + odbcProvider.OrderIdOptions.NumberOfTrailingCharsToTrim;
			if (numberOfCharsToTrim > orderId.Length)
			{
				orderId = string.Empty;
			}
			else
			{
				orderId = orderId.Substring(odbcProvider.OrderIdOptions.NumberOfLeadingCharsToTrim,orderId.Length - numberOfCharsToTrim);
			}

			return orderId;
		}

		private bool ReadSingleRecord(OdbcConnection connection, string queryString, object parameterValue)
		{
			bool hasData = false;

			using (OdbcCommand command = new OdbcCommand(queryString, connection))
			{
				// A null parameter is sent as DBNull.Value.
				command.Parameters.AddWithValue("?", parameterValue ?? DBNull.Value);

				// SingleRow returns only the first matching row; HasRows, not the ignored result
				// of Read, decides whether a record was loaded.
				using (OdbcDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow))
				{
					reader.Read();

					if (reader.HasRows)
					{
						record.ImportDatabaseRecord(reader);
						hasData = true;
					}
				}
			}

			return hasData;
		}

		internal string GetFieldValue(OdbcFieldId odbcFieldId)
		{
			return record.GetFieldValue(odbcFieldId);
		}

		internal BoingDocument CreateBoingDocument()
		{
			// The document gets a single item, built from the row loaded by the last successful
			// Read.
			BoingDocument bp = BoingDocument.CreateNewDocument();
			record.AddItemToBoing(bp);
			return bp;
		}
	}
}
