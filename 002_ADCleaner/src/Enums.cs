/*
 * Defines option and category values shared across the application, plus a callback that asks for
 * a report by type.
 */
namespace ADCleaner
{
    /// <summary>
    /// A licence whose domain or computer name is the name of Professional matches any domain or computer.
    /// </summary>
    public enum LicenseType
    {
        Professional
    }

    public enum BrowseOption
    {
        Domain,
        OrganizationalUnit,
        Container
    }

    public enum DeleteChild
    {
        /// <summary>
        /// Explicit values fix YesToAll, Yes and No as 0, 1 and 2, so any stored or compared
        /// integer keeps its meaning.
        /// </summary>
        YesToAll = 0,
        Yes = 1,
        No = 2
    }

    public enum ExportOption
    {
        HTML,
        PDF,
        CSV,
        EXCEL
    }

    public delegate void GenerateReport(ReportType reportType, bool isGenerateListImm);

    public enum ReportCategory
    {
        UserReports,
        GroupReports,
        ComputerReports,
        ExchangeReports,
        OUReports,
        GPOReports,
        SecurityReports,
        NTFSReports,
        ADChanges,
        OtherReports
    }

    public enum ReportType
    {
        None,
        AllUsers,
        DisabledUsers,
        AccountExpiredUsers,
        InactiveUsers,
        UsersNeverLoggedOn,
        SelectedUsers,
        ClearFilter,
        AllComputers,
        SelectedComputers,
        InactiveComputers,
        DisabledComputers,
        Workstations
    }

    /// <summary>
    /// Numbering differs from ReportType for the same names: SourceType.AllUsers is 0 but
    /// ReportType.AllUsers is 1, so converting between them needs name matching, not an integer
    /// cast.
    /// </summary>
    public enum SourceType
    {
        AllUsers,
        SelectedUsers,
        AllComputers,
        SelectedComputers
    }
}
