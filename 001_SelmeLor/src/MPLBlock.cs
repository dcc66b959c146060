/*
 * Holds one MPL block as plain data: header values and a list of entries, each with an alias and
 * squelch settings for three paths: talkaround receive, transmit and direct. numberOfMplEntries is
 * stored apart from mplEntryArray, and this class does not keep the two in step.
 */
using System.Collections.Generic;

namespace SelmeLor
{
	public class MPLBlock
	{
		#region Public fields

		public int mplAliasCharEncoding;
		public int mplAliasSize;
		public ushort numberOfMplEntries;
		public ushort mplDataStructureSize;
		public int mplPresetIndex;

		public List<MplEntry> mplEntryArray = new List<MplEntry>();

        #endregion Public fields

        public class MplEntry
		{

			#region Public fields
			public string mplAlias = null!;
			public int rxTaSquelchType;
			public int rxTaPLCode;
			public int rxTaDPLCode;
			public bool rxTaDPLInvert;
			public int txSquelchType;
			public int txPLCode;
			public int txDPLCode;
			public bool txDPLInvert;
			public int directSquelchType;
			public int directPLCode;
			public int directDPLCode;
			public bool directDPLInvert;

            #endregion Public fields

        }
	}
}
