using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ElreVan.Utilities;
using Xunit;

namespace ADCleaner.Tests
{
    /// <summary>
    /// The OU that the scan tests read: users and computers of each kind the report types tell
    /// apart, seeded once for the class. Logged-on objects carry lastLogon and lastLogonTimestamp,
    /// as a single domain controller keeps them.
    /// </summary>
    public class ScanDomain
    {
        public readonly string OU = TestDomain.NewOU("ScanTests");

        public ScanDomain()
        {
            string recent = "lastLogon: " + DateTime.UtcNow.AddDays(-2).ToFileTimeUtc() + "\nlastLogonTimestamp: " + DateTime.UtcNow.AddDays(-2).ToFileTimeUtc();
            long oldTime = new DateTime(2024, 3, 1, 12, 0, 0, DateTimeKind.Utc).ToFileTimeUtc();
            string old = "lastLogon: " + oldTime + "\nlastLogonTimestamp: " + oldTime;
            string expired = "accountExpires: " + new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToFileTimeUtc();
            string inner = "OU=Inner," + OU;
            TestDomain.Modify("dn: " + inner + "\nchangetype: add\nobjectClass: organizationalUnit\n\n"
                + TestDomain.UserLdif(OU, "sc.active", 512, recent)
                + TestDomain.UserLdif(OU, "sc.idle1", 512, old)
                + TestDomain.UserLdif(inner, "sc.idle2", 512, old)
                + TestDomain.UserLdif(OU, "sc.never1", 512)
                + TestDomain.UserLdif(OU, "sc.never2", 512)
                + TestDomain.UserLdif(OU, "sc.off1", 514, expired)
                + TestDomain.UserLdif(OU, "sc.off2", 514, old)
                + TestDomain.UserLdif(OU, "sc.gone1", 512, expired, recent)
                + TestDomain.UserLdif(inner, "sc.gone2", 512, expired, recent)
                + Computer("SC-WS1", 4096, "Windows 10 Pro", recent)
                + Computer("SC-WS2", 4096, "Windows 11 Pro", old)
                + Computer("SC-WS3", 4098, "Windows 10 Pro", null)
                + Computer("SC-SRV1", 4096, "Windows Server 2019 Standard", recent)
                + Computer("SC-SRV2", 4098, "Windows Server 2016 Standard", old));
        }

        string Computer(string name, int userAccountControl, string operatingSystem, string logon)
        {
            return "dn: CN=" + name + "," + OU + "\nchangetype: add\nobjectClass: computer\nsAMAccountName: " + name
                + "$\nuserAccountControl: " + userAccountControl + "\noperatingSystem: " + operatingSystem + "\n"
                + (logon != null ? logon + "\n" : "") + "\n";
        }

