/*
 * Checks the mail server settings file and the Run now path of delete policies end to end.
 * Policies are saved and read back from the policy file, and the read-back copy is run through
 * DeletePolicyBackGroundworker's private DoWork handler. The results are then checked in the test
 * directory, in temporary folders, in the policy file and in the log the SMTP sink writes. Helpers
 * build notification-only and deletion-only policies and turn an OU's objectGUID into the scope
 * GUID string. They also read the sink log from a byte offset taken before the run, so only this
 * run's mails are seen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using ADCleaner.DeletePolicyFiles;
using ADCleanerLibrary;
using Xunit;

namespace ADCleaner.Tests
{
    /// <summary>
    /// The mail server settings file, and Run now of a delete policy as the list starts it
    /// (DeletePolicyBackGroundworker's work, which runs DeletePolicyRunNow and writes the run back)
    /// against the test domain and the SMTP sink, without a licence.
    /// </summary>
    public class DeletePolicyTests
    {
        [Fact]
        public void MailServerSettingsComeBackAndThePasswordIsNotStoredInPlainText()
        {
            MailServerData.Save(new MailServerData { UserName = "cleaner@adc.test", Password = "Smtp-Secret-42", SMTPServer = "mail.adc.test", SMTPPort = "587", UseSSL = true });

            MailServerData back = MailServerData.Load();

            Assert.Equal(new object[] { "cleaner@adc.test", "Smtp-Secret-42", "mail.adc.test", "587", true },
                new object[] { back.UserName, back.Password, back.SMTPServer, back.SMTPPort, back.UseSSL });
            // Load must return the password as given while the file text must not contain it, and
            // the password attribute must not be empty, so the file holds it in some other form.
            string file = File.ReadAllText(MailServerData.MailServerXMLPath);
            Assert.DoesNotContain("Smtp-Secret-42", file);
            Assert.NotEqual("", XElement.Parse(file).Attribute("password").Value);
        }

        [Fact]
        public void NotificationRunMailsEachRecipientTheDisabledUsersAndNoRecipientsMailsNone()
        {
            string ou = TestDomain.NewOU("PolicyNotify");
            TestDomain.Modify(TestDomain.UserLdif(ou, "notify.off", 514));
            string guid = ScopeGuid(ou);
            // Each subject carries a fresh GUID so the sink log, which keeps mails from earlier
            // runs, can be searched for exactly this run's mails.
            string silentSubject = "No recipients " + Guid.NewGuid().ToString("N"), subject = "Two recipients " + Guid.NewGuid().ToString("N");
            List<DeletePolicyDetails> saved = SaveAndReadBack(
                NotificationPolicy("1", guid, silentSubject, new List<string>()),
                NotificationPolicy("2", guid, subject, new List<string> { "first@adc.test", "second@adc.test" }));
            MailServerData.Save(new MailServerData { UserName = "cleaner@adc.test", Password = "", SMTPServer = "127.0.0.1", SMTPPort = "2525", UseSSL = false });
            // Taken before either run, so SinkText and SinkMails see only what is appended from
            // here on.
            long sinkStart = SinkLength();

            // The one without recipients first: by the time the other's mails are in the sink, any
            // mail of the first would be there too.
            RunNow(saved[0], saved);
            // The second run gets a fresh read of the file, so it carries the status the first run
            // wrote back.
            RunNow(saved[1], AllDeletePolicy.GetNotificationList(AllDeletePolicy.DeletePolicyXMLPath));

            string[] mails = SinkMails(sinkStart, subject, 2);
            Assert.Equal(2, mails.Length);
            // Takes the To: header of each mail and sorts them, so the check does not depend on
            // the order the two mails were sent in.
            Assert.Equal(new[] { "To: first@adc.test", "To: second@adc.test" }, mails.Select(m => Regex.Match(m, "^To: .*$", RegexOptions.Multiline).Value.TrimEnd()).OrderBy(t => t));
            Assert.All(mails, m => Assert.Contains("<td>notify.off</td>", m));
            Assert.DoesNotContain(silentSubject, SinkText(sinkStart));

            List<DeletePolicyDetails> after = AllDeletePolicy.GetNotificationList(AllDeletePolicy.DeletePolicyXMLPath);
            // The two outcomes write different status text: the policy with no recipients ends as
            // Completed, the one that mailed ends as mail was sent successfully.
            Assert.Equal(new[] { "Completed", "mail was sent successfully" }, after.Select(p => p.Status));
            Assert.Contains("first@adc.test", after[1].SummaryData);
            Assert.Contains("second@adc.test", after[1].SummaryData);
            // A notification-only policy must leave the disabled account in the directory.
            Assert.Contains("notify.off", TestDomain.Search(ou, "(sAMAccountName=notify.off)", "sAMAccountName"));
        }

        [Fact]
        public void DeletionRunRemovesTheAccountWithItsChosenFoldersAndRecordsTheRun()
        {
            string ou = TestDomain.NewOU("PolicyDelete");
            // A unique temp directory holds all the user's folders, so they cannot clash with
            // another run and are removed in one call at the end.
            string folders = Path.Combine(Path.GetTempPath(), "adc-policy-" + Guid.NewGuid().ToString("N"));
            string profile = Path.Combine(folders, "profile"), home = Path.Combine(folders, "home"),
                tsProfile = Path.Combine(folders, "tsprofile"), tsHome = Path.Combine(folders, "tshome");
            // A profile.v2 folder sits beside the roaming profile path; the assertion below
            // expects it removed along with the profile.
            foreach (string folder in new[] { profile, profile + ".v2", home, tsProfile, tsHome })
            {
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "seed.txt"), "x");
            }
            TestDomain.Modify(TestDomain.UserLdif(ou, "delete.off", 514, "profilePath: " + profile, "homeDirectory: " + home,
                "msTSProfilePath: " + tsProfile, "msTSHomeDirectory: " + tsHome));
            Assert.Contains("delete.off", TestDomain.Search(ou, "(sAMAccountName=delete.off)", "sAMAccountName"));
            // This policy's scope GUID matches nothing and it is not run; the checks below require
            // it to be written back unchanged.
            DeletePolicyDetails other = DeletionPolicy("1", "Other policy", "not-run");
            DeletePolicyDetails policy = DeletionPolicy("2", "Delete disabled", ScopeGuid(ou));
            policy.IsDeleteRoamingProfiles = true;
            policy.IsDeleteTerminalHomeFolders = true;
            List<DeletePolicyDetails> saved = SaveAndReadBack(other, policy);
            // Taken before the run; LastRunTime is stored to whole seconds, so the check below
            // allows a second either side.
            DateTime started = DateTime.Now;

            RunNow(saved[1], saved);

            Assert.Equal("", TestDomain.Search(ou, "(sAMAccountName=delete.off)", "sAMAccountName").Trim());
            // Order is profile, profile.v2, home, tsProfile, tsHome: only the two kinds switched
            // on (roaming profile with its .v2 folder, and terminal home) are removed, the home
            // folder and terminal profile stay.
            Assert.Equal(new[] { false, false, true, true, false },
                new[] { profile, profile + ".v2", home, tsProfile, tsHome }.Select(Directory.Exists));

            List<DeletePolicyDetails> after = AllDeletePolicy.GetNotificationList(AllDeletePolicy.DeletePolicyXMLPath);
            Assert.Equal(new[] { "1", "2" }, after.Select(p => p.ID));
            Assert.Equal(new[] { "", "" }, new[] { after[0].Status, after[0].LastRunTime });
            Assert.Equal("Completed", after[1].Status);
            Assert.InRange(DateTime.Parse(after[1].LastRunTime), started.AddSeconds(-1), DateTime.Now.AddSeconds(1));
            Assert.Contains("CN=delete.off," + ou, after[1].SummaryData);
            Directory.Delete(folders, true);
        }

        [Fact]
        public void WithoutALicenceARunDeletesOneOfTwoDisabledUsers()
        {
            // The test needs the unlicensed path, so it stops at once if a licence file exists.
            Assert.False(File.Exists(LicenseUtil.XMLPath), "a licence file is present");
            string ou = TestDomain.NewOU("PolicyTrial");
            TestDomain.Modify(TestDomain.UserLdif(ou, "trial.one", 514) + TestDomain.UserLdif(ou, "trial.two", 514));
            List<DeletePolicyDetails> saved = SaveAndReadBack(DeletionPolicy("1", "Trial run", ScopeGuid(ou)));

            RunNow(saved[0], saved);

            string left = TestDomain.Search(ou, "(objectClass=user)", "sAMAccountName");
            // Two disabled users are in scope, but exactly one must remain and exactly one DN must
            // appear in the summary, so an unlicensed run deletes a single user here.
            Assert.Single(Regex.Matches(left, "^sAMAccountName: trial\\.", RegexOptions.Multiline).Cast<Match>());
            Assert.Single(Regex.Matches(AllDeletePolicy.GetNotificationList(AllDeletePolicy.DeletePolicyXMLPath)[0].SummaryData, "CN=trial\\.").Cast<Match>());
        }

        /// <summary>
        /// What the list's Run now starts: the worker window's background work, with a list control
        /// whose refresh must be called and the list's saved policies.
        /// </summary>
        static void RunNow(DeletePolicyDetails details, List<DeletePolicyDetails> saved)
        {
            // Set only by the callback handed to the worker; the assertion after the using block
            // requires the run to call it.
            bool refreshed = false;
            using (var list = new UserControl())
            using (var worker = new DeletePolicyBackGroundworker(details, () => refreshed = true, list, saved))
            {
                // Reading Handle forces the control's window handle to exist before the work runs.
                IntPtr handle = list.Handle;
                // The DoWork handler is private, so it is called by reflection on the test thread
                // with the worker as sender; no background thread starts, so the run is over when
                // Invoke returns.
                typeof(DeletePolicyBackGroundworker).GetMethod("backgroundWorker1_DoWork", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(worker, new object[] { worker, new DoWorkEventArgs(null) });
            }
            Assert.True(refreshed, "the list was not refreshed");
        }

        /// <summary>Saves the policies and returns them as the list holds them: read from the file.</summary>
        static List<DeletePolicyDetails> SaveAndReadBack(params DeletePolicyDetails[] policies)
        {
            AllDeletePolicy.SaveNewNotification(policies.ToList());
            return AllDeletePolicy.GetNotificationList(AllDeletePolicy.DeletePolicyXMLPath);
        }

        /// <summary>
        /// Notification only: deletion stays off, mail goes after 0 days, and only an HTML body is
        /// set.
        /// </summary>
        static DeletePolicyDetails NotificationPolicy(string id, string scopeGuid, string subject, List<string> recipients)
        {
            return new DeletePolicyDetails
            {
                ID = id, Description = "Notify " + id, Enabled = true, Scope = "PolicyNotify", ScopeGuid = scopeGuid,
                IsSendNotificationToMailID = true, SendNotificationAfterdays = 0, IsTargetHtmlContent = true,
                mailSubject = subject, mailPlainText = "", mailHtmlText = "<p>Disabled users</p>", SpecificMailIDList = recipients
            };
        }

        /// <summary>
        /// Deletion only, after 0 days, with every folder kind off; callers switch on the folder
        /// kinds they test.
        /// </summary>
        static DeletePolicyDetails DeletionPolicy(string id, string description, string scopeGuid)
        {
            return new DeletePolicyDetails
            {
                ID = id, Description = description, Enabled = true, Scope = description, ScopeGuid = scopeGuid,
                IsDeleteDisableUsers = true, DeleteDisableusersAfterdays = 0,
                mailSubject = "", mailPlainText = "", mailHtmlText = "", SpecificMailIDList = new List<string>()
            };
        }

        static string ScopeGuid(string ouDN)
        {
            // The search prints LDIF, where binary objectGUID appears base64-encoded after a
            // double colon; the first such line is used.
            string guidLine = TestDomain.Search(ouDN, "(objectClass=organizationalUnit)", "objectGUID").Split('\n').First(l => l.StartsWith("objectGUID:: "));
            // The decoded 16 bytes become the GUID string that a policy's ScopeGuid holds.
            return new Guid(Convert.FromBase64String(guidLine.Substring("objectGUID:: ".Length).Trim())).ToString();
        }

        static string SinkLog
        {
            // SMTP_SINK_LOG, when set, overrides the default log path.
            get { return Environment.GetEnvironmentVariable("SMTP_SINK_LOG") ?? "/tmp/smtp-sink.log"; }
        }

        static long SinkLength()
        {
            // A missing log counts as length 0, so reading later starts at the beginning of the
            // file once it exists.
            return File.Exists(SinkLog) ? new FileInfo(SinkLog).Length : 0;
        }

        static string SinkText(long from)
        {
            // FileShare.ReadWrite allows reading while the sink still has the log open for
            // writing.
            using (var stream = new FileStream(SinkLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(from, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }

        /// <summary>The mails with the subject that the sink printed after the offset, waiting up to 5 s for the count.</summary>
        static string[] SinkMails(long from, string subject, int count)
        {
            string[] mails = new string[0];
            // Polls at most 50 times at 100 ms, about 5 s, and stops early once count matching
            // mails are found; if fewer arrive it returns those and the caller's count assertion
            // fails.
            for (int i = 0; i < 50 && mails.Length < count; i++)
            {
                System.Threading.Thread.Sleep(100);
                // Splits the log on the sink's separator line between messages and keeps each part
                // whose Subject header carries the subject.
                mails = SinkText(from).Split(new[] { "---------- MESSAGE FOLLOWS ----------" }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(m => m.Contains("Subject: " + subject)).ToArray();
            }
            return mails;
        }
    }
}
