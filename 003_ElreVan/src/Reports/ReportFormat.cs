namespace ElreVan.Reports
{
    /// <summary>
    /// The formats a report is rendered to; the name is the format passed to the renderer.
    /// </summary>
    public enum ReportFormat
    {
        Excel,
        PDF
    }
}
