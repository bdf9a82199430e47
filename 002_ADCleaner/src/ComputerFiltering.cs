/*
 * Splits one list of computer wrappers, given at construction, into workstations, disabled
 * accounts and accounts inactive for a given number of days. The two properties build their lists
 * on first read and cache them, so later changes to the source list do not show up in them.
 * InactiveComputers rebuilds its result on every call against the current clock.
 */
using System;
using ElreVan.Utilities;
using System.Collections.Generic;

namespace ADCleaner
{
	/// <summary>
	/// Description of ComputerFiltering.
	/// </summary>
	public class ComputerFiltering
	{
		private List<ComputerWrapper>computerWrappers;
		/// <summary>
		/// Null until WorkStations is first read; from then on it holds the cached result.
		/// </summary>
		private List<ComputerWrapper>workStations;
		private List<ComputerWrapper>disabledComputers;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ComputerFiltering(List<ComputerWrapper> computerWrappers)
		{
			Tracer.LogEntrace(computerWrappers.Count);
			this.computerWrappers = computerWrappers;
			Tracer.LogExit();
		}

		/// <summary>
		/// Gets the work stations.
		/// </summary>
		/// <value>The work stations.</value>
		public List<ComputerWrapper> WorkStations
		{
			get
			{
				Tracer.LogEntrace();
				if (workStations == null) {
					workStations = new List<ComputerWrapper>();
					foreach (var item in computerWrappers) {
						if (item.UserAccountControl.HasValue) {
							uint[] flags = new uint[] {4096};
							foreach (var u in flags) {
								// An item is kept when every bit of the mask is set: a value of
								// 4128 gives 4128 & 4096 = 4096, so it is added. Entries without a
								// value are skipped.
								if(u == (u & item.UserAccountControl.Value))
								{
									workStations.Add(item);
								}
							}
						}
					}
				}
				Tracer.LogExit(workStations.Count);
				return workStations;
			}
		}

		/// <summary>
		/// Gets the disabled computers.
		/// </summary>
		/// <value>The disabled computers.</value>
		public List<ComputerWrapper> DisabledComputers
		{
			get
			{
				Tracer.LogEntrace();
				if (disabledComputers == null) {
					disabledComputers = new List<ComputerWrapper>();
					foreach (var item in computerWrappers) {
						if (item.Disabled.HasValue) {
							// A missing Disabled value counts as not disabled.
							if(item.Disabled.Value)
								disabledComputers.Add(item);;
						}
					}
				}
				Tracer.LogExit(disabledComputers.Count);
				return disabledComputers;
			}
		}
		
		/// <summary>
		/// Inactives the computers.
		/// </summary>
		/// <param name="days">The days.</param>
		/// <returns>Return a List of computerWrapper that not been logon/boot that x days.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<ComputerWrapper> InactiveComputers(int days)
		{
			Tracer.LogEntrace(days);
			List<ComputerWrapper> rst = new List<ComputerWrapper>();
			
			foreach (var item in computerWrappers) {
				DateTime? ldt = item.LastLogon;
				if (ldt.HasValue ) {
					DateTime dt = ldt.Value;
					// Only a logon later than now minus days excludes an item, so wrappers with no
					// LastLogon are always reported. With days = 90, a logon 100 days ago falls
					// before the cutoff and is added.
					if (dt.CompareTo (DateTime.Now.AddDays (-days)) > 0) {
						continue;
					}
				}
				rst.Add(item);
			}
			Tracer.LogExit(rst.Count);
			return rst;
		}
	}
}
