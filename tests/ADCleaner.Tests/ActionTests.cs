using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ADCleaner.BackGroundWorker;
using ADCleanerLibrary;
using Xunit;

namespace ADCleaner.Tests
{
    /// <summary>
    /// The actions of the report screens (disable, enable, delete, move, disable and move) through
    /// their workers as the screens start them: on the row that the report checks without a
    /// licence, with the screen's GenerateReport delegate, the screen as the control to invoke it
    /// on, and its report type. Each test seeds its objects in its own OU of the test domain and
    /// reads the directory back with ldapsearch.
    /// </summary>
    public class ActionTests
    {
        static readonly string PasswordLine = "unicodePwd:: " + Convert.ToBase64String(Encoding.Unicode.GetBytes("\"Act10n-Tests!\""));

        [Fact]
        public void DisableUsersSetsTheDisabledBitOfTheCheckedUser()
        {
            string ou = TestDomain.NewOU("ActionDisableUser");
            TestDomain.Modify(TestDomain.UserLdif(ou, "act.disable", 512, PasswordLine));

            List<object> rows = CheckedRow(ou, ObjectType.User, ReportType.InactiveUsers);
            var calls = RunWork((report, regenerate) => new DisableUsers(rows, regenerate, report, ReportType.InactiveUsers));

            Assert.Equal(514, Uac(Find(ou, "act.disable")));
            Assert.Equal(new[] { Tuple.Create(ReportType.InactiveUsers, true) }, calls);
        }

        [Fact]
        public void EnableUsersClearsTheDisabledBitOfTheCheckedUser()
        {
            string ou = TestDomain.NewOU("ActionEnableUser");
            TestDomain.Modify(TestDomain.UserLdif(ou, "act.enable", 514, PasswordLine));

            List<object> rows = CheckedRow(ou, ObjectType.User, ReportType.DisabledUsers);
            var calls = RunWork((report, regenerate) => new EnableUsers(rows, report, regenerate, ReportType.DisabledUsers));

            Assert.Equal(512, Uac(Find(ou, "act.enable")));
            Assert.Equal(new[] { Tuple.Create(ReportType.DisabledUsers, true) }, calls);
        }

        /// <summary>
        /// The whole run as the report starts it: the confirmation (no folder options), the work,
        /// then its end, which shows the summary (answered OK) and the report of the deleted users
        /// (read under each filter) before it regenerates the screen's report.
        /// </summary>
        [Fact]
        public void DeleteUsersRemovesTheCheckedUserAndCountsItAsDeleted()
        {
            string ou = TestDomain.NewOU("ActionDeleteUser");
            TestDomain.Modify(TestDomain.UserLdif(ou, "act.delete", 514));
            List<object> rows = CheckedRow(ou, ObjectType.User, ReportType.DisabledUsers);
            ConfirmDeletion(rows, false, false, false, false);
            string[] summary = null;
            List<int> rowsPerFilter = new List<int>();

            var calls = RunWork((report, regenerate) => new DeleteUsers(rows, report, regenerate, ReportType.DisabledUsers), worker =>
                WhileDialogsAreAnswered(() => Invoke(worker, "backgroundWorker1_RunWorkerCompleted", worker, new RunWorkerCompletedEventArgs(null, null, false)),
                    form =>
                    {
                        if (form is DeletedUsersSummaryDialog)
                        {
                            summary = new[] { "lbdeletedusers", "lbdeletionfailedusers", "lbprofiledeletionfailedusers" }.Select(l => ((Label)Field(form, l)).Text).ToArray();
                            form.DialogResult = DialogResult.OK;
                        }
                        else if (form is DeletedUsersReport)
                        {
                            ComboBox filter = (ComboBox)Field(form, "cmbFilter");
                            for (int i = 0; i < filter.Items.Count; i++)
                            {
                                filter.SelectedIndex = i;
                                rowsPerFilter.Add(((DataGridView)Field(form, "dataGridReport")).Rows.Count);
                            }
                            form.DialogResult = DialogResult.Cancel;
                        }
                    }));

            Assert.Equal("", Find(ou, "act.delete"));
            Assert.Equal(new[] { "Number of deleted users: 1", "Number of users failed to delete: 0", "Number of profiles failed to delete: 0" }, summary);
            // All, fully deleted, user deletion failed (no folder option: no folder filter).
            Assert.Equal(new[] { 1, 1, 0 }, rowsPerFilter);
            Assert.Equal(new[] { Tuple.Create(ReportType.DisabledUsers, true) }, calls);
        }

