/*
 * Exercises the project's directory helpers against the test domain. The constructor, which xUnit
 * runs again for each test, adds two users the tests treat as disabled (one with an old
 * lastLogonTimestamp), an enabled user, and a group holding all three. Each test then reads these
 * back through ActiveDirectoryUtility, DirectoryEntryUtility, the search result extension or
 * AllDisabledUsersDetails.
 */
using System;
using System.DirectoryServices;
using System.Linq;
using ADCleanerLibrary;
using ElreVan.DirectoryServices;
using ElreVan.Utilities;
using Xunit;

namespace ADCleaner.Tests
{
    /// <summary>
    /// The project's own directory helpers on the test domain (stubs/samba/start-dc.sh).
    /// </summary>
    public class DirectoryTests
    {
        /// <summary>
        /// A fixed UTC time in Windows file time form, the integer lastLogonTimestamp holds, so the
        /// read-back can be compared exactly.
        /// </summary>
        static readonly long oldLogon = new DateTime(2024, 3, 1, 12, 0, 0, DateTimeKind.Utc).ToFileTimeUtc();
        readonly string ou = TestDomain.NewOU("DirectoryTests");

        public DirectoryTests()
        {
            // The group's LDIF carries three member values, one per user, all in the same OU.
            TestDomain.Modify(TestDomain.UserLdif(ou, "dt.off1", 514, "lastLogonTimestamp: " + oldLogon)
                + TestDomain.UserLdif(ou, "dt.off2", 514)
                + TestDomain.UserLdif(ou, "dt.on", 512)
                + "dn: CN=dt.group," + ou + "\nchangetype: add\nobjectClass: group\nsAMAccountName: dt.group\nmember: CN=dt.off1," + ou
                + "\nmember: CN=dt.off2," + ou + "\nmember: CN=dt.on," + ou + "\n");
        }

        static Guid GuidOf(string dn)
        {
            return new DirectoryEntry("LDAP://" + TestDomain.Server + "/" + dn).Guid;
        }

        [Fact]
        public void GuidPathResolvesToItsDNAndServerPath()
        {
            string guidPath = "LDAP://<GUID=" + GuidOf(ou) + ">";
            // A GUID-bound path must resolve to the OU's DN, and with a server name it must become
            // a plain server and DN path.
            Assert.Equal(ou, ActiveDirectoryUtility.GetDNFromLDAPPath(guidPath, null, null));
            Assert.Equal("LDAP://dc1.adc.test/" + ou, ActiveDirectoryUtility.GetLDAPPathWithServer(guidPath, "dc1.adc.test", null, null));
        }

        [Fact]
        public void UserValuesAreReadFromASearchResult()
        {
            var searcher = new DirectorySearcher(new DirectoryEntry("LDAP://" + TestDomain.Server + "/" + ou), "(sAMAccountName=dt.off1)");
            searcher.PropertiesToLoad.AddRange(new[] { "lastLogonTimestamp", "userAccountControl" });
            SearchResult user = searcher.FindOne();

            // The stored file time must convert back to the very same UTC DateTime.
            Assert.Equal(DateTime.FromFileTimeUtc(oldLogon), DirectoryEntryUtility.GetDateTimeFromInterger8(user, "lastLogonTimestamp", false));
            Assert.False(user.GetAccountControlStatus(AccountControlStatusType.Enabled));
        }

        [Fact]
        public void GroupMembersComeBackWhole()
        {
            var group = new DirectoryEntry("LDAP://" + TestDomain.Server + "/CN=dt.group," + ou);
            var members = DirectoryEntryUtility.GetMultiString(group, "member");
            Assert.Equal(new[] { "CN=dt.off1," + ou, "CN=dt.off2," + ou, "CN=dt.on," + ou }, members.OrderBy(m => m));
        }

        [Fact]
        public void DisabledUsersOfAnOUAreFoundAndNoOthers()
        {
            var disabled = AllDisabledUsersDetails.GetDisabledUsers(GuidOf(ou).ToString(), 0);
            // Only the two users made with 514 must come back; the one made with 512 and the group
            // are left out.
            Assert.Equal(new[] { "CN=dt.off1," + ou, "CN=dt.off2," + ou }, disabled.Select(d => d.DistinguishedName).OrderBy(d => d));
        }
    }
}
