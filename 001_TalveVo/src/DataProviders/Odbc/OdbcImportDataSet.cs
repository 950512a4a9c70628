/*
 * Loads every row of the import table into a list of OdbcDataRecord, reporting progress and
 * checking for cancellation through the callbacks. Only rows with some content and a non-empty
 * order date within the optional date range are kept. Read tries the queries from
 * BuildBatchQueries until one keeps at least one record. CreateBoingDocument then adds an item for
 * each kept record that passes the status check, so Read must be called first.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Data.Odbc;
using System.Web.Services.Protocols;
using TalveVo.Profiles;

namespace TalveVo.DataProviders.Odbc
{
	/// <summary>
	/// Provides the methods required to import batches of orders from a database with an ODBC connection.
	/// </summary>
	public class OdbcImportDataSet : OdbcImportBase
	{
		private ProgressCallbacks callbacks;
		private List<OdbcDataRecord> records = new List<OdbcDataRecord>();

		internal OdbcImportDataSet(Profile profile, ProgressCallbacks callbacks) : base(profile)
		{
			this.callbacks = callbacks;
		}

		/// <summary>
		/// Get the entire table.
		/// </summary>
		/// <remarks>
		/// Returns the number of records.
		/// </remarks>
		internal int Read(DateTime? minDate, DateTime? maxDate)
		{
			// Clearing here keeps a repeated Read from adding to the rows of an earlier call.
			this.records.Clear();

			using (OdbcConnection connection = OpenConnection())
			{
				string[] queryStringList = BuildBatchQueries(connection,minDate,maxDate);


				foreach (string queryString in queryStringList)
				{
					if (this.BatchQuery(connection,queryString,minDate,maxDate))
					{
						break;
					}
				}

				connection.Close();
				return this.records.Count;
			}
		}

		private bool BatchQuery(OdbcConnection connection, string query, DateTime? minDate, DateTime? maxDate)
		{
			// Each attempt starts empty, so the return value reflects only this query's rows.
			this.records.Clear();

			int total = 0;

			// Get record count...
			using (OdbcCommandBuilder builder = new OdbcCommandBuilder())
			{
				string quotedTableName = builder.QuoteIdentifier(odbcProvider.Import.DataSource.TableName, connection);
				using (OdbcCommand command = new OdbcCommand(@"SELECT count(*) FROM " + quotedTableName, connection))
				{
					// The total counts every row in the table, not only rows in the date range, so
					// it can exceed the number of records kept.
					total = Convert.ToInt32(command.ExecuteScalar());
				}
			}

			callbacks.SetTotal(total);

			using (OdbcCommand command = new OdbcCommand(query, connection))
			{
				using (OdbcDataReader reader = command.ExecuteReader())
				{
					int recordCount = 0;
					while (reader.Read())
					{
						// Abort immediately if user presses cancel...
						if (callbacks.IsCancelRequested())
						{
							// Cancelling keeps the records collected so far; if there are any,
							// Read stops trying queries and returns their count.
							break;
						}

						// Report Status...
						string statusText = string.Format("Importing Order {0} of {1}...",recordCount + 1,total);
						callbacks.UpdateStatus(statusText, recordCount);
						recordCount++;

						// Each row gets its own record because a record holds the values of one
						// row.
						OdbcDataRecord record = new OdbcDataRecord(profile);
						record.ImportDatabaseRecord(reader);
						if (record.HasAnyContent())
						{
							string orderDate = record.GetFieldValue(OdbcFieldId.OrderDate);
							// Rows without an order date are dropped even when no date bounds are
							// given.
							if (! string.IsNullOrEmpty(orderDate))
							{
								if (BoingDocument.InDateRange(orderDate, minDate, maxDate, DateTimeKind.Unspecified))
								{
									this.records.Add(record);
								}
							}
						}
					}
				}
			}

			return (this.records.Count > 0);
		}

		private string[] BuildBatchQueries(OdbcConnection connection, DateTime? minDate, DateTime? maxDate)
		{
			List<string> queryList = new List<string>();

			using (OdbcCommandBuilder builder = new OdbcCommandBuilder())
			{
				string quotedTableName = builder.QuoteIdentifier(odbcProvider.Import.DataSource.TableName, connection);

				// Only one query is built; the date range is applied per row in BatchQuery, not in
				// SQL.
				string queryString = string.Format("SELECT * FROM {0}", quotedTableName);
				queryList.Add(queryString);
			}

			return queryList.ToArray();
		}

		internal BoingDocument CreateBoingDocument()
		{
			BoingDocument bp = BoingDocument.CreateNewDocument();

			foreach (OdbcDataRecord record in this.records)
			{
				if (record.ItemQualifiesForImport())
				{
					record.AddItemToBoing(bp);
				}
			}

			return bp;
		}
	}
}
