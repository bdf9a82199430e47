/*
 * Keeps the program's settings in one XML file beside the executable, and exposes static getters
 * and setters over an in-memory XElement tree that every method shares. The tree is loaded once,
 * when the type is first initialised, if the file exists. When nothing was loaded, setters build a
 * skeleton root with empty default-domain-controller and selected-column sections. Each setter
 * changes the tree and writes the whole tree back to the file at once. It holds column lists per
 * report group, a default LDAP server per domain, controllers not to use per domain, and named
 * values per report type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.DirectoryServices.ActiveDirectory;
using ElreVan.Utilities;

namespace ADCleaner
{
    public sealed class Settings
    {
        /// <summary>
        /// All state is static; creating this instance runs the private constructor, which is where
        /// the file gets loaded, and no member returns the instance.
        /// </summary>
        private static readonly ADCleaner.Settings instance = new Settings();
        /// <summary>
        /// Root of the loaded or newly built settings tree; it is null until the file is loaded or
        /// a setter creates a skeleton, so getters test it before reading.
        /// </summary>
        private static XElement settingsXElement;
        /// <summary>
        /// Full path of the settings file, filled by the SettingsXMLPath getter on first use.
        /// </summary>
        private static string settingsXMLPath;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Settings()
        {
            Tracer.LogEntrace();
            // A missing file leaves the tree null; nothing is written to disk until a setter
            // saves.
            if (File.Exists(SettingsXMLPath))
                settingsXElement = XElement.Load(SettingsXMLPath);
            Tracer.LogExit();
        }

        public static string SettingsXMLPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                if (settingsXMLPath == null)
                    settingsXMLPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Strings.SettingsXML);
                Tracer.LogExit(settingsXMLPath);
                return settingsXMLPath;
            }
        }

        /// <summary>
        /// Column tags for user reports, stored as one comma-joined string in the user-columns
        /// element under the selected-column section.
        /// </summary>
        private static List<String> UserColumns
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                List<String> columns = new List<String>();

                if (settingsXElement != null)
                {
                    XElement settings = settingsXElement;
                    var userColumns = settings.Element(Strings.SelectedColumn).Element(Strings.UserColumns);
                    if (userColumns != null)
                    {
                        var cols = userColumns.Value;
                        // Splitting on commas gives the list back, e.g. "name,mail" becomes [name,
                        // mail]; an absent or empty element yields an empty list, and a tag that
                        // contains a comma comes back as two tags.
                        if (!string.IsNullOrEmpty(cols))
                            columns = cols.Split(new char[] { ',' }).ToList<String>();
                    }
                }
                Tracer.LogExit(columns.Count);
                return columns;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                XElement settings = null;
                if (settingsXElement != null)
                    settings = settingsXElement;
                else
                {
                    // The skeleton is stored in the shared field, so later calls work on this same
                    // tree.
                    settings = new XElement(Strings.XmlSettings
                                    , new XElement(Strings.DefaultDomainController)
                                    , new XElement(Strings.SelectedColumn));
                    settingsXElement = settings;
                }

                XElement selectedColumns = settings.Element(Strings.SelectedColumn);
                // The old element is removed and a new one appended, so the user-columns element
                // ends up last in its section.
                var node = selectedColumns.Element(Strings.UserColumns);
                if (node != null)
                    node.Remove();

                // An empty list joins to an empty string, which the getter reads back as an empty
                // list.
                selectedColumns.Add(new XElement(Strings.UserColumns, String.Join(",", value.ToArray())));
                // Every assignment writes the file at once.
                settings.Save(SettingsXMLPath);
            }
        }

        /// <summary>
        /// Uses the same scheme as UserColumns under the computer-columns element, so the user and
        /// computer lists are read and replaced independently.
        /// </summary>
        private static List<String> ComputerColumns
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                List<String> columns = new List<String>();

                if (settingsXElement != null)
                {
                    XElement settings = settingsXElement;
                    var computerColumns = settings.Element(Strings.SelectedColumn).Element(Strings.ComputerColumns);
                    if (computerColumns != null)
                    {
                        var cols = computerColumns.Value;
                        if (!string.IsNullOrEmpty(cols))
                            columns = cols.Split(new char[] { ',' }).ToList<String>();
                    }
                }
                Tracer.LogExit(columns.Count);
                return columns;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                XElement settings = null;
                if (settingsXElement != null)
                    settings = settingsXElement;
                else
                {
                    settings = new XElement(Strings.XmlSettings
                                    , new XElement(Strings.DefaultDomainController)
                                    , new XElement(Strings.SelectedColumn));
                    settingsXElement = settings;
                }

                XElement selectedColumns = settings.Element(Strings.SelectedColumn);
                var node = selectedColumns.Element(Strings.ComputerColumns);
                if (node != null)
                    node.Remove();

                selectedColumns.Add(new XElement(Strings.ComputerColumns, String.Join(",", value.ToArray())));
                settings.Save(SettingsXMLPath);
            }
        }

        /// <summary>
        /// Get selected columns which saved in settings.xml.
        /// </summary>
        /// <returns>List of colulmn tag</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<String> GetSelectedColumns(ReportType reportType)
        {
            Tracer.LogEntrace(reportType);
            List<String> columns = new List<String>();

            // Report types fall into two groups: the six user reports share one column list and
            // the five computer reports share another, so InactiveUsers and DisabledUsers read the
            // same list; any other type gets a new empty list.
            switch (reportType)
            {
                case ReportType.AllUsers:
                case ReportType.DisabledUsers:
                case ReportType.AccountExpiredUsers:
                case ReportType.InactiveUsers:
                case ReportType.UsersNeverLoggedOn:
                case ReportType.SelectedUsers:
                    columns = UserColumns; 
                    break;

                case ReportType.AllComputers:
                case ReportType.SelectedComputers:
                case ReportType.InactiveComputers:
                case ReportType.DisabledComputers:
                case ReportType.Workstations:
                    columns = ComputerColumns;
                    break;
                default:
                    break;
            }
            Tracer.LogExit(columns.Count);
            return columns;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveSelectedColumns(ReportType reportType, List<String> selectedColumns)
        {
            Tracer.LogEntrace();

            // Uses the same grouping as GetSelectedColumns, so saving for one user report changes
            // the columns of all six; for any other type nothing is written.
            switch (reportType)
            {
                case ReportType.AllUsers:
                case ReportType.DisabledUsers:
                case ReportType.AccountExpiredUsers:
                case ReportType.InactiveUsers:
                case ReportType.UsersNeverLoggedOn:
                case ReportType.SelectedUsers:
                    UserColumns = selectedColumns;
                    break;

                case ReportType.AllComputers:
                case ReportType.SelectedComputers:
                case ReportType.InactiveComputers:
                case ReportType.DisabledComputers:
                case ReportType.Workstations:
                    ComputerColumns = selectedColumns;
                    break;

                default:
                    break;
            }

            Tracer.LogExit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetNotToUseDomainControllers(List<String> lstDomainControllers, string domainName)
        {
            Tracer.LogEntrace(domainName);

            // First domain controller
            XElement excludeDomainControllers = null;
            // Excluded controllers are stored as a nested chain, not as siblings: each controller
            // element holds the next one as its child. For [a, b, c] the loop builds
            // DomainController(a) > DomainController(b) > DomainController(c), and
            // GetNotToUseDomainController walks it back in that order.
            foreach (String dom in lstDomainControllers)
            {
                if (excludeDomainControllers == null)
                {
                    excludeDomainControllers = new XElement(Strings.DomainController
                                                            , new XAttribute(Strings.Value, dom)
                                                            );
                    continue;
                }

                XElement node = null;
                // From the third entry on, the chain has depth, so the walk descends to the
                // deepest element and appends there; for the second entry the new element goes
                // directly under the head.
                if (excludeDomainControllers.Element(Strings.DomainController) != null)
                {
                    node = excludeDomainControllers.Element(Strings.DomainController);
                    while (node.Element(Strings.DomainController) != null)
                    {
                        node = node.Element(Strings.DomainController);
                    }
                    node.Add(new XElement(Strings.DomainController,
                                new XAttribute(Strings.Value, dom)));
                }
                else
                {
                    excludeDomainControllers.Add(new XElement(Strings.DomainController,
                                new XAttribute(Strings.Value, dom)));
                }
            }

            // Needs a loaded tree. The NotToUseDomainControllers element and the domain's entry
            // are created when missing, as SetDefaultDomainController adds a new domain.
            if (settingsXElement.Element(Strings.NotToUseDomainControllers) == null)
                settingsXElement.Add(new XElement(Strings.NotToUseDomainControllers));
            bool bTag = false;
            foreach (var ele in settingsXElement.Element(Strings.NotToUseDomainControllers).Elements(Strings.Domain))
            {
                // This match is an exact, case-sensitive comparison, while the getter compares
                // case-insensitively.
                if (ele.Attribute(Strings.DomainName).Value == domainName)
                {
                    bTag = true;
                    // Removing the old chain head drops the whole old chain, since the later
                    // entries are nested inside it.
                    if (ele.Element(Strings.DomainController) != null)
                        ele.Element(Strings.DomainController).Remove();

                    // For an empty input list the chain is null, and LINQ to XML ignores null
                    // content, so the domain is left with no excluded controllers.
                    ele.Add(excludeDomainControllers);
                }
            }
            // A domain with no entry gets a new Domain element that carries its name and the
            // chain.
            if (!bTag)
                settingsXElement.Element(Strings.NotToUseDomainControllers).Add(new XElement(Strings.Domain,
                                                                    new XAttribute(Strings.DomainName, domainName),
                                                                    excludeDomainControllers));

            settingsXElement.Save(SettingsXMLPath);

            Tracer.LogExit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<String> GetNotToUseDomainController(string domainName)
        {
            Tracer.LogEntrace(domainName);

            // Returns the excluded controllers of a domain in stored order; a missing file,
            // missing section or unknown domain gives an empty list.
            List<String> lstDomain = new List<String>();
            if (File.Exists(settingsXMLPath))
            {
                var settings = settingsXElement;
                var notToUseDomainControllersElement = settings.Element(Strings.NotToUseDomainControllers);
                XElement elementDomain = null;
                if (notToUseDomainControllersElement != null)
                {
                    foreach (XElement ele in notToUseDomainControllersElement.Elements(Strings.Domain))
                    {
                        // Only the first domain that matches, case-insensitively, is used.
                        if (String.Compare(ele.Attribute(Strings.DomainName).Value, domainName, true) == 0)
                        {
                            elementDomain = ele;
                            // The domain element is replaced by its first controller element, the
                            // head of the chain.
                            elementDomain = elementDomain.Element(Strings.DomainController);
                            break;
                        }
                    }

                    // Walks down the chain one nested DomainController per step, collecting each
                    // Value attribute until no child remains.
                    while (elementDomain != null)
                    {
                        lstDomain.Add(elementDomain.Attribute(Strings.Value).Value);
                        elementDomain = elementDomain.Element(Strings.DomainController);
                    }
                }
            }
            
            Tracer.LogExit(lstDomain.Count);
            return lstDomain;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetDefaultDomainController(string domainName)
        {
            Tracer.LogEntrace();
            // A stored LDAP server name for the domain takes precedence; names match
            // case-insensitively and the first match wins.
            string domainController = null;

            if (settingsXElement != null)
            {
                var settings = settingsXElement;
                var domainControllerElement = settings.Element(Strings.DefaultDomainController);
                if (domainControllerElement != null)
                {
                    foreach (XElement ele in domainControllerElement.Elements(Strings.Domain))
                    {
                        if (String.Compare(ele.Attribute(Strings.DomainName).Value, domainName, true) == 0)
                        {
                            domainController = ele.Attribute(Strings.LdapServerName).Value;
                            break;
                        }
                    }
                }
            }

            // With no stored entry, a controller for the domain is located through Active
            // Directory, and the property named by Strings.LdapServiceName on its directory entry
            // supplies the name. FindOne throws when no controller can be found, so this path
            // needs the domain to be reachable. The located name is not saved.
            if (domainController == null)
            {
                var context = new DirectoryContext(DirectoryContextType.Domain, domainName);
                domainController = DomainController.FindOne(context).GetDirectoryEntry().Properties[Strings.LdapServiceName].Value.ToString();
                var dummy = DomainController.FindOne(context);
            }

            Tracer.LogExit(domainController);
            return domainController;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetDefaultDomainController(string defaultDomainController, string domain)
        {
            Tracer.LogEntrace(defaultDomainController, domain);

            // Building the skeleton here lets the call work when no file was loaded.
            if (settingsXElement == null)
            {
                settingsXElement = new XElement(Strings.XmlSettings
                                , new XElement(Strings.DefaultDomainController)
                                , new XElement(Strings.SelectedColumn));
            }

            XElement defaultDomainConrollerElement = settingsXElement.Element(Strings.DefaultDomainController);
            bool bTag = false;
            if (defaultDomainConrollerElement != null)
            {
                // The loop does not stop at the first match, so every Domain element with a
                // matching name, compared case-insensitively, gets the new server name.
                foreach (var domainElement in defaultDomainConrollerElement.Elements(Strings.Domain))
                {
                    // If domain exist, update LDAP server name
                    if (String.Compare(domainElement.Attribute(Strings.DomainName).Value, domain, true) == 0)
                    {
                        bTag = true;
                        domainElement.Attribute(Strings.LdapServerName).Value = defaultDomainController;
                    }
                }
            }
            else
                settingsXElement.Add(new XElement(Strings.DefaultDomainController));

            // A domain with no entry gets a new element with its name and LDAP server name as
            // attributes.
            if (!bTag)
                settingsXElement.Element(Strings.DefaultDomainController).Add(new XElement(Strings.Domain, 
                                                                    new XAttribute(Strings.DomainName, domain),
                                                                    new XAttribute(Strings.LdapServerName, defaultDomainController)));

            settingsXElement.Save(SettingsXMLPath);

            Tracer.LogExit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetReportSettings(ReportType reportType, string settingName)
        {
            Tracer.LogEntrace(reportType, settingName);
            // Reads ReportSettings / report type name / settingName; e.g. InactiveUsers with
            // "Days" reads the Days element under InactiveUsers. The result is null when the tree
            // or any level is missing, so callers supply their own default.
            string setting = null;

            if (settingsXElement != null)
            {
                var settings = settingsXElement;
                XElement selectedElement = settings.Element(Strings.ReportSettings);
                if (selectedElement != null)
                    selectedElement = selectedElement.Element(reportType.ToString());
                if (selectedElement != null)
                    selectedElement = selectedElement.Element(settingName);
                if (selectedElement != null)
                    setting = selectedElement.Value;
            }
            Tracer.LogExit(setting);
            return setting;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveReportSettings(ReportType reportType, string settingName, string newSetting)
        {
            Tracer.LogEntrace(reportType, settingName, newSetting);

            XElement settings = null;
            var settingsFilePath = SettingsXMLPath;
            // The choice depends on whether the file exists, not on whether the tree is null; with
            // no file, a fresh skeleton replaces any tree already in memory.
            if (File.Exists(settingsFilePath))
                settings = settingsXElement;
            else
            {
                settings = new XElement(Strings.XmlSettings
                                , new XElement(Strings.DefaultDomainController)
                                , new XElement(Strings.SelectedColumn));
                settingsXElement = settings;
            }

            // Missing levels are created as needed. With no ReportSettings section, the whole path
            // is built; with no report element, it is built holding the setting. An existing
            // setting is removed and re-added with the new value, which moves it to the end of its
            // report element.
            XElement selectedElement = settings.Element(Strings.ReportSettings);
            if (selectedElement != null)
            {
                XElement selectedReport = selectedElement.Element(reportType.ToString());
                if (selectedReport != null)
                {
                    XElement element = selectedReport.Element(settingName);
                    if (element != null)
                        element.Remove();

                    selectedReport.Add(new XElement(settingName, newSetting));
                }
                else
                    selectedElement.Add(new XElement(reportType.ToString(), new XElement(settingName, newSetting)));
            }
            else
                settings.Add(new XElement(Strings.ReportSettings, 
                                new XElement(reportType.ToString(), new XElement(settingName, newSetting))));

            settings.Save(settingsFilePath);

            Tracer.LogExit();
        }

        /// <summary>
        /// The attribute that holds the time a user's password was last set.
        /// </summary>
        public const string AttributeFor_PasswordLastSet = "pwdLastSet";

        /// <summary>
        /// Returns the executing assembly's four-part version number as dotted text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetProductVersion() => Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }
}
