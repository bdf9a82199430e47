namespace ADCleanerLibrary
{
  using System;
  using System.Runtime.InteropServices;

  public class LogonToServer
  {
    private const int errorcode_logontypedenied = 1385;

    [DllImport("advapi32.dll")]
    private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out int phToken);
    
    [DllImport("Kernel32.dll")]
    private static extern int GetLastError();

    /// <summary>
    /// Returns false when the logon fails: a wrong user name or password, or the last error 1385,
    /// logon type not granted.
    /// </summary>
    public static bool IsInteractiveLogonUser(string sDomain, string sUser, string sPassword)
    {
        ElreVan.Utilities.Tracer.LogEntrace(sDomain, sUser);

      int iHandle;
      bool randomUser = true;
      // GetHashCode on this int-based enum yields its value, 2 for Interactive.
      if (!LogonToServer.LogonUser(sUser, sDomain, sPassword, LogonType.Interactive.GetHashCode(), 0, out iHandle)
          || LogonToServer.GetLastError().Equals(errorcode_logontypedenied))
        randomUser = false;

      ElreVan.Utilities.Tracer.LogExit(randomUser);
      return randomUser;
    }

    private enum LogonType
    {
      Interactive = 2,
      Network = 3,
    }
  }
}