        /// <summary>
        /// The scope entry as the main window builds it for a browsed container (FormADCleaner.GetScope):
        /// the LDAP path bound through the domain's default domain controller.
        /// </summary>
        public DirectoryEntry Scope
        {
            get { return new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathWithServer("LDAP://" + OU, Settings.GetDefaultDomainController(ActiveDirectoryUtility.GetDomainNameFromDN(OU)), null, null)); }
        }
    }

    /// <summary>
    /// The user and computer scans on the seeded OU: each report type family through its report
    /// generator with the attributes the report screens load, and the user report screen's grid.
    /// </summary>
    public class ScanTests : IClassFixture<ScanDomain>
    {
        const int InactiveDays = 90;
        static readonly List<string> UserColumns = new List<string> { "sAMAccountName", "distinguishedName", "userAccountControl", "accountExpires", "lastLogon", "lastLogonTimestamp" };
        static readonly List<string> ComputerColumns = new List<string> { "sAMAccountName", "distinguishedName", "userAccountControl", "lastLogon", "lastLogonTimestamp" };
        readonly ScanDomain domain;

        public ScanTests(ScanDomain domain)
        {
            this.domain = domain;
        }

        /// <summary>
        /// The sAMAccountNames of the objects a report found, read from each object's own entry
        /// (the attributes behind the report's columns are hidden strings, so a search result may
        /// carry none of them).
        /// </summary>
        static string[] Names(IEnumerable<TopWrapper> found)
        {
            return found.Select(w => ((SearchResult)w.searchResult).GetDirectoryEntry().Properties["sAMAccountName"].Value.ToString())
                .OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Runs a scan with the given schema attributes saved as the report's columns (as Add/Remove
        /// Columns saves a choice made under All attributes), then puts back the columns saved before. The scans that ask every domain
        /// controller (selected objects, accuracy mode) merge the answers by sAMAccountName or
        /// distinguishedName, which the attributes behind the report table's own columns (hidden
        /// strings here) do not load: with those alone, two objects found make the merge throw.
        /// </summary>
        static void WithColumns(ReportType reportType, List<string> columns, Action scan)
        {
            List<string> before = Settings.GetSelectedColumns(reportType);
            Settings.SaveSelectedColumns(reportType, columns);
            try
            {
                scan();
            }
            finally
            {
                Settings.SaveSelectedColumns(reportType, before);
            }
        }

        [Fact]
        public void UserReportsListTheSeededUsersOfEachKind()
        {
            Assert.Equal(new[] { "sc.active", "sc.gone1", "sc.gone2", "sc.idle1", "sc.idle2", "sc.never1", "sc.never2", "sc.off1", "sc.off2" },
                Names(new UserReportGenerator(domain.Scope).GetAllUsers(AttributesHandler.GetAttributesToLoad(ReportType.AllUsers))));
            Assert.Equal(new[] { "sc.off1", "sc.off2" },
                Names(new UserReportGenerator(domain.Scope).GetDisabledUsers(AttributesHandler.GetAttributesToLoad(ReportType.DisabledUsers))));
            // A disabled account that has expired is listed as disabled only.
            Assert.Equal(new[] { "sc.gone1", "sc.gone2" },
                Names(new UserReportGenerator(domain.Scope).GetAccountExpiredUsers(AttributesHandler.GetAttributesToLoad(ReportType.AccountExpiredUsers))));

            // The screen reads all users first: the never-logged-on report looks each one up there.
            List<string> neverAttributes = AttributesHandler.GetAttributesToLoad(ReportType.UsersNeverLoggedOn);
            UserReportGenerator never = new UserReportGenerator(domain.Scope);
            never.GetAllUsers(neverAttributes);
            Assert.Equal(new[] { "sc.never1", "sc.never2" }, Names(never.GetNeverLoggedUsers(neverAttributes)));
        }

        [Fact]
        public void InactiveUsersAreTheSameInEachMode()
        {
            List<string> attributes = AttributesHandler.GetAttributesToLoad(ReportType.InactiveUsers);
            string[] inactive = { "sc.idle1", "sc.idle2", "sc.off2" };

            Assert.Equal(inactive, Names(new UserReportGenerator(domain.Scope).GetInactiveUsers(attributes, InactiveDays)));
            Assert.Equal(inactive, Names(new UserReportGenerator(domain.Scope).GetInactiveUsersByQuickMode(attributes, InactiveDays)));
            WithColumns(ReportType.InactiveUsers, UserColumns, () => Assert.Equal(inactive,
                Names(new UserReportGenerator(domain.Scope).GetInactiveUsersByQueringAllDC(AttributesHandler.GetAttributesToLoad(ReportType.InactiveUsers), InactiveDays))));
        }

        [Fact]
        public void SelectedUsersAreThePickedOnesAndTheirReportsFilterThem()
        {
            WithColumns(ReportType.SelectedUsers, UserColumns, () =>
            {
                List<UserWrapper> picked = new UserReportGenerator(domain.Scope).GetSeletedUsers(
                    new List<string> { "sc.active", "sc.idle1", "sc.never1", "sc.off2", "sc.gone1" }, AttributesHandler.GetAttributesToLoad(ReportType.SelectedUsers));

                Assert.Equal(new[] { "sc.active", "sc.gone1", "sc.idle1", "sc.never1", "sc.off2" }, Names(picked));
                UserFiltering filtering = new UserFiltering(picked);
                Assert.Equal(new[] { "sc.off2" }, Names(filtering.DisbledUsersWrappers));
                Assert.Equal(new[] { "sc.gone1" }, Names(filtering.AccountExpiredUsers));
                Assert.Equal(new[] { "sc.never1" }, Names(filtering.NotLoggedUsers));
                // Among picked users, one that never logged on counts as inactive too.
                Assert.Equal(new[] { "sc.idle1", "sc.never1", "sc.off2" }, Names(filtering.InactiveUsers(InactiveDays)));
            });
        }

        [Fact]
        public void ComputerReportsListTheSeededComputersOfEachKind()
        {
            Assert.Equal(new[] { "SC-SRV1$", "SC-SRV2$", "SC-WS1$", "SC-WS2$", "SC-WS3$" },
                Names(new ComputerReportGenerator(domain.Scope).GetAllComputers(AttributesHandler.GetAttributesToLoad(ReportType.AllComputers))));
            Assert.Equal(new[] { "SC-SRV2$", "SC-WS3$" },
                Names(new ComputerReportGenerator(domain.Scope).GetDisabledComputers(AttributesHandler.GetAttributesToLoad(ReportType.DisabledComputers))));
            Assert.Equal(new[] { "SC-WS1$", "SC-WS2$", "SC-WS3$" },
                Names(new ComputerReportGenerator(domain.Scope).GetWorkStations(AttributesHandler.GetAttributesToLoad(ReportType.Workstations))));
        }

        [Fact]
        public void InactiveComputersAreTheSameInEachMode()
        {
            List<string> attributes = AttributesHandler.GetAttributesToLoad(ReportType.InactiveComputers);
            // A computer account that never logged on keeps lastLogon 0 and is listed too.
            string[] inactive = { "SC-SRV2$", "SC-WS2$", "SC-WS3$" };

            Assert.Equal(inactive, Names(new ComputerReportGenerator(domain.Scope).GetInactiveComputers(attributes, InactiveDays)));
            Assert.Equal(inactive, Names(new ComputerReportGenerator(domain.Scope).GetInactiveComsByQuickMode(attributes, InactiveDays)));
            WithColumns(ReportType.InactiveComputers, ComputerColumns, () => Assert.Equal(inactive,
                Names(new ComputerReportGenerator(domain.Scope).GetInactiveComsByQueringAllDC(AttributesHandler.GetAttributesToLoad(ReportType.InactiveComputers), InactiveDays))));
        }

        [Fact]
        public void SelectedComputersAreThePickedOnesAndTheirReportsFilterThem()
        {
            WithColumns(ReportType.SelectedComputers, ComputerColumns, () =>
            {
                // Names as the picker's tree gives them, with the "$" of a computer account.
                List<ComputerWrapper> picked = new ComputerReportGenerator(domain.Scope).GetSeletedComputers(
                    new List<string> { "SC-WS1$", "SC-SRV2$", "SC-WS3$" }, AttributesHandler.GetAttributesToLoad(ReportType.SelectedComputers));

                Assert.Equal(new[] { "SC-SRV2$", "SC-WS1$", "SC-WS3$" }, Names(picked));
                ComputerFiltering filtering = new ComputerFiltering(picked);
                Assert.Equal(new[] { "SC-SRV2$", "SC-WS3$" }, Names(filtering.DisabledComputers));
                Assert.Equal(new[] { "SC-SRV2$", "SC-WS3$" }, Names(filtering.InactiveComputers(InactiveDays)));
            });
        }

        [Fact]
        public void ScanAllUsersScreenShowsEveryUserOfTheScopeWithTheFirstOnlyChecked()
        {
            // The background read hands its result back through the synchronization context of
            // the thread that started it, as on the program's own UI thread.
            SynchronizationContext before = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                UserControl screen = UserReportControl.GetInstance(domain.Scope, SourceType.AllUsers, null, "Scan All Users");
                using (UserControlWrapperForm form = new UserControlWrapperForm { SetUserControl = screen })
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    // A window other than the report's (the error box of a failed read) is noted and
                    // closed, so that a failure cannot hold the test in its modal loop.
                    List<string> otherWindows = new List<string>();
                    List<Form> openBefore = Application.OpenForms.Cast<Form>().ToList();
                    closer.Tick += (sender, e) =>
                    {
                        foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form && !openBefore.Contains(f)).ToList())
                        {
                            otherWindows.Add(open.Text);
                            open.Close();
                        }
                    };
                    closer.Start();
                    form.Show();
                    ADUserList list = FindList(screen);
                    DateTime end = DateTime.Now.AddSeconds(60);
                    while (!list.Enabled && DateTime.Now < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    closer.Stop();

                    Assert.Empty(otherWindows);
                    List<DataGridViewRow> rows = list.dataGridView2.Rows.Cast<DataGridViewRow>().ToList();
                    Assert.Equal(new[] { "sc.active", "sc.gone1", "sc.gone2", "sc.idle1", "sc.idle2", "sc.never1", "sc.never2", "sc.off1", "sc.off2" },
                        Names(rows.Select(r => (TopWrapper)r.Cells["Wrapper"].Value)));
                    // Without a licence only the first row is checked, and no other can be.
                    Assert.Equal(new[] { true, false, false, false, false, false, false, false, false },
                        rows.Select(r => true.Equals(r.Cells["SelectObject"].Value)));
                    Assert.True(list.dataGridView2.Columns["SelectObject"].ReadOnly);
                    Assert.Single(list.SelectedRowData);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(before);
            }
        }

        static ADUserList FindList(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                ADUserList found = child as ADUserList ?? FindList(child);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
