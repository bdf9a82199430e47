/*
 * Turns a list of disabled users into an HTML table with Name, Email ID and Disabled Date columns.
 * The column list and the row dictionaries share these keys, and HTMLReports.GetHtmlTable joins
 * them. Before building rows, GetData checks the license. For a limited license that reports an
 * upgrade, it also checks the object count in the scope. Rows beyond what the license allows keep
 * their place but show "---" in every cell.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using ElreVan.Reports;
using ElreVan.Utilities;

namespace ADCleanerLibrary
{
    /// <summary>
    /// This class generates the report for Disabled Users
    /// </summary>
    public class DisabledUsersReport
    {
        List<DisabledUsersDetails> userDetails;
        private const string newVersion = "newVersion";
        List<string> columns;

        /// <summary>
        /// GUID of the scope whose object count GetData checks against the license.
        /// </summary>
        private string GuidOfScope
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ADCleanerLibrary.DisabledUsersReport" /> class.
        /// </summary>
        /// <param name="userdetails">The userdetails.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DisabledUsersReport(List<DisabledUsersDetails> userdetails, string guidOfScope)
        {
            Tracer.LogEntrace();
            userDetails = userdetails;
            GuidOfScope = guidOfScope;
            Tracer.LogExit();
        }

        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <value>
        /// The columns.
        /// </value>
        private List<string> Columns
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                // A new list is built on each access; its names must match the keys added in
                // GetData.
                columns = new List<string>();
                columns.Add("Name");
                columns.Add("Email ID");
                columns.Add("Disabled Date");
                Tracer.LogExit(columns);
                return columns;
            }

        }

        /// <summary>
        /// Gets the data as HTML table.
        /// </summary>
        /// <value>
        /// The data as HTML table.
        /// </value>
        public string DataAsHtmlTable
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Columns and GetData are evaluated on every read, so the license check runs again
                // each time the table is requested.
                return ElreVan.Reports.HTMLReports.GetHtmlTable(Columns, GetData()).ToString();
            }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns>List of User Details</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<Dictionary<string, string>> GetData()
        {
            Tracer.LogEntrace();
            List<Dictionary<string, string>> listTableRows = new List<Dictionary<string, string>>();
            string errorMessage;

            bool isValidLicense = LicenseUtil.CheckLicense(out errorMessage);
            int maxObjectCount = 0, currentObjCount = 0;
            ObjectType type = ObjectType.user;
            bool canExecuteNow = true;
            // Only a "LicenseUpgrade" message on a license that is not unlimited triggers the
            // count check; otherwise canExecuteNow stays true.
            if (errorMessage.Equals("LicenseUpgrade", StringComparison.InvariantCultureIgnoreCase) && !LicenseUtil.IsUnlimitedLicense)
                if (LicenseUtil.CheckNoofLicenseWithObjectsCount(GuidOfScope, out currentObjCount, out maxObjectCount, type.ToString()))
                    canExecuteNow = true;
                else
                    canExecuteNow = false;
            foreach (DisabledUsersDetails user in userDetails)
            {
                Dictionary<string, string> dictionaryRow = new Dictionary<string, string>();
                // The first row is always shown. Later rows need a valid license plus either a
                // passing count check or fewer rows so far than maxObjectCount. Example: valid
                // license, failed count check, maxObjectCount 5: rows 0 to 4 are real and row 5
                // onward is masked. With an invalid license only the first row is real.
                if ((listTableRows.Count < 1) || ((isValidLicense && canExecuteNow != false) || (isValidLicense && listTableRows.Count < maxObjectCount)))
                {
                    dictionaryRow.Add("Name", user.Name);
                    dictionaryRow.Add("Email ID", user.EmailID);
                    dictionaryRow.Add("Disabled Date", user.DisabledDate);
                }
                else
                {
                    // Masked rows are still added, so the table keeps one row per user.
                    dictionaryRow.Add("Name", "---");
                    dictionaryRow.Add("Email ID", "---");
                    dictionaryRow.Add("Disabled Date", "---");
                }
                listTableRows.Add(dictionaryRow);
            }
            Tracer.LogExit(listTableRows.Count);
            return listTableRows;
        }
    }
}
