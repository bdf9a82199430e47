/*
 * Creates, stores and checks license records for the application. A record combines license type,
 * domain, computer, license count and a validity period, and GetLicenseKey hashes these into a
 * dashed key. Save writes the record with that key into an XML file beside the assembly, while
 * LoadXml and CheckLicense read records back, CheckLicense recomputing each key to accept or
 * reject it. CheckLicense also leaves the permitted count in the static NoOfLicenses or raises
 * IsUnlimitedLicense. CheckNoofLicenseWithObjectsCount compares that count with the users or
 * computers found in the licensed Active Directory scope, so CheckLicense has to run first for the
 * static state to be set.
 */
#region Using Directives

using System;
using System.Data;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ElreVan.Utilities;
using System.Reflection;
using System.DirectoryServices.AccountManagement;

#endregion

namespace ADCleanerLibrary
{
    public class LicenseUtil
    {
        #region Constants
        /// <summary>
        /// Matched against the license count text in any letter case to mean no limit.
        /// </summary>
        private const string Unlimited = "Unlimited";
        #endregion

        #region Private Member Variables
        /// <summary>
        /// Backing fields for the public properties; the five-argument constructor writes these
        /// directly and leaves licenseType null.
        /// </summary>
        private string domainName, licenseType, numberOfLicense;
        private DateTime fromDate, toDate;
        private string computerName;
        #endregion

