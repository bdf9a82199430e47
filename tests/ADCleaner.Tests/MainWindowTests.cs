/*
 * These tests check that a domain name is read from a DN, that the current domain's controllers
 * are listed and bound, that the default controller and the not-to-use list survive in the
 * settings file across fresh starts, and that the shown main window fills its scope from the
 * current domain. The settings tests delete the settings file before and after, so each one starts
 * with no file and leaves none. Each start runs in its own application domain, which reads the
 * file afresh and passes its answer back through the "result" data slot.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ElreVan.Utilities;
using Xunit;

namespace ADCleaner.Tests
{
    /// <summary>
    /// The main window's scope: the domain name of a DN, the domain controller settings (the
    /// controllers listed, the default and the not-to-use list kept in the settings file), and the
    /// scope found for the logged-on user's domain.
    /// </summary>
    public class MainWindowTests
    {
        [Fact]
        public void DomainNameOfADNIsItsDCComponents()
        {
            // Only the DC components make the name, so the CN and OU parts in front of them are
            // dropped and both DNs give "adc.test".
            Assert.Equal("adc.test", ActiveDirectoryUtility.GetDomainNameFromDN("CN=Dora Disabled,OU=Staff,DC=adc,DC=test"));
            Assert.Equal("adc.test", ActiveDirectoryUtility.GetDomainNameFromDN("DC=adc,DC=test"));
        }

        [Fact]
        public void DomainControllerSettingsListTheControllerAndKeepTheDefaultAndTheNotToUseListAcrossARestart()
        {
            // As the panel lists the current domain's controllers and tests the chosen one with a bind.
            Assert.Equal(new[] { TestDomain.Server }, ActiveDirectoryUtility.GetDomainControllerNames(Domain.GetCurrentDomain().ToString(), null, null));
            Assert.Equal("5", ActiveDirectoryUtility.GetDomainDirectoryEntry(TestDomain.Server, null, null).Properties["instanceType"][0].ToString());
            // A host that is not a controller of the domain throws rather than returning an entry.
            Assert.Throws<ActiveDirectoryObjectNotFoundException>(() => ActiveDirectoryUtility.GetDomainDirectoryEntry("ws01.adc.test", null, null));

            // With no file, the values read back later can only come from this test's saves.
            File.Delete(Settings.SettingsXMLPath);
            // Each start is a new application domain that loads the settings file afresh; Save writes the default, then the list.
            RunInNewStart(() =>
            {
                Settings.SetDefaultDomainController("dc1.adc.test", "adc.test");
                Settings.SetNotToUseDomainControllers(new List<string> { "dc2.adc.test" }, "adc.test");
            });
            // The default is asked for under "ADC.TEST" after being set under "adc.test", so the
            // expected "dc1.adc.test" needs the lookup to ignore case.
            string readBack = (string)RunInNewStart(() => AppDomain.CurrentDomain.SetData("result",
                Settings.GetDefaultDomainController("ADC.TEST") + "|" + string.Join(",", Settings.GetNotToUseDomainController("adc.test"))));
            // The file is deleted before the assertion, so a failing assertion does not leave it
            // behind for other tests.
            File.Delete(Settings.SettingsXMLPath);

            Assert.Equal("dc1.adc.test|dc2.adc.test", readBack);
        }

        [Fact]
        public void NotToUseListGoesIntoASettingsFileThatHasNoneAndReplacesItsOwnList()
        {
            File.Delete(Settings.SettingsXMLPath);
            // The file now holds a column choice and no controller section.
            RunInNewStart(() => Settings.SaveSelectedColumns(ReportType.AllUsers, new List<string> { "name" }));
            RunInNewStart(() => Settings.SetNotToUseDomainControllers(new List<string> { "dc2.adc.test", "dc3.adc.test" }, "adc.test"));
            string first = (string)RunInNewStart(() => AppDomain.CurrentDomain.SetData("result", string.Join(",", Settings.GetNotToUseDomainController("adc.test"))));
            // The expected "dc4.adc.test|name" shows that a second save replaces the list rather
            // than adding to it, and leaves the saved columns alone.
            RunInNewStart(() => Settings.SetNotToUseDomainControllers(new List<string> { "dc4.adc.test" }, "adc.test"));
            string second = (string)RunInNewStart(() => AppDomain.CurrentDomain.SetData("result",
                string.Join(",", Settings.GetNotToUseDomainController("adc.test")) + "|" + string.Join(",", Settings.GetSelectedColumns(ReportType.AllUsers))));
            File.Delete(Settings.SettingsXMLPath);

            Assert.Equal("dc2.adc.test,dc3.adc.test", first);
            Assert.Equal("dc4.adc.test|name", second);
        }

        /// <summary>
        /// The delegate runs inside the new domain, so its result can only come back through
        /// SetData; the value is null if the delegate sets none.
        /// </summary>
        static object RunInNewStart(CrossAppDomainDelegate action)
        {
            AppDomain start = AppDomain.CreateDomain("start", null, AppDomain.CurrentDomain.SetupInformation);
            start.DoCallBack(action);
            object result = start.GetData("result");
            // Unloading drops the settings that domain loaded, so the next start must read the
            // file again.
            AppDomain.Unload(start);
            return result;
        }

        [Fact]
        public void ShownWindowTakesTheCurrentDomainAsScope()
        {
            File.Delete(Settings.SettingsXMLPath);
            using (var form = new FormADCleaner())
            {
                form.Show();
                TextBox scopeBox = (TextBox)typeof(FormADCleaner).GetField("tbScope", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                DateTime end = DateTime.Now.AddSeconds(30);
                // The scope box is filled asynchronously, so the message loop is pumped until text
                // appears or 30 seconds pass; an empty box then fails the assertion rather than
                // hanging the test.
                while (scopeBox.Text.Length == 0 && DateTime.Now < end)
                    Application.DoEvents();

                var scope = (DirectoryEntry)typeof(FormADCleaner).GetProperty("Scope", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal("adc", scopeBox.Text);
                // With no settings file, the scope is still expected to bind through dc1.adc.test.
                Assert.Equal("LDAP://dc1.adc.test/DC=adc,DC=test", scope.Path);
            }
        }
    }
}
