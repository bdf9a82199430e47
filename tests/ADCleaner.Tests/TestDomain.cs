using System;
using System.Diagnostics;
using System.IO;

namespace ADCleaner.Tests
{
    /// <summary>
    /// Seeds and reads the test domain (stubs/samba/start-dc.sh) with the OpenLDAP tools, so that
    /// a test checks the directory apart from the program's own calls.
    /// </summary>
    public static class TestDomain
    {
        public const string BaseDN = "DC=adc,DC=test";
        public const string Server = "dc1.adc.test";

        static string Password
        {
            get { return Environment.GetEnvironmentVariable("DIRECTORY_STUB_PASSWORD"); }
        }

        /// <summary>Runs ldapmodify (-c: existing entries are skipped) with the given LDIF.</summary>
        public static void Modify(string ldif)
        {
            Run("ldapmodify", "-c -x -H ldaps://127.0.0.1 -D Administrator@adc.test -w " + Password, ldif);
        }

        /// <summary>The LDIF that ldapsearch prints for the filter below the base.</summary>
        public static string Search(string searchBase, string filter, params string[] attributes)
        {
            return Run("ldapsearch", "-LLL -o ldif-wrap=no -x -H ldap://127.0.0.1 -D Administrator@adc.test -w " + Password
                + " -b \"" + searchBase + "\" \"" + filter + "\" " + string.Join(" ", attributes), null);
        }

        /// <summary>
        /// Makes a fresh OU below the domain (deleting one of the same name first) and returns its DN.
        /// </summary>
        public static string NewOU(string name)
        {
            string dn = "OU=" + name + "," + BaseDN;
            Run("ldapdelete", "-r -x -H ldap://127.0.0.1 -D Administrator@adc.test -w " + Password + " \"" + dn + "\"", null);
            Modify("dn: " + dn + "\nchangetype: add\nobjectClass: organizationalUnit\n");
            return dn;
        }

        /// <summary>LDIF lines that add a user with the given userAccountControl below the OU.</summary>
        public static string UserLdif(string ouDN, string sam, int userAccountControl, params string[] extraLines)
        {
            return "dn: CN=" + sam + "," + ouDN + "\nchangetype: add\nobjectClass: user\nsAMAccountName: " + sam
                + "\nuserPrincipalName: " + sam + "@adc.test\nuserAccountControl: " + userAccountControl + "\n"
                + (extraLines.Length > 0 ? string.Join("\n", extraLines) + "\n" : "") + "\n";
        }

        static string Run(string program, string arguments, string input)
        {
            var info = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            info.EnvironmentVariables["LDAPTLS_REQCERT"] = "never";
            using (Process process = Process.Start(info))
            {
                if (input != null)
                    process.StandardInput.Write(input);
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