        [Fact]
        public void DisableAndMoveUsersDisablesTheCheckedUserUnderTheTargetOU()
        {
            string ou = TestDomain.NewOU("ActionDisableMoveUser"), target = TargetOU(ou);
            TestDomain.Modify(TestDomain.UserLdif(ou, "act.dismove", 512, PasswordLine));

            List<object> rows = CheckedRow(ou, ObjectType.User, ReportType.InactiveUsers);
            var calls = RunWork((report, regenerate) => new DisableAndMoveUsers(Container(target), rows, report, regenerate, ReportType.InactiveUsers));

            string moved = Find(target, "act.dismove");
            Assert.StartsWith("dn: CN=act.dismove," + target, moved);
            Assert.Equal(514, Uac(moved));
            Assert.Equal(new[] { Tuple.Create(ReportType.InactiveUsers, true) }, calls);
        }

        [Fact]
        public void DisableComputersSetsTheDisabledBitOfTheCheckedComputer()
        {
            string ou = TestDomain.NewOU("ActionDisableComputer");
            TestDomain.Modify(ComputerLdif(ou, "ACT-DIS"));

            List<object> rows = CheckedRow(ou, ObjectType.Computer, ReportType.InactiveComputers);
            var calls = RunWork((report, regenerate) => new DisableComputers(rows, report, regenerate, ReportType.InactiveComputers));

            Assert.Equal(4098, Uac(Find(ou, "ACT-DIS$")));
            Assert.Equal(new[] { Tuple.Create(ReportType.InactiveComputers, true) }, calls);
        }

        [Fact]
        public void DeleteComputersRemovesTheCheckedComputer()
        {
            string ou = TestDomain.NewOU("ActionDeleteComputer");
            TestDomain.Modify(ComputerLdif(ou, "ACT-DEL"));

            List<object> rows = CheckedRow(ou, ObjectType.Computer, ReportType.DisabledComputers);
            var calls = RunWork((report, regenerate) => new DeleteComputers(rows, report, regenerate, ReportType.DisabledComputers));

            Assert.Equal("", Find(ou, "ACT-DEL$"));
            Assert.Equal(new[] { Tuple.Create(ReportType.DisabledComputers, true) }, calls);
        }

        [Fact]
        public void MoveComputersPutsTheCheckedComputerUnderTheTargetOUStillEnabled()
        {
            string ou = TestDomain.NewOU("ActionMoveComputer"), target = TargetOU(ou);
            TestDomain.Modify(ComputerLdif(ou, "ACT-MOV"));

            List<object> rows = CheckedRow(ou, ObjectType.Computer, ReportType.AllComputers);
            var calls = RunWork((report, regenerate) => new MoveComputers(Container(target), rows, report, regenerate, ReportType.AllComputers));

            string moved = Find(target, "ACT-MOV$");
            Assert.StartsWith("dn: CN=ACT-MOV," + target, moved);
            Assert.Equal(4096, Uac(moved));
            Assert.Equal(new[] { Tuple.Create(ReportType.AllComputers, true) }, calls);
        }

