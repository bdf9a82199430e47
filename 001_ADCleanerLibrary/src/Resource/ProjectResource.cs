namespace ADCleanerLibrary.Resource
{
    /// <summary>
    /// Texts that a delete policy run writes into its results.
    /// </summary>
    public static class ProjectResource
    {
        /// <summary>The result recorded for a recipient whose mail was sent.</summary>
        public static string mailsentsuccessfully
        {
            get { return "mail was sent successfully"; }
        }
    }
}
