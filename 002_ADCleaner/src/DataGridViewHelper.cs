using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
	/// <summary>
	/// Collection of convert methodes.
	/// </summary>
	class DataGridViewHelper
	{
		// Convert GridView into Dictionary Collection

		/// <summary>
		/// Gets the names of the column.
		/// </summary>
		/// <param name="datagridView">The datagrid view.</param>
		/// <returns>Return a string list of column names</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Collection<string> GetColumnNames(DataGridView datagridView)
		{
			Tracer.LogEntrace();
			Collection<string> rst = new Collection<string>();
			
			// Hidden columns and columns with empty header text are left out. Every "DN" in a
			// header is removed, not only a suffix. For example, "ManagerDN" becomes "Manager",
			// which matches the keys built by the row methods.
			foreach (DataGridViewColumn column in datagridView.Columns)
				if (column.Visible && !string.IsNullOrEmpty(column.HeaderText))
					rst.Add(column.HeaderText.Replace(@"DN", ""));
			Tracer.LogExit(rst.Count);
			return rst;
		}
		
		/// <summary>
		/// Gets the selected collection.
		/// </summary>
		/// <param name="dataGridView">The data grid view.</param>
		/// <returns>Return the collection of Dict object(selected)</returns>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static Collection<Dictionary<string, string>> GetSelectedCollection(DataGridView dataGridView)
		{
			Tracer.LogEntrace();
			Collection<Dictionary<string, string>> rst = new Collection<Dictionary<string, string>>();
			foreach (DataGridViewRow row in dataGridView.Rows) {
				Dictionary<string, string> Item = new Dictionary<string, string>();
				// The first cell must hold a bool. Rows where it is null, unchecked or not a bool
				// are skipped.
				bool? selected = row.Cells[0].Value as bool?;
				if(selected.HasValue && selected.Value)
				{
					foreach (DataGridViewColumn column in dataGridView.Columns)
						if (!column.GetType().Equals(typeof(DataGridViewCheckBoxColumn)) && column.Visible) {
							string cellValue = row.Cells[column.Index].FormattedValue.ToString();
							if (!string.IsNullOrEmpty(cellValue))
								Item.Add(column.HeaderText.Replace(@"DN", ""), cellValue);
						}
					rst.Add(Item);
				}
			}
			Tracer.LogExit(rst.Count);
			return rst;
		}
		
		/// <summary>
		/// Gets the CO llection of dict from DGV.
		/// </summary>
		/// <param name="datagridView">The datagrid view.</param>
		/// <returns>Return the co llection of dict from DGV.</returns>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Collection<Dictionary<string, string>> GetCollectionOfDictFromDGV(DataGridView datagridView)
		{
			Tracer.LogEntrace();
			Collection<Dictionary<string, string>> rst = new Collection<Dictionary<string, string>>();
			Collection<Dictionary<string, string>> selecteds = GetSelectedCollection(datagridView);
			// With no row checked, every row is exported. Otherwise only the checked rows are
			// exported.
			if (selecteds.Count == 0) {
				foreach (DataGridViewRow row in datagridView.Rows) {
					Dictionary<string, string> Item = new Dictionary<string, string>();
					foreach (DataGridViewColumn column in datagridView.Columns)
						if (!column.GetType().Equals(typeof(DataGridViewCheckBoxColumn)) && column.Visible) {
							string cellValue = row.Cells[column.Index].FormattedValue.ToString();
							if (!string.IsNullOrEmpty(cellValue))
								Item.Add(column.HeaderText.Replace(@"DN", ""), cellValue);
						}
					rst.Add(Item);
				}
			}
			else
				rst = selecteds;
			Tracer.LogExit(rst.Count);
			return rst;
		}
		
		/// <summary>
		/// Gets the list of dict from DGV.
		/// </summary>
		/// <param name="dataGridView">The data grid view.</param>
		/// <returns>Return List type.</returns>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static List<Dictionary<string, object>> GetListOfDictFromDGV(DataGridView dataGridView)
		{
			Tracer.LogEntrace();
			List<Dictionary<string, object>> rst = new List<Dictionary<string, object>>();
			Collection<Dictionary<string, string>> result = GetCollectionOfDictFromDGV(dataGridView);
			// Copies each row into a new dictionary with object values. The same checked-or-all
			// rule applies.
			foreach (Dictionary<string, string> item in result) {
				Dictionary<string, object> di = new Dictionary<string, object>();
				foreach (var k in item)
					di.Add(k.Key, k.Value);
				rst.Add(di);
			}
			Tracer.LogExit(rst.Count);
			return rst;
		}
		
		/// <summary>
		/// Gets the selected row wrapper.
		/// </summary>
		/// <param name="dataGridView">The data grid view.</param>
		/// <returns>Return List of object(s) from the DGV</returns>
		[DebuggerStepThrough()]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static List<Object> GetSelectedRowWrapper(DataGridView dataGridView)
		{
			Tracer.LogEntrace();
			List<Object> rst = new List<Object>();
			foreach (DataGridViewRow row in dataGridView.Rows) {
				bool? selected = row.Cells[0].Value as bool?;
				if (selected.HasValue && selected.Value)
					rst.Add(row.Cells["Wrapper"].Value);
			}
			Tracer.LogExit(rst.Count);
			return rst;
		}
	}
}
