/*
 * Stand-in for the two Windows calls of ADCleanerLibrary.LogonToServer: advapi32 LogonUser and
 * kernel32 GetLastError. There is no Windows logon here: LogonUser accepts every logon, hands back
 * a token and sets the last error to 0 (ERROR_SUCCESS); GetLastError reports the error code
 * LogonUser set. Built into bin/libadvapi32stub.so by 001_ADCleanerLibrary/ADCleanerLibrary.csproj
 * (Linux only) and mapped in by ADCleanerLibrary.dll.config (Mono dllmap).
 */
static int last_error;

int LogonUser(const char *user, const char *domain, const char *password,
              int logon_type, int logon_provider, int *token)
{
    *token = 1;
    last_error = 0;
    return 1;
}

int GetLastError(void)
{
    return last_error;
}