        #region PublicMember Variables
        /// <summary>
        /// ADCleaner.xml in the directory of the executing assembly; Save writes it and
        /// CheckLicense reads it.
        /// </summary>
        public static string XMLPath
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return Path.Combine((Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)), "ADCleaner.xml");
            }
        }

        public string DomainName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return domainName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { domainName = value; }
        }


        public string LicenseType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return licenseType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { licenseType = value; }
        }
        public string NumberOfLicenses
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return numberOfLicense; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { numberOfLicense = value; }
        }
        public DateTime FromDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return fromDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { fromDate = value; }
        }


        public DateTime ToDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return toDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { toDate = value; }
        }

        public string ComputerName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return computerName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { computerName = value; }
        }
        #endregion


        #region Constructor
        /// <summary>
        /// This constructor will be used to store and return the 'Instance'
        /// </summary>
        /// <param name="domainName">Domain Name</param>
        /// <param name="licenseType">License Type</param>
        /// <param name="numberLicense">Number of License</param>
        /// <param name="fromDate">License from date</param>
        /// <param name="toDate">License end date</param>
        /// <param name="licenseKey">License key</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseUtil(string domainName, string computerName, string licenseType, string numberOfLicense, DateTime fromDate, DateTime toDate, string licenseKey)
        {
            Tracer.LogEntrace();
            this.DomainName = domainName;
            this.ComputerName = computerName;
            this.LicenseType = licenseType;
            this.NumberOfLicenses = numberOfLicense;
            this.FromDate = fromDate;
            this.ToDate = toDate;
            // The key as read from the file, which IsValid compares with a freshly computed one.
            this.LicenseKey = licenseKey;
            Tracer.LogExit();
        }

        /// <summary>
        /// This constructor has been used to retrive the generated license key.
        /// </summary>
        /// <param name="domainName">Domain Name</param>
        /// <param name="numberLicense">Number of License</param>
        /// <param name="fromDate">License from date</param>
        /// <param name="toDate">License end date</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseUtil(string domainName, string computerName, string numberOfLicense, DateTime fromDate, DateTime toDate)
        {
            // Leaves LicenseType and LicenseKey null: a null LicenseType formats as empty text in
            // GetString, so a key saved from this instance is hashed without a type, and
            // IsValidLicense needs LicenseKey set before it is read.
            Tracer.LogEntrace();
            this.domainName = domainName;
            this.computerName = computerName;
            this.numberOfLicense = numberOfLicense;
            this.fromDate = fromDate;
            this.toDate = toDate;
            Tracer.LogExit();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Save writes a recomputed key, not this value.
        /// </summary>
        public string LicenseKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        #endregion

        #region Public Method
        public bool IsValidLicense
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return IsValid(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsValid()
        {
            // Recomputes the key from the current property values and compares it ordinally and
            // case-sensitively with the stored one; a null LicenseKey throws here.
            if (this.LicenseKey.Equals(GetLicenseKey(domainName, computerName, numberOfLicense, fromDate, toDate)))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Set to true by GetNumberOfLicense when a valid record says Unlimited; nothing in this
        /// class resets it, so it stays true for the rest of the process.
        /// </summary>
        static bool isunlimitedLicense = false;
        public static bool IsUnlimitedLicense
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isunlimitedLicense; }
        }

        /// <summary>
        /// Permitted object count taken from valid records by CheckLicense, which resets it to 0 at
        /// the start of each check.
        /// </summary>
        private static int noOfLicenses = 0;
        public static int NoOfLicenses
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return LicenseUtil.noOfLicenses; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { LicenseUtil.noOfLicenses = value; }
        }

        /// <summary>
        /// Gets the hashed key
        /// </summary>
        /// <returns>Returns the hashed key</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetLicenseKey(string domainName, string computerName, string numberOfLicense, DateTime fromDate, DateTime toDate)
        {
            // The parameters are only logged; the hash input comes from the instance properties
            // through GetString.
            Tracer.LogEntrace(domainName, computerName, numberOfLicense, fromDate.Date, toDate.Date);
            string licenseString = GetString();
            // The text is upper-cased and encoded as UTF-16 before hashing, so letter case in the
            // domain or computer name does not change the key.
            Byte[] bytes = Encoding.Unicode.GetBytes(licenseString.ToUpper());
            SHA256 SHA256 = new SHA256Managed();
            Byte[] hashedByte = SHA256.ComputeHash(bytes);
            StringBuilder hashedKey = new StringBuilder();
            // The X format has no padding, so each byte adds one or two hex digits, 0x0A giving
            // just A, and the 32-byte hash yields 32 to 64 digits.
            foreach (Byte hashedByte1 in hashedByte)
                hashedKey.Append(hashedByte1.ToString("X"));
            // Each insert shifts later characters, so the dashes land after every fifth digit; the
            // first 29 characters are five groups of five digits joined by four dashes, and 32
            // digits always cover the 25 needed.
            hashedKey.Insert(5, '-');
            hashedKey.Insert(11, '-');
            hashedKey.Insert(17, '-');
            hashedKey.Insert(23, '-');
            Tracer.LogExit(hashedKey.ToString(0, 29));
            return hashedKey.ToString(0, 29);
        }

        /// <summary>
        /// To print the license Information
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetString()
        {
            // Fields are joined with no separators, and a null field contributes empty text. The
            // arguments are already strings, so the :d specifiers have no effect. The '/' in the
            // custom date format is the current culture's date separator, so the same dates can
            // hash differently under a culture with another separator.
            return string.Format("{0}{1}{2}{3}{4:d}{5:d}",
                    LicenseType,
                    DomainName,
                    ComputerName,
                    NumberOfLicenses,
                    FromDate.ToString("dd/MM/yyyy"),
                    ToDate.ToString("dd/MM/yyyy"));
        }

        /// <summary>
        /// Counts users, or computers for any other objectType, in the licensed scope that
        /// AllDeletePolicy reports; both numbers go out through the out parameters and the result
        /// says whether the count fits the limit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckNoofLicenseWithObjectsCount(string guidOfScope, out int objectsCount, out int noOfLicense, string objectType)
        {
            Tracer.LogEntrace();
            ObjectType scopeType;
            AllDeletePolicy.GetLicensedScopeName(out scopeType);
            int value = 0;
            // An OU or group scope may list several GUIDs whose counts are added, so with one
            // listed OU nested in another, objects in the inner one are counted twice.
            if (scopeType.Equals(ObjectType.OrganizationalUnit))
            {
                List<string> guids = AllDeletePolicy.GetLicensedScopeGuidList(out scopeType);
                foreach (string guid in guids)
                    value += GetNumberOfObjectsFromOu(guid, objectType);
            }
            else if (scopeType.Equals(ObjectType.Group))
            {
                List<string> guids = AllDeletePolicy.GetLicensedScopeGuidList(out scopeType);
                foreach (string guid in guids)
                    value += GetNumberofObjectFromGroup(guid, objectType);
            }
            else
            {
                // Any other scope type counts across the whole current domain, bound by the domain
                // object's GUID.
                DirectoryEntry dEntry = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry();
                value = GetNumberOfObjectsfromDomain(dEntry.Guid.ToString(), objectType);
            }
            noOfLicense = LicenseUtil.NoOfLicenses;
            objectsCount = value;
            // Example: 120 users against NoOfLicenses 100 returns false with objectsCount 120 and
            // noOfLicense 100, while exactly 100 passes. IsUnlimitedLicense is not read here.
            if (value <= LicenseUtil.NoOfLicenses)
            {
                Tracer.LogExit(true);
                return true;
            }
            Tracer.LogExit(false);
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckNoOfLicense()
        {
            Tracer.LogEntrace();
            bool returnValue = false;
            if (numberOfLicense.Equals(Unlimited, System.StringComparison.InvariantCultureIgnoreCase))
                returnValue = true;
            else
            {
                try
                {
                    int.Parse(numberOfLicense);
                    returnValue = true;
                }
                catch { returnValue = false; }
            }
            Tracer.LogExit(returnValue);
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetNumberOfObjectsfromDomain(string guidOfScope, string objectType)
        {
            Tracer.LogEntrace(objectType);
            DirectorySearcher dSearcher;
            // Any objectType other than User, in any case, counts computers; the user filter adds
            // objectCategory=person because computer accounts also have objectClass user.
            if (objectType.Equals("User", System.StringComparison.InvariantCultureIgnoreCase))
                dSearcher = new DirectorySearcher(new DirectoryEntry("LDAP://<GUID=" + guidOfScope + ">"), "(&(objectClass=user)(objectCategory=person))", new string[] { "cn" });
            else
                dSearcher = new DirectorySearcher(new DirectoryEntry("LDAP://<GUID=" + guidOfScope + ">"), "(&(objectClass=computer)(objectCategory=computer))", new string[] { "cn" });
            // Setting PageSize makes the search paged, so FindAll returns every match instead of
            // stopping at the server's result limit; PropertyNamesOnly avoids sending values,
            // since only the number of results is used.
            dSearcher.PageSize = 10000;
            dSearcher.PropertyNamesOnly = true;
            SearchResultCollection results = dSearcher.FindAll();
            int i = 0;
            foreach (SearchResult sr in results)
            {
                i += 1;
            }
            Tracer.LogExit(i);
            return i;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetNumberofObjectFromGroup(string guidOfScope, string objectType)
        {
            Tracer.LogEntrace();
            // Searches the whole current domain with a filter built from the group's
            // distinguishedName and the value ActiveDirectoryUtility.GetGroupID returns, and
            // counts the matches.
            DirectoryEntry rootDSE = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry();
            DirectoryEntry groupEntry = new DirectoryEntry("LDAP://<GUID=" + guidOfScope + ">");
            DirectorySearcher groupSearcher = new DirectorySearcher(rootDSE);
            // Reading a property binds to the group by GUID, so a GUID that does not resolve
            // throws here.
            string domainDN = groupEntry.Properties["distinguishedName"].Value.ToString();
            string groupID = ActiveDirectoryUtility.GetGroupID(groupEntry);
            groupSearcher.Filter = "(&(primarygroupid=" + domainDN + ")(distinguishedName=*," + groupID + "))";
            groupSearcher.PageSize = 10000;
            int count = 0;
            SearchResultCollection results = groupSearcher.FindAll();
            foreach (SearchResult sResults in results)
                count++;
            Tracer.LogExit(count);
            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetNumberOfObjectsFromOu(string ouGuid, string objectType)
        {
            // Same count as GetNumberOfObjectsfromDomain but rooted at the OU's GUID; the default
            // subtree scope also takes in child OUs.
            Tracer.LogEntrace(ouGuid);
            DirectorySearcher dSearcher;
            if (objectType.Equals("User", System.StringComparison.InvariantCultureIgnoreCase))
                dSearcher = new DirectorySearcher(new DirectoryEntry("LDAP://<GUID=" + ouGuid + ">"), "(&(objectClass=user)(objectCategory=person))", new string[] { "cn" });
            else
                dSearcher = new DirectorySearcher(new DirectoryEntry("LDAP://<GUID=" + ouGuid + ">"), "(&(objectClass=computer)(objectCategory=computer))", new string[] { "cn" });
            dSearcher.PageSize = 10000;
            dSearcher.PropertyNamesOnly = true;
            SearchResultCollection results = dSearcher.FindAll();
            int i = 0;
            foreach (SearchResult sr in results)
            {
                i += 1;
            }
            Tracer.LogExit(i);
            return i;
        }

        /// <summary>
        /// Used to check the number of license
        /// </summary>
        /// <param name="numberOflicense">Number of License</param>
        /// <returns>Returns the number of license</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetNumberOfLicense(string numberOflicense)
        {
            // Unlimited, in any case, returns 0 and raises the static flag; other text goes
            // through int.Parse, which throws FormatException for non-numeric text, and
            // CheckLicense catches that as a checking error.
            Tracer.LogEntrace();
            int returnValue;
            if (numberOflicense.Equals(Unlimited, System.StringComparison.InvariantCultureIgnoreCase))
            {
                returnValue = 0;
                isunlimitedLicense = true;
            }
            else
                returnValue = int.Parse(numberOflicense);
            Tracer.LogExit(returnValue);
            return returnValue;
        }


        /// <summary>
        /// To Save the license details in xml file
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Save()
        {
            Tracer.LogEntrace();
            // The key is recomputed from the fields, not copied from LicenseKey. Dates are written
            // as long date strings, which the readers parse back with DateTime.Parse, so they have
            // to parse under the current culture.
            XElement licenseDetails = new XElement("LicenseDetails",
                                                    new XElement("DomainName", DomainName),
                                                    new XElement("ComputerName", this.ComputerName),
                                                    new XElement("TypeofLicese", this.LicenseType),
                                                    new XElement("NumberofLicense", this.NumberOfLicenses),
                                                    new XElement("FromDate", this.FromDate.ToLongDateString()),
                                                    new XElement("ToDate", this.ToDate.ToLongDateString()),
                                                    new XElement("LicenseKey", GetLicenseKey(domainName, computerName, numberOfLicense, fromDate, toDate)));

            // An existing file is rebuilt with a new root holding the new record first, then every
            // existing record with a different key.
            if (System.IO.File.Exists(XMLPath))
            {
                // This root is named LicenseDetail, while a new file's root is LicenseDetails;
                // readers only iterate the root's child elements, so either name is read the same
                // way.
                XElement licenseDetail = new XElement("LicenseDetail", new XElement(licenseDetails));
                XElement xeXmlFile = XElement.Load(XMLPath);
                foreach (XElement xLicense in xeXmlFile.Elements())
                {
                    // A matching key shows a message box and returns false before the file is
                    // written, so saving the same license twice keeps a single copy; a record
                    // without a LicenseKey element throws here.
                    if (!xLicense.Element("LicenseKey").Value.Equals(licenseDetails.Element("LicenseKey").Value))
                        licenseDetail.Add(xLicense);
                    else
                    {
                        MessageBox.Show("License status Exist", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Tracer.LogExit("license already exist");
                        return false;
                    }
                }
                licenseDetail.Save(XMLPath);
            }
            else
            {
                // A new file gets a root wrapping the single record, so records always sit one
                // level below the root.
                XElement newRecord = new XElement("LicenseDetails", new XElement(licenseDetails));
                newRecord.Save(XMLPath);
            }
            Tracer.LogExit(true);
            return true;
        }

        /// <summary>
        /// To load the license details from the given xml file
        /// </summary>
        /// <param name="filePath">To store the license detail</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<LicenseUtil> LoadXml(string filePath)
        {
            Tracer.LogEntrace(filePath);
            List<LicenseUtil> licenseList = new List<LicenseUtil>();
            XElement xeXmlFile;
            // A missing or malformed file is logged and yields the empty list; records are not
            // checked for valid keys or dates.
            try
            {
                xeXmlFile = XElement.Load(filePath);
            }
            catch (Exception ex)
            {
                Tracer.Log(ex.Message);
                return licenseList;
            }
            foreach (XElement xLicense in xeXmlFile.Elements())
            {
                // A record missing any element throws on .Value, and a bad date throws from
                // DateTime.Parse; either way it is logged and only that record is skipped.
                try
                {
                    string domainName = xLicense.Element("DomainName").Value;
                    string typeLicense = xLicense.Element("TypeofLicese").Value;
                    string numberofLicense = xLicense.Element("NumberofLicense").Value;
                    DateTime fromDate = DateTime.Parse(xLicense.Element("FromDate").Value);
                    DateTime toDate = DateTime.Parse(xLicense.Element("ToDate").Value);
                    string licenseKey = xLicense.Element("LicenseKey").Value;
                    string computerName = xLicense.Element("ComputerName").Value;
                    LicenseUtil keyUtil = new LicenseUtil(domainName, computerName, typeLicense, numberofLicense, fromDate, toDate, licenseKey);
                    licenseList.Add(keyUtil);
                }
                catch (Exception e)
                {
                    Tracer.Log(e.Message);
                    continue;
                }
                Tracer.LogExit();
            }
            return licenseList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckLicense(out string message)
        {
            // Reports whether any record in ADCleaner.xml is valid, meaning its recomputed key
            // matches and the current time lies between its dates. isCorrect starts null, becomes
            // false on failures and true on a valid record, and later failures change neither it
            // nor the message.
            Tracer.LogEntrace();
            bool? isCorrect = null;
            if (System.IO.File.Exists(XMLPath))
            {
                XElement xeXmlFile = XElement.Load(XMLPath);
                message = string.Empty;
                // Reset so the count reflects only records accepted during this call.
                LicenseUtil.noOfLicenses = 0;
                foreach (XElement xLicense in xeXmlFile.Elements())
                {
                    try
                    {
                        string domainName = xLicense.Element("DomainName").Value;
                        string typeLicense = xLicense.Element("TypeofLicese").Value;
                        string numberofLicense = xLicense.Element("NumberofLicense").Value;
                        DateTime fromDate = DateTime.Parse(xLicense.Element("FromDate").Value);
                        DateTime toDate = DateTime.Parse(xLicense.Element("ToDate").Value);
                        string licenseKey = xLicense.Element("LicenseKey").Value;
                        string computerName = xLicense.Element("ComputerName").Value;
                        LicenseUtil keyUtil = new LicenseUtil(domainName, computerName, typeLicense, numberofLicense, fromDate, toDate, licenseKey);
                        if (keyUtil.IsValidLicense)
                            if (System.DateTime.Now < fromDate || toDate < System.DateTime.Now)
                            {
                                // After a valid record, isCorrect stays true, so an expired record
                                // only sets the message when nothing valid has been seen.
                                if (!isCorrect.HasValue || !isCorrect.Value)
                                {
                                    isCorrect = false;
                                    message = "The license has been Expired";
                                    Tracer.LogExit(message);
                                }
                                continue;
                            }
                            else
                            {
                                message = "License status Valid";
                                // Because the unlimited flag is static, once it is raised any
                                // valid record returns true here without updating NoOfLicenses;
                                // otherwise the count is stored, so with several valid limited
                                // records the last one's count is kept.
                                int result = GetNumberOfLicense(numberofLicense);
                                if (LicenseUtil.IsUnlimitedLicense)
                                    return true;
                                LicenseUtil.NoOfLicenses = result;
                                isCorrect = true;
                            }
                        else
                        {
                            // A key mismatch is reported as a new key being available, again only
                            // if no valid record came first.
                            if (!isCorrect.HasValue || !isCorrect.Value)
                            {
                                isCorrect = false;
                                message = "New License Key is Available";
                            }
                            Tracer.LogExit();
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        Tracer.LogException(e);
                        // Parse errors, including a non-numeric count from GetNumberOfLicense,
                        // become a checking error under the same rule.
                        if (!isCorrect.HasValue || !isCorrect.Value)
                        {
                            isCorrect = false;
                            message = "Error Occurred on checking License";
                        }
                        continue;
                    }
                }
            }
            else
            {
                // Without the file there is no license: it returns false with a prompt to enter a
                // key.
                isCorrect = false;
                message = "Please enter the valid license key";
                Tracer.LogExit(message);
                return isCorrect.Value;
            }
            Tracer.LogExit();
            return isCorrect.Value;
        }
        #endregion
    }

}
