using System;
using System.DirectoryServices;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ElreVan.Utilities;
using Xunit;

namespace ADCleaner.Tests
{
    /// <summary>
    /// The main window's scope: the domain name of a DN, the default domain controller kept in
    /// the settings file, and the scope found for the logged-on user's domain.
    /// </summary>
    public class MainWindowTests
    {
        [Fact]
        public void DomainNameOfADNIsItsDCComponents()
        {
            Assert.Equal("adc.test", ActiveDirectoryUtility.GetDomainNameFromDN("CN=Dora Disabled,OU=Staff,DC=adc,DC=test"));
            Assert.Equal("adc.test", ActiveDirectoryUtility.GetDomainNameFromDN("DC=adc,DC=test"));
        }

        [Fact]
        public void DefaultDomainControllerIsKeptAcrossAReload()
        {
            File.Delete(Settings.SettingsXMLPath);
            // Each start is a new application domain that loads the settings file afresh.
            RunInNewStart(() => Settings.SetDefaultDomainController("dc9.adc.test", "adc.test"));
            string readBack = (string)RunInNewStart(() => AppDomain.CurrentDomain.SetData("result", Settings.GetDefaultDomainController("ADC.TEST")));
            File.Delete(Settings.SettingsXMLPath);

            Assert.Equal("dc9.adc.test", readBack);
        }

        static object RunInNewStart(CrossAppDomainDelegate action)
        {
            AppDomain start = AppDomain.CreateDomain("start", null, AppDomain.CurrentDomain.SetupInformation);
            start.DoCallBack(action);
            object result = start.GetData("result");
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
                while (scopeBox.Text.Length == 0 && DateTime.Now < end)
                    Application.DoEvents();

                var scope = (DirectoryEntry)typeof(FormADCleaner).GetProperty("Scope", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal("adc", scopeBox.Text);
                Assert.Equal("LDAP://dc1.adc.test/DC=adc,DC=test", scope.Path);
            }
        }
    }
}