        [Fact]
        public void DisableAndMoveComputersDisablesTheCheckedComputerUnderTheTargetOU()
        {
            string ou = TestDomain.NewOU("ActionDisableMoveComputer"), target = TargetOU(ou);
            TestDomain.Modify(ComputerLdif(ou, "ACT-DMV"));

            List<object> rows = CheckedRow(ou, ObjectType.Computer, ReportType.InactiveComputers);
            var calls = RunWork((report, regenerate) => new DisableAndMoveComputers(Container(target), rows, report, regenerate, ReportType.InactiveComputers));

            string moved = Find(target, "ACT-DMV$");
            Assert.StartsWith("dn: CN=ACT-DMV," + target, moved);
            Assert.Equal(4098, Uac(moved));
            Assert.Equal(new[] { Tuple.Create(ReportType.InactiveComputers, true) }, calls);
        }

        /// <summary>
        /// Each of the four options of the confirmation, alone, on a user who has all the folders:
        /// the account goes, and with it only the option's folders (a profile with its ".v2").
        /// </summary>
        [Fact]
        public void EachFolderOptionDeletesOnlyItsOwnFolders()
        {
            string[] folders = { "profile", "profile.v2", "home", "tsprofile", "tsprofile.v2", "tshome" };
            var options = new Dictionary<string, bool[]>
            {
                // profile, home folder, terminal-services profile, terminal-services home folder
                { "profile", new[] { true, false, false, false } },
                { "home", new[] { false, true, false, false } },
                { "tsprofile", new[] { false, false, true, false } },
                { "tshome", new[] { false, false, false, true } },
            };
            var left = new Dictionary<string, string[]>();
            var accountsLeft = new List<string>();
            foreach (KeyValuePair<string, bool[]> option in options)
            {
                string root = Path.Combine(Path.GetTempPath(), "adc-actions-" + Guid.NewGuid().ToString("N"));
                foreach (string folder in folders)
                {
                    Directory.CreateDirectory(Path.Combine(root, folder));
                    File.WriteAllText(Path.Combine(root, folder, "seed.txt"), "x");
                }
                string ou = TestDomain.NewOU("ActionFolders");
                TestDomain.Modify(TestDomain.UserLdif(ou, "act.folders", 514, "profilePath: " + Path.Combine(root, "profile"),
                    "homeDirectory: " + Path.Combine(root, "home"), "msTSProfilePath: " + Path.Combine(root, "tsprofile"),
                    "msTSHomeDirectory: " + Path.Combine(root, "tshome")));
                List<object> rows = CheckedRow(ou, ObjectType.User, ReportType.DisabledUsers);
                ConfirmDeletion(rows, option.Value[0], option.Value[1], option.Value[2], option.Value[3]);

                RunWork((report, regenerate) => new DeleteUsers(rows, report, regenerate, ReportType.DisabledUsers));

                left[option.Key] = folders.Where(f => Directory.Exists(Path.Combine(root, f))).ToArray();
                accountsLeft.Add(Find(ou, "act.folders"));
                Directory.Delete(root, true);
            }

            Assert.Equal(new Dictionary<string, string[]>
            {
                { "profile", new[] { "home", "tsprofile", "tsprofile.v2", "tshome" } },
                { "home", new[] { "profile", "profile.v2", "tsprofile", "tsprofile.v2", "tshome" } },
                { "tsprofile", new[] { "profile", "profile.v2", "home", "tshome" } },
                { "tshome", new[] { "profile", "profile.v2", "home", "tsprofile", "tsprofile.v2" } },
            }, left);
            Assert.All(accountsLeft, a => Assert.Equal("", a));
        }

        /// <summary>
        /// The rows a report screen hands its action: the report of the type on the OU, shown in
        /// an ADUserList as the screen shows it, which without a licence checks its first row.
        /// The OU holds one object, so that row is the object.
        /// </summary>
        static List<object> CheckedRow(string ouDN, ObjectType objectType, ReportType reportType)
        {
            Assert.False(File.Exists(LicenseUtil.XMLPath), "a licence file is present");
            var scope = new DirectoryEntry("LDAP://" + TestDomain.Server + "/" + ouDN);
            List<string> attributes = AttributesHandler.GetAttributesToLoad(reportType);
            IEnumerable<TopWrapper> objects = objectType == ObjectType.User
                ? (IEnumerable<TopWrapper>)new UserReportGenerator(scope).GetAllUsers(attributes)
                : new ComputerReportGenerator(scope).GetAllComputers(attributes);
            var list = new ADUserList { Scope = scope, objectType = objectType };
            list.MyUserReportType = reportType;
            list.ReportData = new ReportDetailedData { data = new ReportWrapperList(objects) };
            List<object> rows = list.SelectedRowData;
            Assert.Single(rows);
            return rows;
        }

