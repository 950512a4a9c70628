/*
 * Wraps native ODBC calls to list data source names, list a data source's tables of one type, list
 * installed driver names, and start a helper executable for the ODBC control panel. GetDataSources
 * and GetTables allocate their own handles, check each return code with SQL_SUCCEEDED, and free
 * the handles in finally blocks, so the handles are released whether the method returns or throws.
 * GetInstalledDrivers instead splits one character buffer filled by the installer API. Each
 * listing method collects names in a list and returns them as an array, and no state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using TalveVo.PInvoke;
using System.Reflection;

namespace TalveVo.DataProviders.Odbc {
  public static class OdbcApi {
    // enum SQLSetEnvAttrAttribute
    public const int SQL_ATTR_ODBC_VERSION = 200;

    public const int SQL_OV_ODBC3 = 3;

    /// <summary>
    /// Capacity of the name buffer in GetDataSources; that capacity, cast to short, is what
    /// SQLDataSources is told it may fill.
    /// </summary>
    public const int MAX_DSN_LENGTH = 32;

    /// <summary>
    /// SQL_FETCH_FIRST returns the first data source, then SQL_FETCH_NEXT is repeated until a call
    /// no longer succeeds. SQL_NO_DATA ends the list without error, so with no data sources the
    /// result is an empty array; any other failed code throws.
    /// </summary>
    public static string[] GetDataSources() {
      IntPtr environmentHandle = IntPtr.Zero;
      List<string> result = new List<string>();

      try {
        short retCode = Odbc32.SQLAllocHandle(Odbc32.HandleType.SQL_HANDLE_ENV, 0, out environmentHandle);
        if(!Odbc32.SQL_SUCCEEDED(retCode)) {
          throw new Exception("Could not allocate ODBC Environment handle");
        }

        retCode = Odbc32.SQLSetEnvAttr(environmentHandle, OdbcApi.SQL_ATTR_ODBC_VERSION, new IntPtr(OdbcApi.SQL_OV_ODBC3), 0);
        if(!Odbc32.SQL_SUCCEEDED(retCode)) {
          throw new Exception("Could not setup ODBC Environment handle");
        }

        // Both buffers are reused for every fetch, so the name is copied out with ToString before
        // the next call writes into the buffer again; only the name goes into the result.
        StringBuilder nameBuffer = new StringBuilder(OdbcApi.MAX_DSN_LENGTH);
        short nameBufferLength = 0;

        StringBuilder descriptionBuffer = new StringBuilder(128);
        short descriptionBufferLength = 0;

        retCode = Odbc32.SQLDataSources(environmentHandle, Odbc32.Direction.SQL_FETCH_FIRST,
          nameBuffer, (short)nameBuffer.Capacity, ref nameBufferLength,
          descriptionBuffer, (short)descriptionBuffer.Capacity, ref descriptionBufferLength);

        if(!Odbc32.SQL_SUCCEEDED(retCode) && retCode != Odbc32.SQL_NO_DATA) {
          throw new Exception("Error getting ODBC Data Sources");
        }

        while(Odbc32.SQL_SUCCEEDED(retCode)) {
          result.Add(nameBuffer.ToString());

          retCode = Odbc32.SQLDataSources(environmentHandle, Odbc32.Direction.SQL_FETCH_NEXT,
            nameBuffer, (short)nameBuffer.Capacity, ref nameBufferLength,
            descriptionBuffer, (short)descriptionBuffer.Capacity, ref descriptionBufferLength);

          if(!Odbc32.SQL_SUCCEEDED(retCode) && retCode != Odbc32.SQL_NO_DATA) {
            throw new Exception("Error getting ODBC Data Sources");
          }
        }
      } finally {
        // The handle is freed only when allocation produced a nonzero value.
        if(environmentHandle != IntPtr.Zero) {
          short retCode = Odbc32.SQLFreeHandle(Odbc32.HandleType.SQL_HANDLE_ENV, environmentHandle);
          if(!Odbc32.SQL_SUCCEEDED(retCode)) {
            throw new Exception("Could not free ODBC Environment handle");
          }
        }
      }

      return result.ToArray();
    }

    /// <summary>
    /// Names of the data source's tables of the given type ("TABLE", "VIEW") from the driver's
    /// catalog.
    /// </summary>
    public static string[] GetTables(string connectionString, string tableType) {
      IntPtr environmentHandle = IntPtr.Zero, connectionHandle = IntPtr.Zero, statementHandle = IntPtr.Zero;
      List<string> result = new List<string>();
      try {
        short outLength;
        // The calls run in order and stop at the first one that fails, so handles after it stay
        // zero; every failure gives the same exception, and the finally block frees whichever
        // handles were allocated. The connection string and table type are passed with their
        // string lengths.
        if(!Odbc32.SQL_SUCCEEDED(Odbc32.SQLAllocHandle(Odbc32.HandleType.SQL_HANDLE_ENV, 0, out environmentHandle))
          || !Odbc32.SQL_SUCCEEDED(Odbc32.SQLSetEnvAttr(environmentHandle, OdbcApi.SQL_ATTR_ODBC_VERSION, new IntPtr(OdbcApi.SQL_OV_ODBC3), 0))
          || !Odbc32.SQL_SUCCEEDED(Odbc32.SQLAllocHandle(Odbc32.HandleType.SQL_HANDLE_DBC, environmentHandle, out connectionHandle))
          || !Odbc32.SQL_SUCCEEDED(Odbc32.SQLDriverConnect(connectionHandle, IntPtr.Zero, connectionString, (short)connectionString.Length, null, 0, out outLength, 0))
          || !Odbc32.SQL_SUCCEEDED(Odbc32.SQLAllocHandle(Odbc32.HandleType.SQL_HANDLE_STMT, connectionHandle, out statementHandle))
          || !Odbc32.SQL_SUCCEEDED(Odbc32.SQLTables(statementHandle, null, 0, null, 0, null, 0, tableType, (short)tableType.Length))) {
          throw new ApplicationException("Could not read the tables of the ODBC data source");
        }
        // One 256-character buffer is reused for each row. A row whose SQLGetData call fails is
        // skipped without ending the loop; the loop ends at the first SQLFetch that does not
        // succeed, which includes running out of rows.
        StringBuilder name = new StringBuilder(256);
        while(Odbc32.SQL_SUCCEEDED(Odbc32.SQLFetch(statementHandle))) {
          IntPtr indicator;
          // Column 3 of the catalog result is TABLE_NAME.
          if(Odbc32.SQL_SUCCEEDED(Odbc32.SQLGetData(statementHandle, 3, Odbc32.SQL_C_CHAR, name, new IntPtr(name.Capacity), out indicator))) {
            result.Add(name.ToString());
          }
        }
      } finally {
        // Handles are released in reverse order of allocation: statement, then connection
        // (disconnected first), then environment; return codes here are not checked.
        if(statementHandle != IntPtr.Zero) Odbc32.SQLFreeHandle(Odbc32.HandleType.SQL_HANDLE_STMT, statementHandle);
        if(connectionHandle != IntPtr.Zero) {
          Odbc32.SQLDisconnect(connectionHandle);
          Odbc32.SQLFreeHandle(Odbc32.HandleType.SQL_HANDLE_DBC, connectionHandle);
        }
        if(environmentHandle != IntPtr.Zero) Odbc32.SQLFreeHandle(Odbc32.HandleType.SQL_HANDLE_ENV, environmentHandle);
      }
      return result.ToArray();
    }

    /// <summary>
    /// SQLGetInstalledDrivers fills a char buffer with driver names separated by '\0' and reports
    /// in cbDescriptionsBuffer how many characters it wrote.
    /// </summary>
    public static string[] GetInstalledDrivers() {
      List<string> drivers = new List<string>();

      char[] driversBuffer = new char[512];
      int cbDescriptionsBuffer = 0;

      bool retVal = OdbcCp32.SQLGetInstalledDrivers(driversBuffer, driversBuffer.Length, ref cbDescriptionsBuffer);
      // Let's retry if buffer is too small
      while(retVal && cbDescriptionsBuffer > 0 &&
            cbDescriptionsBuffer == driversBuffer.Length && driversBuffer.Length < int.MaxValue) {
        driversBuffer = new char[driversBuffer.Length * 2];
        retVal = OdbcCp32.SQLGetInstalledDrivers(driversBuffer, driversBuffer.Length, ref cbDescriptionsBuffer);

      }
      if(retVal) {
        // Success, extract raw strings into human friendly ones
        int currentIndex = 0;
        // Each search is limited to the written characters. For example, with buffer "A\0BC\0\0"
        // and a count of 6: the first search finds '\0' at 1, giving "A"; the next starts at 2
        // with length 4 and finds 4, giving "BC"; currentIndex becomes 5, which is not below 5, so
        // the loop stops with two names.
        int sepIndex = Array.IndexOf<char>(driversBuffer, '\0', currentIndex, cbDescriptionsBuffer - 1 );
        while(currentIndex < cbDescriptionsBuffer - 1) {
          drivers.Add(new string(driversBuffer, currentIndex, sepIndex - currentIndex));

          currentIndex = sepIndex + 1;
          sepIndex = Array.IndexOf<char>(driversBuffer, '\0', currentIndex, cbDescriptionsBuffer - 1 - sepIndex);
        }

        return drivers.ToArray();

      } else {
        // unknown error, let's report that to the caller.
        StringBuilder errorMsg = new StringBuilder(512);
        int retcode = 0;
        int dwConfigError = 0;

        // Reads installer error record 1; a return of 0 means the record was read, and retcode
        // then holds the message length, used to trim the builder before it is formatted.
        int retval = OdbcCp32.SQLInstallerError(1, ref dwConfigError, errorMsg,
                                                errorMsg.Capacity, ref retcode);
        string msg;
        if(retval == 0) {
          errorMsg.Length = retcode;
          msg = string.Format("Error {0} occurred when calling SQLGetInstalledDrivers: {1}",
                               dwConfigError, errorMsg);
        } else {
          msg = string.Format("An error occurred when calling SQLGetInstalledDrivers");
        }
        throw new ApplicationException(msg);
      }
    }

    /// <summary>
    /// Starts OdbcControlPanelLauncher.exe from the executing assembly's directory, passing the
    /// parent window handle as a decimal string argument. It throws if the file is absent;
    /// otherwise it returns whether Process.Start returned a process object. The launcher is not
    /// waited for, and disposing the Process object releases only the local handle to it.
    /// </summary>
    public static bool OdbcControlPanel(IntPtr hwndParent) {
      string odbcControlPanelLauncher = "OdbcControlPanelLauncher.exe";
      Assembly exeAssembly = Assembly.GetExecutingAssembly();
      string directory = Path.GetDirectoryName(exeAssembly.Location);
      string path = Path.Combine(directory, odbcControlPanelLauncher);
      if (!File.Exists(path)) {
        throw new ApplicationException("Could not find " + path);
      }
      using (Process launcher = Process.Start(path, hwndParent.ToString())) {
        return launcher != null;
      }
    }
  }
}
