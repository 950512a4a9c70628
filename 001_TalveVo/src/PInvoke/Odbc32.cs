/*
 * Declares the native ODBC entry points used to enumerate data sources and installed drivers, open
 * a connection, list tables and read column values as text. Each driver-manager call returns an
 * ODBC return code, and callers test it with SQL_SUCCEEDED or compare it with SQL_NO_DATA.
 */
namespace TalveVo.PInvoke
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// The ODBC driver manager (odbc32.dll; Mono maps it to unixODBC's libodbc).
	/// </summary>
	public static class Odbc32
	{
		public enum HandleType : short
		{
			SQL_HANDLE_ENV = 1,
			SQL_HANDLE_DBC = 2,
			SQL_HANDLE_STMT = 3,
			SQL_HANDLE_DESC = 4
		}

		public enum Direction : ushort
		{
			SQL_FETCH_NEXT = 1,
			SQL_FETCH_FIRST = 2
		}

		public const short SQL_NO_DATA = 100;

		/// <summary>
		/// True for SQL_SUCCESS and SQL_SUCCESS_WITH_INFO.
		/// </summary>
		public static bool SQL_SUCCEEDED(short retCode)
		{
			// SQL_SUCCESS is 0 and SQL_SUCCESS_WITH_INFO is 1, and only those two values give zero
			// once bit 0 is cleared; for example SQL_NO_DATA (100) stays 100 and SQL_ERROR (-1)
			// becomes -2, so both return false.
			return (retCode & ~1) == 0;
		}

		[DllImport("odbc32.dll")]
		public static extern short SQLAllocHandle(HandleType handleType, int inputHandle, out IntPtr outputHandle);

		[DllImport("odbc32.dll")]
		public static extern short SQLSetEnvAttr(IntPtr environmentHandle, int attribute, IntPtr value, int stringLength);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		public static extern short SQLDataSources(IntPtr environmentHandle, Direction direction,
			StringBuilder serverName, short bufferLength1, ref short nameLength1,
			StringBuilder description, short bufferLength2, ref short nameLength2);

		[DllImport("odbc32.dll")]
		public static extern short SQLFreeHandle(HandleType handleType, IntPtr handle);

		public const short SQL_C_CHAR = 1;

		[DllImport("odbc32.dll")]
		public static extern short SQLAllocHandle(HandleType handleType, IntPtr inputHandle, out IntPtr outputHandle);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		public static extern short SQLDriverConnect(IntPtr connectionHandle, IntPtr windowHandle, string inConnectionString, short inLength,
			StringBuilder outConnectionString, short outBufferLength, out short outLength, ushort driverCompletion);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		public static extern short SQLTables(IntPtr statementHandle, string catalogName, short catalogLength, string schemaName, short schemaLength,
			string tableName, short tableLength, string tableType, short tableTypeLength);

		[DllImport("odbc32.dll")]
		public static extern short SQLFetch(IntPtr statementHandle);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		public static extern short SQLGetData(IntPtr statementHandle, ushort column, short targetType, StringBuilder value, IntPtr bufferLength, out IntPtr indicator);

		[DllImport("odbc32.dll")]
		public static extern short SQLDisconnect(IntPtr connectionHandle);
	}

	/// <summary>
	/// The ODBC installer (odbccp32.dll; TalveVo.dll.config maps it to unixODBC's libodbcinst).
	/// </summary>
	public static class OdbcCp32
	{
		[DllImport("odbccp32.dll", CharSet = CharSet.Unicode, EntryPoint = "SQLGetInstalledDriversW")]
		public static extern bool SQLGetInstalledDrivers([Out] char[] buffer, int bufferLength, ref int bufferLengthOut);

		[DllImport("odbccp32.dll", CharSet = CharSet.Unicode, EntryPoint = "SQLInstallerErrorW")]
		public static extern short SQLInstallerError(int errorIndex, ref int errorCode, StringBuilder errorMessage, int errorMessageMax, ref int errorMessageLength);
	}
}
