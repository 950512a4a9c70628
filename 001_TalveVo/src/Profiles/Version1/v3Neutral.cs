/*
 * Version-1 profile types that keep the older field names so old profile XML can still be read.
 * ToV2 on each type builds the matching DataProviders.Odbc type by copying fields one by one.
 * Clone uses MemberwiseClone, which is enough here because every field is a value type, an enum or
 * an immutable string.
 */
using System;
using System.Data.Odbc;
using TalveVo.DataProviders.Odbc;

namespace TalveVo.Profiles.Version1
{
    [Serializable]
    public class OrderIdOptions : ICloneable
	{
        public bool TrimLeadingWhitespace;
        public bool TrimTrailingWhitespace;
        public int NumberOfLeadingCharsToTrim;
        public int NumberOfTrailingCharsToTrim;
		
        public object Clone()
		{
			return MemberwiseClone();
		}

        /// <summary>
        /// Every trim setting is copied unchanged into a new DataProviders.Odbc object.
        /// </summary>
        internal DataProviders.Odbc.OrderIdOptions ToV2()
        {
            DataProviders.Odbc.OrderIdOptions v2 = new DataProviders.Odbc.OrderIdOptions();

            v2.TrimLeadingWhitespace = TrimLeadingWhitespace;
            v2.TrimTrailingWhitespace = TrimTrailingWhitespace;
            v2.NumberOfLeadingCharsToTrim = NumberOfLeadingCharsToTrim;
            v2.NumberOfTrailingCharsToTrim = NumberOfTrailingCharsToTrim;

            return v2;
		}
	}
	
	[Serializable]
	public class OdbcDataSource : System.ICloneable
	{
		public string Dsn;
		public string Username;
		public string Password;
		public string Driver;
		public string ConnectionString;
        public string TableName;
        public string DataSourceFile;
		public int    ConnectionTimeout;

        public bool ColumnHeader;
        public OdbcDataSourceType DataSourceType;

        /// <summary>
        /// The parameterless constructor lets the XML serializer create instances.
        /// </summary>
        public OdbcDataSource() { }
		public OdbcDataSource( string dsn )
		{
			Dsn = dsn;
		}

        public object Clone()
		{
			return MemberwiseClone();
        }

        internal DataProviders.Odbc.OdbcDataSource ToV2()
        {
            DataProviders.Odbc.OdbcDataSource v2 = new DataProviders.Odbc.OdbcDataSource();

            v2.Dsn = Dsn;
            v2.Username = Username;
            v2.Password = Password;
            v2.Driver = Driver;
            v2.ConnectionString = ConnectionString;
            v2.TableName = TableName;
            v2.DataSourceFile = DataSourceFile;
            v2.ConnectionTimeout = ConnectionTimeout;
            // The version-1 ColumnHeader field feeds the renamed HasColumnHeaders.
            v2.HasColumnHeaders = ColumnHeader;
            
            // Each data source type is mapped by name to the DataProviders.Odbc enum; Undefined,
            // and any value not listed, become Undefined.
            switch(DataSourceType)
            {
                case OdbcDataSourceType.Advanced: v2.DataSourceType = DataProviders.Odbc.OdbcDataSourceType.Advanced; break;
                case OdbcDataSourceType.CsvFile: v2.DataSourceType = DataProviders.Odbc.OdbcDataSourceType.CsvFile; break;
                case OdbcDataSourceType.MsAccess: v2.DataSourceType = DataProviders.Odbc.OdbcDataSourceType.MsAccess; break;
                case OdbcDataSourceType.MsAccess2007: v2.DataSourceType = DataProviders.Odbc.OdbcDataSourceType.MsAccess2007; break;
                case OdbcDataSourceType.MsExcel: v2.DataSourceType = DataProviders.Odbc.OdbcDataSourceType.MsExcel; break;
                case OdbcDataSourceType.Undefined:
                default: v2.DataSourceType = DataProviders.Odbc.OdbcDataSourceType.Undefined; break;
            }

            return v2;
        }
    }
}
