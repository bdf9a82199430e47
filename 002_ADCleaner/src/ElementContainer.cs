using System.Collections.Generic;
using ElreVan.Utilities;

namespace ADCleaner.ShowObjectProperties
{
    /// <summary>
    /// Text tables read at fixed indexes by the move-to dialog and the delete policy run. Each
    /// table is as long as its highest index in use; the entries no one reads are empty strings.
    /// </summary>
    public static class ElementContainer
    {
        /// <summary>
        /// Labels: 0 and 1 head the move-to dialog for users and computers, 2 is the text inside
        /// the container browser.
        /// </summary>
        public static readonly string[] LabelCaption = Table(3, new Dictionary<int, string>
        {
            { 0, "Select the container to move the users to:" },
            { 1, "Select the container to move the computers to:" },
            { 2, "Select the target container:" }
        });

        /// <summary>
        /// Window captions: 111 heads the missing-container message, 207 and 209 the move-to
        /// dialog for users and computers.
        /// </summary>
        public static readonly string[] LabelProperties = Table(210, new Dictionary<int, string>
        {
            { 111, "Move To" },
            { 207, "Move Users To" },
            { 209, "Move Computers To" }
        });

        /// <summary>
        /// Message box captions: 3 is the caption of the container browser, 5 heads the delete
        /// policy messages.
        /// </summary>
        public static readonly string[] MessageBoxHeader = Table(6, new Dictionary<int, string>
        {
            { 3, "Browse for Container" },
            { 5, "Delete Policy" }
        });

        /// <summary>
        /// Delete policy texts: 70 and 71 enclose the policy's description while it runs, 75 stands
        /// for a policy without a description; 72 comes before the description and " completed.",
        /// 74 is the end without a description; 73 is the status of a run that left none.
        /// </summary>
        public static readonly string[] Messages = Table(76, new Dictionary<int, string>
        {
            { 70, "Running the policy \"" },
            { 71, "\"..." },
            { 72, "The policy " },
            { 73, "Completed" },
            { 74, "The policy completed." },
            { 75, "Running the policy....." }
        });

        /// <summary>
        /// Validation messages: 25 asks for a target container before the move-to dialog closes.
        /// </summary>
        public static readonly string[] Validate = Table(26, new Dictionary<int, string>
        {
            { 25, "Please select a target container." }
        });

        /// <summary>
        /// Makes a table of the given length holding the given texts at their indexes and empty
        /// strings elsewhere.
        /// </summary>
        private static string[] Table(int length, Dictionary<int, string> texts)
        {
            Tracer.LogEntrace(length, texts.Count);
            string[] table = new string[length];
            for (int i = 0; i < length; i++)
                table[i] = texts.ContainsKey(i) ? texts[i] : string.Empty;
            Tracer.LogExit(table.Length);
            return table;
        }
    }
}
