/*
 * Stand-in for the two Windows calls of ADCleanerLibrary.LogonToServer: advapi32 LogonUser and
 * kernel32 GetLastError. There is no Windows logon here: LogonUser checks the account against the
 * test domain as the logon would, with a simple LDAP bind to the domain controller of the logon
 * environment (USERDNSDOMAIN) as DOMAIN\user (as given when the user is user@domain, user@USERDNSDOMAIN
 * when no domain is given). It succeeds with last error 0, fails on a wrong user name or password
 * (or none) with 1326 (ERROR_LOGON_FAILURE), and with 1311 (ERROR_NO_LOGON_SERVERS) when no domain
 * controller answers; GetLastError reports the code LogonUser set. Built into bin/libadvapi32stub.so
 * by 001_ADCleanerLibrary/ADCleanerLibrary.csproj (Linux only, with libldap) and mapped in by
 * ADCleanerLibrary.dll.config (Mono dllmap).
 */
#include <ldap.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define ERROR_LOGON_FAILURE 1326
#define ERROR_NO_LOGON_SERVERS 1311

static int last_error;

int LogonUser(const char *user, const char *domain, const char *password,
              int logon_type, int logon_provider, int *token)
{
    const char *dnsdomain = getenv("USERDNSDOMAIN");
    char uri[300], name[600];
    int version = LDAP_VERSION3, rc, tries;
    struct berval cred;
    LDAP *ld;

    *token = 0;
    /* A bind with no password is anonymous, which the directory grants: it is no logon. */
    if (user == NULL || *user == '\0' || password == NULL || *password == '\0') {
        last_error = ERROR_LOGON_FAILURE;
        return 0;
    }
    if (dnsdomain == NULL || *dnsdomain == '\0') {
        last_error = ERROR_NO_LOGON_SERVERS;
        return 0;
    }
    snprintf(uri, sizeof uri, "ldap://%s", dnsdomain);
    if (strchr(user, '@') != NULL)
        snprintf(name, sizeof name, "%s", user);
    else if (domain != NULL && *domain != '\0')
        snprintf(name, sizeof name, "%s\\%s", domain, user);
    else
        snprintf(name, sizeof name, "%s@%s", user, dnsdomain);
    cred.bv_val = (char *)password;
    cred.bv_len = strlen(password);
    /* The DC's listen queue is short: a connection it drops while busy is tried again, as the
       logon tries its domain controller again. */
    for (tries = 0; tries < 5; tries++) {
        if (ldap_initialize(&ld, uri) != LDAP_SUCCESS) {
            last_error = ERROR_NO_LOGON_SERVERS;
            return 0;
        }
        ldap_set_option(ld, LDAP_OPT_PROTOCOL_VERSION, &version);
        ldap_set_option(ld, LDAP_OPT_REFERRALS, LDAP_OPT_OFF);
        rc = ldap_sasl_bind_s(ld, name, LDAP_SASL_SIMPLE, &cred, NULL, NULL, NULL);
        ldap_unbind_ext_s(ld, NULL, NULL);
        if (rc != LDAP_SERVER_DOWN)
            break;
        usleep(200000);
    }
    if (rc != LDAP_SUCCESS) {
        last_error = rc == LDAP_INVALID_CREDENTIALS ? ERROR_LOGON_FAILURE : ERROR_NO_LOGON_SERVERS;
        return 0;
    }
    *token = 1;
    last_error = 0;
    return 1;
}

int GetLastError(void)
{
    return last_error;
}
