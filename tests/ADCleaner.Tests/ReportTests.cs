using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ADCleaner.Tests
{
    /// <summary>
    /// The report types of the user and computer scans on OUs the tests seed, through the report
    /// generators and through the report screen. Rows are named by the CN of their search result:
    /// the attributes the reports load are hidden strings, so the wrappers' own values stay empty.
    /// </summary>
    public class ReportTests
    {
        static readonly long now = DateTime.UtcNow.ToFileTimeUtc();
        static readonly long old = DateTime.UtcNow.AddDays(-400).ToFileTimeUtc();
        static readonly long past = DateTime.UtcNow.AddDays(-10).ToFileTimeUtc();

        static string SeedUsers()
        {
            string ou = TestDomain.NewOU("ReportUsers");
            TestDomain.Modify(TestDomain.UserLdif(ou, "ru.active", 512, "lastLogonTimestamp: " + now)
                + TestDomain.UserLdif(ou, "ru.inactive", 512, "lastLogonTimestamp: " + old)
                + TestDomain.UserLdif(ou, "ru.never", 512)
                + TestDomain.UserLdif(ou, "ru.disabled", 514, "lastLogonTimestamp: " + now)
                + TestDomain.UserLdif(ou, "ru.expired", 512, "lastLogonTimestamp: " + now, "accountExpires: " + past));
            return ou;
        }

        static string SeedComputers()
        {
            string ou = TestDomain.NewOU("ReportComputers");
            string ldif = "";
            foreach (var c in new[] { new { Name = "RC-ACTIVE", Uac = 4096, Logon = now, Os = "Windows 10 Pro" },
                new { Name = "RC-INACTIVE", Uac = 4096, Logon = old, Os = "Windows 10 Pro" },
                new { Name = "RC-DISABLED", Uac = 4098, Logon = now, Os = "Windows 10 Pro" },
                new { Name = "RC-SERVER", Uac = 4096, Logon = now, Os = "Windows Server 2019 Standard" } })
                ldif += "dn: CN=" + c.Name + "," + ou + "\nchangetype: add\nobjectClass: computer\nsAMAccountName: " + c.Name
                    + "$\nuserAccountControl: " + c.Uac + "\nlastLogon: " + c.Logon + "\noperatingSystem: " + c.Os + "\n\n";
            TestDomain.Modify(ldif);
            return ou;
        }

        static DirectoryEntry Scope(string dn)
        {
            return new DirectoryEntry("LDAP://" + TestDomain.Server + "/" + dn);
        }

        static string[] Names(IEnumerable<TopWrapper> wrappers)
        {
            return wrappers.Select(w => ((SearchResult)w.searchResult).Path.Split('/').Last().Split(',')[0].Substring(3)).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void UserReportTypesListTheSeededUsers()
        {
            string ou = SeedUsers();
            List<string> attributes = AttributesHandler.GetAttributesToLoad(ReportType.AllUsers);
            var generator = new UserReportGenerator(Scope(ou));

            Assert.Equal(new[] { "ru.active", "ru.disabled", "ru.expired", "ru.inactive", "ru.never" }, Names(generator.GetAllUsers(attributes)));
            Assert.Equal(new[] { "ru.never" }, Names(generator.GetNeverLoggedUsers(attributes)));
            Assert.Equal(new[] { "ru.disabled" }, Names(generator.GetDisabledUsers(attributes)));
            Assert.Equal(new[] { "ru.expired" }, Names(generator.GetAccountExpiredUsers(attributes)));
            Assert.Equal(new[] { "ru.inactive" }, Names(generator.GetInactiveUsers(attributes, 30)));
            Assert.Equal(new[] { "ru.inactive" }, Names(generator.GetInactiveUsersByQuickMode(attributes, 30)));
        }

        [Fact]
        public void UserScanOfAContainerFindsItsUsers()
        {
            List<string> attributes = AttributesHandler.GetAttributesToLoad(ReportType.AllUsers);
            Assert.Contains("Administrator", Names(new UserReportGenerator(Scope("CN=Users," + TestDomain.BaseDN)).GetAllUsers(attributes)));
        }

        [Fact]
        public void ComputerReportTypesListTheSeededComputers()
        {
            string ou = SeedComputers();
            List<string> attributes = AttributesHandler.GetAttributesToLoad(ReportType.AllComputers);
            var generator = new ComputerReportGenerator(Scope(ou));

            Assert.Equal(new[] { "RC-ACTIVE", "RC-DISABLED", "RC-INACTIVE", "RC-SERVER" }, Names(generator.GetAllComputers(attributes)));
            Assert.Equal(new[] { "RC-DISABLED" }, Names(generator.GetDisabledComputers(attributes)));
            Assert.Equal(new[] { "RC-ACTIVE", "RC-DISABLED", "RC-INACTIVE" }, Names(generator.GetWorkStations(attributes)));
            Assert.Equal(new[] { "RC-INACTIVE" }, Names(generator.GetInactiveComputers(attributes, 30)));
            // The tree gives a computer's name with its "$".
            Assert.Equal(new[] { "RC-SERVER" }, Names(generator.GetSeletedComputers(new List<string> { "RC-SERVER$" }, attributes)));
        }

        [Fact]
        public void UserScanScreenShowsOneRowPerUser()
        {
            string ou = SeedUsers();
            var control = (UserReportControl)UserReportControl.GetInstance(Scope(ou), SourceType.AllUsers, null, "Scan All Users");
            var worker = (BackgroundWorker)typeof(UserReportControl).GetField("backgroundWorker1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            var list = (ADUserList)typeof(UserReportControl).GetField("adUserList1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            DateTime end = DateTime.Now.AddSeconds(30);
            while ((worker.IsBusy || list.MyUserReportType == ReportType.None) && DateTime.Now < end)
                Application.DoEvents();

            Assert.Equal("Scan All Users", control.Tag);
            Assert.Equal(ReportType.AllUsers, list.MyUserReportType);
            var rows = list.dataGridView2.Rows.Cast<DataGridViewRow>().ToList();
            Assert.Equal(new[] { "ru.active", "ru.disabled", "ru.expired", "ru.inactive", "ru.never" }, Names(rows.Select(r => (TopWrapper)r.Cells["Wrapper"].Value)));
            // Without a licence only the first row is checked.
            Assert.Equal(new object[] { true }, rows.Select(r => r.Cells["SelectObject"].Value).Where(v => v != null && (bool)v).ToArray());
        }
    }
}
