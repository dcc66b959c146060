using System.Collections.Generic;

namespace SelmeLor
{
	/// <summary>
	/// MPL enabled array that contains the list of strings the are used for the combobox
	/// selection.
	/// </summary>
	public class MPL_Enabled :List<string>
    {
		public MPL_Enabled()
		{
			this.Add("Disabled");
			this.Add("Rx");
			this.Add("Tx");
			this.Add("All");
		}
	}
}