        /// <summary>
        /// Makes the worker as a report screen does, with a control whose handle exists and a
        /// GenerateReport delegate that records its calls, and runs the worker's background work
        /// (then what follows, if given), letting the form take the progress it was posted.
        /// Returns the calls of the delegate.
        /// </summary>
        static List<Tuple<ReportType, bool>> RunWork(Func<UserControl, GenerateReport, Form> makeWorker, Action<Form> then = null)
        {
            var calls = new List<Tuple<ReportType, bool>>();
            using (var report = new UserControl())
            {
                Assert.NotEqual(IntPtr.Zero, report.Handle);
                using (Form worker = makeWorker(report, (type, isGenerateListImm) => calls.Add(Tuple.Create(type, isGenerateListImm))))
                {
                    Assert.NotEqual(IntPtr.Zero, worker.Handle);
                    Invoke(worker, "backgroundWorker1_DoWork", worker, new DoWorkEventArgs(null));
                    Application.DoEvents();
                    if (then != null)
                        then(worker);
                }
            }
            return calls;
        }

        /// <summary>
        /// Runs the action while a timer hands each dialog it opens to answer, which must close it.
        /// </summary>
        static void WhileDialogsAreAnswered(Action action, Action<Form> answer)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                        answer(form);
                };
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// What the delete button of the user report does first: the confirmation with the folder
        /// options checked as given, answered OK, which keeps them for DeleteUsers.
        /// </summary>
        static void ConfirmDeletion(List<object> rows, bool profile, bool home, bool terminalProfile, bool terminalHome)
        {
            using (var confirmation = new UsersDeleteConfirmation(rows))
            {
                ((CheckBox)Field(confirmation, "cbProfie")).Checked = profile;
                ((CheckBox)Field(confirmation, "cbhomefolder")).Checked = home;
                ((CheckBox)Field(confirmation, "cbterminalprofile")).Checked = terminalProfile;
                ((CheckBox)Field(confirmation, "cbterminalhomefolder")).Checked = terminalHome;
                Invoke(confirmation, "btOk_Click", confirmation, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, confirmation.DialogResult);
            }
        }

        /// <summary>A child OU "Target" of the test's OU, the container chosen in MoveTo.</summary>
        static string TargetOU(string ouDN)
        {
            string target = "OU=Target," + ouDN;
            TestDomain.Modify("dn: " + target + "\nchangetype: add\nobjectClass: organizationalUnit\n");
            return target;
        }

        /// <summary>The entry the report screen makes of MoveTo's TargetContainerPath (the browser's serverless path).</summary>
        static DirectoryEntry Container(string dn)
        {
            return new DirectoryEntry("LDAP://" + dn);
        }

        static string ComputerLdif(string ouDN, string name)
        {
            return "dn: CN=" + name + "," + ouDN + "\nchangetype: add\nobjectClass: computer\nsAMAccountName: " + name
                + "$\nuserAccountControl: 4096\n\n";
        }

        /// <summary>The object's dn and userAccountControl below the base, as ldapsearch prints them ("" when there is none).</summary>
        static string Find(string baseDN, string sam)
        {
            return TestDomain.Search(baseDN, "(sAMAccountName=" + sam + ")", "userAccountControl").Trim();
        }

        static int Uac(string ldif)
        {
            return int.Parse(Regex.Match(ldif, "^userAccountControl: (\\d+)", RegexOptions.Multiline).Groups[1].Value);
        }

        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static void Invoke(object owner, string method, params object[] arguments)
        {
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
        }
    }
}
