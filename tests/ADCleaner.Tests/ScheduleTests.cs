/*
 * These tests drive the scheduled-task handler through create, time change, account change and
 * delete, with tasks kept in a temporary folder named by ADC_TASKS_DIR. They check a run-as
 * account against the domain. They also start the scheduler program as a separate mono process
 * against a freshly seeded OU, then check the directory, the folders, the run record in the policy
 * file and the SMTP sink log. Every step builds a new handler, so state carries from one step to
 * the next only through the stored task, and the order of the steps matters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ADCleaner.DeletePolicyFiles;
using ADCleanerLibrary;
using Xunit;

namespace ADCleaner.Tests
{
    /// <summary>
    /// The daily scheduled task as the delete-policy list keeps it, and one run of the program
    /// that task starts against the test domain.
    /// </summary>
    public class ScheduleTests
    {
        [Fact]
        public void TaskFollowsTheListsCreateChangeTimeChangeAccountAndDelete()
        {
            // A unique folder keeps out tasks left over from earlier or concurrent runs.
            string tasksDir = Path.Combine(Path.GetTempPath(), "adc-tasks-" + Guid.NewGuid().ToString("N"));
            // The old value is put back in the finally block; a null restores the variable as
            // unset.
            string oldTasksDir = Environment.GetEnvironmentVariable("ADC_TASKS_DIR");
            Environment.SetEnvironmentVariable("ADC_TASKS_DIR", tasksDir);
            try
            {
                string name = Constants.ScheduleName;
                Assert.False(new ScheduleTaskHandler(name).IsTaskExist());

                // InitializeScheduledTask with policies present: daily 06:30, no account, the policy file as parameter.
                Assert.True(new ScheduleTaskHandler(name).CreateTask(Constants.ScheduleApplicationName, "", null, AllDeletePolicy.DeletePolicyXMLPath, 6, 30, 1));
                // The stored task is read directly through TaskScheduler, so the program and its
                // parameter are checked apart from the handler's own reading.
                TaskScheduler.Task stored = new TaskScheduler.ScheduledTasks().OpenTask(name);
                Assert.Equal(new[] { Constants.ScheduleApplicationName, AllDeletePolicy.DeletePolicyXMLPath }, new[] { stored.ApplicationName, stored.Parameters });
                AssertTask(name, "", 6, 30);

                // ChangeTaskTime without an account; a later refresh (CreateTask again) keeps the new time.
                Assert.True(new ScheduleTaskHandler(name).ChangeScheduleTime(string.Empty, string.Empty, 22, 15, 1));
                // A second CreateTask on an existing task returns false and keeps 22:15 rather
                // than going back to 06:30.
                Assert.False(new ScheduleTaskHandler(name).CreateTask(Constants.ScheduleApplicationName, "", null, AllDeletePolicy.DeletePolicyXMLPath, 6, 30, 1));
                AssertTask(name, "", 22, 15);
                // A single trigger shows the time change replaced the trigger instead of adding
                // one.
                Assert.Single(new TaskScheduler.ScheduledTasks().OpenTask(name).Triggers);

                // btChangeAuthentication_Click, then ChangeTaskTime with the account's password.
                Assert.True(new ScheduleTaskHandler(name).ChangeAccount("svc.cleaner", "secret"));
                // Changing the account keeps the 22:15 time set earlier.
                AssertTask(name, "svc.cleaner", 22, 15);
                Assert.True(new ScheduleTaskHandler(name).ChangeScheduleTime("svc.cleaner", "secret", 5, 0, 1));
                AssertTask(name, "svc.cleaner", 5, 0);

                // The last policy deleted: the task goes.
                new ScheduleTaskHandler(name).DeleteExistingScheduleTask();
                Assert.False(new ScheduleTaskHandler(name).IsTaskExist());
                // A time change on a missing task returns false and does not create the task
                // again.
                Assert.False(new ScheduleTaskHandler(name).ChangeScheduleTime(string.Empty, string.Empty, 7, 0, 1));
            }
            finally
            {
                Environment.SetEnvironmentVariable("ADC_TASKS_DIR", oldTasksDir);
                if (Directory.Exists(tasksDir))
                    Directory.Delete(tasksDir, true);
            }
        }

        static void AssertTask(string name, string account, int hours, int minutes)
        {
            TaskInfo info = new ScheduleTaskHandler(name).GetTaskInformation;
            // The casts turn hours and minutes into boxed ints, so they equal the boxed int
            // arguments in the object-array comparison.
            Assert.Equal(new object[] { account, hours, minutes }, new object[] { info.accountName, (int)info.hours, (int)info.minutes });
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RunAsAccountIsCheckedAgainstTheDomain(bool rightPassword)
        {
            // The right password is the one the LDAP tools use, so the check succeeds exactly when
            // rightPassword is true.
            string password = rightPassword ? Environment.GetEnvironmentVariable("DIRECTORY_STUB_PASSWORD") : "Wrong-Pass1";
            Assert.Equal(rightPassword, LogonToServer.IsInteractiveLogonUser("ADC", "Administrator", password));
        }

        [Fact]
        public void ScheduledRunFromAFolderWithABlankMailsDeletesTheDisabledUserAndRecordsTheRun()
        {
            string ou = TestDomain.NewOU("ScheduleRun");
            // ldapsearch prints the binary objectGUID base64-encoded after "::", so that line is
            // picked out.
            string guidLine = TestDomain.Search(ou, "(objectClass=organizationalUnit)", "objectGUID").Split('\n').First(l => l.StartsWith("objectGUID:: "));
            // The policy names its scope by this GUID string as well as by the OU name.
            string scopeGuid = new Guid(Convert.FromBase64String(guidLine.Substring("objectGUID:: ".Length).Trim())).ToString();

            string folders = Path.Combine(Path.GetTempPath(), "adc-schedule-" + Guid.NewGuid().ToString("N"));
            string profile = Path.Combine(folders, "profile"), home = Path.Combine(folders, "home");
            Directory.CreateDirectory(profile);
            Directory.CreateDirectory(home);
            // Each folder holds a file, so the deletion must remove folders that are not empty.
            File.WriteAllText(Path.Combine(profile, "ntuser.dat"), "x");
            File.WriteAllText(Path.Combine(home, "notes.txt"), "x");
            TestDomain.Modify(TestDomain.UserLdif(ou, "sched.off", 514, "profilePath: " + profile, "homeDirectory: " + home));
            // Seeing the user here shows the seed worked, so its absence later means the run
            // deleted it.
            Assert.Contains("sched.off", TestDomain.Search(ou, "(sAMAccountName=sched.off)", "sAMAccountName"));

            // A unique subject finds this run's mail in a sink log that other runs share.
            string subject = "Scheduled run " + Guid.NewGuid().ToString("N");
            AllDeletePolicy.SaveNewNotification(new List<DeletePolicyDetails>
            {
                new DeletePolicyDetails
                {
                    // With zero days for both deletion and notice, the seeded user qualifies on
                    // the first run.
                    ID = "1", Description = "Scheduled cleanup", Enabled = true, Scope = "ScheduleRun", ScopeGuid = scopeGuid,
                    IsDeleteDisableUsers = true, DeleteDisableusersAfterdays = 0, IsDeleteRoamingProfiles = true, IsDeleteRemoteHomeFolders = true,
                    IsSendNotificationToMailID = true, SendNotificationAfterdays = 0, IsTargetHtmlContent = true,
                    mailSubject = subject, mailPlainText = "", mailHtmlText = "<p>Disabled users</p>",
                    SpecificMailIDList = new List<string> { "admin@adc.test" }
                }
            });
            MailServerData.Save(new MailServerData { UserName = "cleaner@adc.test", Password = "", SMTPServer = "127.0.0.1", SMTPPort = "2525", UseSSL = false });
            string sinkLog = Environment.GetEnvironmentVariable("SMTP_SINK_LOG") ?? "/tmp/smtp-sink.log";
            // Only text appended after this offset is read later, which leaves out mail from
            // earlier runs.
            long sinkStart = File.Exists(sinkLog) ? new FileInfo(sinkLog).Length : 0;

            // The program in a folder whose name has a blank, started as the task starts it: its
            // ApplicationName with the policy file as one unquoted parameter string.
            string program = Path.Combine(folders, "adc space");
            Directory.CreateDirectory(program);
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Constants.ScheduleApplicationName)))
                File.Copy(file, Path.Combine(program, Path.GetFileName(file)));
            string policyFile = Path.Combine(program, Path.GetFileName(AllDeletePolicy.DeletePolicyXMLPath));
            // Only the program path is quoted, so the policy path with its blank reaches the
            // program unquoted, as the task passes it.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(program, Path.GetFileName(Constants.ScheduleApplicationName)) + "\" " + policyFile)
            {
                UseShellExecute = false, WorkingDirectory = Path.GetTempPath()
            };
            // MONO_IOMAP=all makes Mono's file access ignore case and backslash differences in
            // paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process run = Process.Start(start))
            {
                Assert.True(run.WaitForExit(180000), "ADCleanerScheduler.exe did not end");
                Assert.Equal(0, run.ExitCode);
            }

            Assert.DoesNotContain("sched.off", TestDomain.Search(ou, "(sAMAccountName=sched.off)", "sAMAccountName"));
            Assert.False(Directory.Exists(profile) || Directory.Exists(home), "profile or home folder left");

            // The run record is read from the policy file copied into the program folder, which
            // the run updated.
            DeletePolicyDetails ran = AllDeletePolicy.GetNotificationList(policyFile).Single();
            Assert.Equal("mail was sent successfully", ran.Status);
            // Duration makes the gap positive whichever way it goes, and the message shows the
            // recorded time if the check fails.
            Assert.True((DateTime.Now - DateTime.Parse(ran.LastRunTime)).Duration() < TimeSpan.FromMinutes(5), ran.LastRunTime);
            Assert.Contains("CN=sched.off," + ou, ran.SummaryData);
            Assert.Contains("admin@adc.test", ran.SummaryData);

            string mails = "";
            // The sink may write after the process ends, so the log is polled up to 50 times at
            // 100 ms intervals. Shared read-write access lets the log be read while the sink holds
            // it open.
            for (int i = 0; i < 50 && !mails.Contains(subject); i++)
            {
                System.Threading.Thread.Sleep(100);
                using (var reader = new FileStream(sinkLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    reader.Seek(sinkStart, SeekOrigin.Begin);
                    mails = new StreamReader(reader).ReadToEnd();
                }
            }
            Assert.Contains("Subject: " + subject, mails);
            Assert.Contains("To: admin@adc.test", mails);
            // The folders are removed only when every assertion has passed.
            Directory.Delete(folders, true);
        }
    }
}
