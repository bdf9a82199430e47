using System;
using System.Diagnostics;
using ElreVan.Utilities;

namespace ADCleaner
{
	/// <summary>
	/// Description of ListBoxItemObject.
	/// </summary>
	public class ListBoxItemObject
	{
		/// <summary>
		/// Both fields hold whatever the constructor or setters pass, including null.
		/// </summary>
		private string _Item;
		private string _Description;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ListBoxItemObject(string Item, string Description)
		{
			Tracer.LogEntrace(Item,Description);
			// Assigns through the properties, so the setters stay the only place the fields
			// change.
			this.Item = Item;
			this.Description = Description;
			Tracer.LogExit();
		}

		/// <summary>
		/// Gets or sets the item.
		/// </summary>
		/// <value>The item.</value>
		public string Item
		{
			[DebuggerStepThrough()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return _Item;
			}
			[DebuggerStepThrough()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				_Item = value;
			}
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			[DebuggerStepThrough()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return _Description;
			}
			[DebuggerStepThrough()]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				_Description = value;
			}
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// A ListBox or ComboBox displays Description, while Item carries the underlying value.
			return Description;
		}
	}
}
