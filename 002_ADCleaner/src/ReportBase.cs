using System;
using System.DirectoryServices;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.DirectoryServices.ActiveDirectory;
using System.Diagnostics;
using ElreVan.Utilities;

namespace ADCleaner
{
	/// <summary>
	/// Base class of any report. Indicate all the report type in this program.
	/// </summary>
	public class ReportBase
	{
		/// <summary>
		/// Filled once on the first read of ReportDescriptions and shared by every caller after
		/// that, so any change a caller makes to the dictionary is seen by all.
		/// </summary>
		private static Dictionary<ReportType, string> reportDescriptions;
		
		/// <summary>
		/// Gets the report descriptions.
		/// </summary>
		/// <value>The report descriptions.</value>
		public static Dictionary<ReportType, string> ReportDescriptions
		{
			[DebuggerStepThrough()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				Tracer.LogEntrace();
				// Built lazily. Each ReportType can be added only once, because Dictionary.Add
				// throws on a duplicate key. A report type left out here makes a lookup by that
				// key throw KeyNotFoundException.
				if (reportDescriptions == null)
				{
					reportDescriptions = new Dictionary<ReportType, string>();
					reportDescriptions.Add(ReportType.None, "None");
					reportDescriptions.Add(ReportType.AllUsers, "All Users");
					reportDescriptions.Add(ReportType.AccountExpiredUsers, "All Account Expired Users");
					reportDescriptions.Add(ReportType.InactiveUsers, "All Inactive Users");
					reportDescriptions.Add(ReportType.UsersNeverLoggedOn, "All Users Never Logon");
					reportDescriptions.Add(ReportType.SelectedUsers, "Selected Users");
					reportDescriptions.Add(ReportType.ClearFilter, "All Users");
					reportDescriptions.Add(ReportType.DisabledUsers, "All Enbale Account Expired Users");
					reportDescriptions.Add(ReportType.AllComputers, "All Computer Account");
					reportDescriptions.Add(ReportType.InactiveComputers, "All Never logged On/ inactive Computers");
					reportDescriptions.Add(ReportType.DisabledComputers, "All disabled Computer Accounts");
					reportDescriptions.Add(ReportType.SelectedComputers, "Selected Computers");
                    reportDescriptions.Add(ReportType.Workstations, "Workstations");
				}
				Tracer.LogExit(reportDescriptions);
				return reportDescriptions;
			}
		}
		
		/// <summary>
		/// Gets the AD objects.
		/// </summary>
		/// <typeparam name="T">Type</typeparam>
		/// <param name="directorySearcher">The directory searcher.</param>
		/// <returns>Return list of T type.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static List<T> GetADObjects<T>(DirectorySearcher directorySearcher)
		{
			Tracer.LogEntrace(directorySearcher.Filter);
			List<T> rst = new List<T>();
			// T must have a public constructor that takes a single SearchResult, or
			// Activator.CreateInstance throws. An empty result set gives an empty list.
			foreach (SearchResult result in directorySearcher.FindAll())
				rst.Add((T) Activator.CreateInstance(typeof(T), new object[]{ result}));
			Tracer.LogExit();
			return rst;
		}
		
		/// <summary>
		/// Gets the AD objects.
		/// </summary>
		/// <typeparam name="T">Return type</typeparam>
		/// <param name="directoryEntry">The directory entry.</param>
		/// <param name="filter">The filter.</param>
        /// <param name="attributesToLoad">The attributes to load.</param>
		/// <returns>Return a Type lsit</returns>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static List<T> GetADObjects<T>(DirectoryEntry directoryEntry, string filter, List<string> attributesToLoad)
		{
			Tracer.LogEntrace(directoryEntry.Path,filter);
			DirectorySearcher searcher = new DirectorySearcher(directoryEntry, filter);
            // A nonzero page size makes the search paged, so results beyond the server's per-query
            // size limit are still returned.
            searcher.PageSize = 10000;
			// With null, PropertiesToLoad stays empty and the searcher requests all attributes.
			if(attributesToLoad != null)
				searcher.PropertiesToLoad.AddRange(attributesToLoad.ToArray());
			List<T> rst = GetADObjects<T>(searcher);
			Tracer.LogExit(rst.Count);
			return rst;
		}
		
		/// <summary>
		/// Determines whether this instance is multi DC.
		/// </summary>
		/// <returns>
		/// <c>true</c> if this instance is multi DC; otherwise, <c>false</c>.
		/// </returns>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool IsMultiDC()
		{
			Tracer.LogEntrace();
			bool rst = true;
			// A DirectoryContext given only a type targets the domain of the current security
			// context.
			DomainControllerCollection dcLists = DomainController.FindAll(new DirectoryContext(DirectoryContextType.Domain));
			// Only exactly one controller gives false. Zero or several controllers give true.
			if (dcLists.Count.Equals(1))
				rst = false;
			Tracer.LogExit(rst);
			return rst;
		}
		
		/// <summary>
		/// Determines whether [is property found] [the specified property name].
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>
		/// <c>true</c> if [is property found] [the specified property name]; otherwise, <c>false</c>.
		/// </returns>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool IsPropertyFound(string propertyName)
		{
			Tracer.LogEntrace(propertyName);
			bool result = true;
			// Only a not-found exception maps to false. Any other schema error propagates to the
			// caller.
			try
			{
				ActiveDirectorySchema.GetCurrentSchema().FindProperty(propertyName);
			}
			catch(ActiveDirectoryObjectNotFoundException)
			{
				result = false;
			}
			Tracer.LogExit(result);
			return result;
		}
		
		/// <summary>
		/// Gets the common report description. Tell the user what domain of the name the report have been run against.
		/// Most of the report on same domainroot.
		/// </summary>
		/// <param name="directoryEntry">The directory entry.</param>
		/// <returns>Returns a string of the name of the domain</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetCommonReportDescription(DirectoryEntry directoryEntry)
		{
			Tracer.LogEntrace(directoryEntry != null ? directoryEntry.Name : null);
			// A null entry gives an empty description. The text uses the first value of
			// distinguishedName.
			if(directoryEntry != null)
				return string.Format("Report has been run against {0}", directoryEntry.Properties["distinguishedName"][0]);
			Tracer.LogExit();
			return string.Empty;
		}
		
		/// <summary>
		/// Shows the exception message. Some exceptions are ignored during the process, tell the user.
		/// </summary>
		/// <param name="exceptionIgnored">The exception ignored.</param>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ShowExceptionMessage(Dictionary<string, object> exceptionIgnored)
		{
			Tracer.LogEntrace(exceptionIgnored.Count);
			// An empty dictionary shows no dialog.
			if (exceptionIgnored.Count > 0)
			{
				string tmp = "Some error occur during process:" + Environment.NewLine;
				// Only the header line is traced, not the individual messages.
				Tracer.Log(tmp);
				foreach (var item in exceptionIgnored)
				{
					// Every value must be an Exception, or this cast throws InvalidCastException.
					// Each line reads "key : message".
					Exception e = (Exception)item.Value;
					tmp += item.Key + " : " + e.Message + Environment.NewLine;
				}
				InfomationDialogWithList infoDialog = new InfomationDialogWithList();
				infoDialog.SetLabel("Error occur during process:");
				infoDialog.SetContent(tmp);
				infoDialog.ShowDialog();
			}
			Tracer.LogExit();
			
		}
	}
}
