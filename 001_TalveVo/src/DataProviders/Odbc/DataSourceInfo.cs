/*
 * Reads the table names, view names and column names of an ODBC data source into two in-memory
 * collections that TableNames and TableColumns then return. GetTableNames opens one connection and
 * walks the "Tables" and then the "Views" schema collections, fetching each table's columns from
 * the "Columns" collection. If that whole pass fails before any name is collected, it lists the
 * objects through the driver's catalog instead. Nothing is filled until GetTableNames has run, and
 * each call clears and rebuilds both collections. TestConnectionString only checks that a
 * connection string opens.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;

#endregion

namespace TalveVo.DataProviders.Odbc
{
    public class DataSourceInfo
    {
        public DataSourceInfo(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Returns the cached list itself, so a later GetTableNames call clears and refills the
        /// same list a caller holds.
        /// </summary>
        public List<String> TableNames
        {
            get
            {
                return tableNames;
            }
        }

        /// <summary>
        /// Gives null for a name that GetTableNames did not load or whose column lookup failed; the
        /// dictionary's default comparer makes the lookup case-sensitive.
        /// </summary>
        public List<String> TableColumns(string tableName)
        {
            List<String> columns;
            if (tableColumns.TryGetValue(tableName, out columns))
            {
                return columns;
            }
            return null;
        }
		
		/// <summary>
		/// The return value reports whether the source has any views, even when getVirtualTables is
		/// false and views are left out of TableNames.
		/// </summary>
		public bool GetTableNames(bool getVirtualTables)
		{
			OdbcConnection connection = null;
		    bool foundVirtualTables = false;

			tableNames.Clear();
			tableColumns.Clear();

			try
			{
				connection = new OdbcConnection(connectionString);
				connection.Open();

				// Tables are read before views, so table names come first in TableNames.
				string[] tableTypes = {"Tables", "Views"};

				foreach (string tableType in tableTypes)
				{
					DataTable dataTable = connection.GetSchema(tableType);

					// Finds the position of the TABLE_NAME column by a case-insensitive name
					// match; with no match the index ends one past the last column, and the row
					// read below throws into the outer catch.
					int nameColumnIndex = 0;
					foreach(DataColumn myColumn in dataTable.Columns)
					{
						bool ignoreCase = true;

						if(String.Compare(myColumn.ColumnName, "TABLE_NAME", ignoreCase) == 0)
							break;

						nameColumnIndex ++;
					}

                    if(tableType == "Views")
                    {
                        if(dataTable.Rows.Count > 0)
                        {
                            foundVirtualTables = true;
                        }

                        // Views are still counted above before being skipped, so the return value
                        // stays correct when they are not listed.
                        if(!getVirtualTables)
                        {
                            continue;
                        }
                    }

					for(int row = 0; row < dataTable.Rows.Count; row ++)
					{
						string tableName = dataTable.Rows[row].ItemArray[nameColumnIndex].ToString();
						
                        tableNames.Add(tableName);

						try
						{
							// The four restriction slots are catalog, schema, table and column, so
							// only the table name filters the Columns collection.
							string[] restrictionValues = {null, null, tableName, null};

							DataTable columnInfo = connection.GetSchema("Columns", restrictionValues);
							List<string> columns = new System.Collections.Generic.List<string>();

							for(int colRow = 0; colRow < columnInfo.Rows.Count; colRow++)
							{
								// Index 3 is the fourth column of the ODBC Columns result set,
								// which holds the column name.
								string columnName = columnInfo.Rows[colRow].ItemArray[3].ToString();
								columns.Add(columnName);
							}

							// Add throws on a name already present; the inner catch logs it, the
							// first column list is kept, and the loop goes on to the next table.
							tableColumns.Add(tableName, columns);
						}
						catch(Exception ex)
						{
							SmuiApi.LogMessage(ex);
						}
					}
				}
			}
			catch(Exception ex)
			{
				SmuiApi.LogMessage(ex);
				// Mono's ODBC provider has no schema collections: ask the driver's catalog.
				if(tableNames.Count == 0 && connection != null && connection.State == ConnectionState.Open)
				{
					// The fallback runs only when nothing was listed and the connection is still
					// open, and its result replaces foundVirtualTables.
					foundVirtualTables = GetTableNamesFromCatalog(connection, getVirtualTables);
				}
			}
			finally
			{
				if(connection != null)
					connection.Close();
			}

            return foundVirtualTables;
		}

		/// <summary>
		/// Lists the tables (and views if asked) through the driver's catalog, and each table's
		/// columns from an empty query on it. Returns whether the source has any views.
		/// </summary>
		private bool GetTableNamesFromCatalog(OdbcConnection connection, bool getVirtualTables)
		{
			// Views are fetched even when they will not be listed, because the return value
			// depends on them.
			string[] views = OdbcApi.GetTables(connectionString, "VIEW");
			List<string> names = new List<string>(OdbcApi.GetTables(connectionString, "TABLE"));
			if(getVirtualTables)
				names.AddRange(views);
			foreach(string tableName in names)
			{
				tableNames.Add(tableName);
				try
				{
					// "WHERE 1 = 0" returns no rows, yet the reader still exposes the table's
					// column names; QuoteIdentifier keeps names containing spaces or reserved
					// words usable in the query.
					string query = "SELECT * FROM " + new OdbcCommandBuilder().QuoteIdentifier(tableName, connection) + " WHERE 1 = 0";
					using(OdbcDataReader reader = new OdbcCommand(query, connection).ExecuteReader())
					{
						List<string> columns = new List<string>();
						for(int i = 0; i < reader.FieldCount; i++)
							columns.Add(reader.GetName(i));
						// The indexer overwrites any earlier entry for the same name instead of
						// throwing as Add would.
						tableColumns[tableName] = columns;
					}
				}
				catch(Exception ex)
				{
					SmuiApi.LogMessage(ex);
				}
			}
			return views.Length > 0;
		}

		/// <summary>
		/// Returns false if constructing or opening the connection throws for any reason; the
		/// connection is closed either way.
		/// </summary>
		public static bool TestConnectionString(string connectionString)
		{
			bool result = true;
			OdbcConnection connection = null;

			try
			{
				connection = new OdbcConnection(connectionString);
				connection.Open();
			}
			catch(Exception) 
			{
				result = false;
			}
			finally
			{
				if(connection != null)
                    connection.Close();
			}
			return result;
		}

		private string connectionString;
        private List<String> tableNames = new List<String>();
        private Dictionary<string, List<string>> tableColumns = new Dictionary<string,List<string>>();
    }
}
