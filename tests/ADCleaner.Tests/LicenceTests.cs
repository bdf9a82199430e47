/*
 * Checks that LicenseUtil.CheckLicense refuses when there is no licence file and when a file's key
 * cannot match its fields, and that several licensed OUs saved as comma-joined strings read back
 * as separate GUIDs. The licence file is deleted in a finally block, so the unlicensed run test
 * still sees no licence even if an assertion here fails.
 */
using System;
using System.IO;
using System.Xml.Linq;
using ADCleanerLibrary;
using Xunit;

namespace ADCleaner.Tests
{
    /// <summary>
    /// The licence check refuses what it should (no licence is ever made here), and the licensed
    /// scope reads back as it was saved.
    /// </summary>
    public class LicenceTests
    {
        [Fact]
        public void NoLicenceFileAndAKeyThatDoesNotMatchItsFieldsAreRefused()
        {
            File.Delete(LicenseUtil.XMLPath);
            string message;
            Assert.False(LicenseUtil.CheckLicense(out message));
            // A missing file gives the message asking for a key.
            Assert.Equal("Please enter the valid license key", message);

            try
            {
                new XElement("Licenses", new XElement("LicenseDetails",
                    new XElement("DomainName", "adc.test"), new XElement("ComputerName", Environment.MachineName),
                    new XElement("TypeofLicese", "Professional"), new XElement("NumberofLicense", "100"),
                    new XElement("FromDate", DateTime.Today.AddDays(-1).ToLongDateString()),
                    new XElement("ToDate", DateTime.Today.AddYears(1).ToLongDateString()),
                    new XElement("LicenseKey", "00000-00000-00000-00000"))).Save(LicenseUtil.XMLPath);

                Assert.False(LicenseUtil.CheckLicense(out message));
                // A file whose key does not match gives a different message than a missing file.
                Assert.Equal("New License Key is Available", message);
            }
            finally
            {
                File.Delete(LicenseUtil.XMLPath);
            }
        }

        [Fact]
        public void TwoLicensedOUsReadBackAsTwoGuids()
        {
            string staff = Guid.NewGuid().ToString(), sales = Guid.NewGuid().ToString();
            // Saved as the licence screen saves several chosen OUs: names and GUIDs each joined.
            AllDeletePolicy.SaveLicensedScope(staff + "," + sales, "OU=Staff,OU=Sales", ObjectType.OU);

            ObjectType type;
            Assert.Equal(new[] { staff, sales }, AllDeletePolicy.GetLicensedScopeGuidList(out type));
            // Saved with ObjectType.OU, the scope reads back as ObjectType.OrganizationalUnit.
            Assert.Equal(ObjectType.OrganizationalUnit, type);
            File.Delete(AllDeletePolicy.LicensedScopeXMLPath);
        }
    }
}
