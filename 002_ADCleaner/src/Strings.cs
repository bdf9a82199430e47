namespace ADCleaner
{
    /// <summary>
    /// The name of the settings file and the element and attribute names of its XML, plus the
    /// attribute of a domain controller's server object that holds its host name.
    /// </summary>
    public static class Strings
    {
        public const string SettingsXML = "Settings.xml";
        public const string XmlSettings = "Settings";
        public const string DefaultDomainController = "DefaultDomainController";
        public const string SelectedColumn = "SelectedColumn";
        public const string UserColumns = "UserColumns";
        public const string ComputerColumns = "ComputerColumns";
        public const string NotToUseDomainControllers = "NotToUseDomainControllers";
        public const string Domain = "Domain";
        public const string DomainName = "DomainName";
        public const string DomainController = "DomainController";
        public const string Value = "Value";
        public const string LdapServerName = "LdapServerName";
        public const string LdapServiceName = "dNSHostName";
        public const string ReportSettings = "ReportSettings";
    }
}
