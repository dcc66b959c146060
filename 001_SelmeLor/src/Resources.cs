using System.Collections.Generic;

namespace SelmeLor
{
    /// <summary>
    /// Tables that turn the raw values of a zone file into the texts shown to the user,
    /// built from the option lists of the tool. PL and DPL codes count from 1.
    /// </summary>
    public class Resources
    {
        #region Public fields

        public Dictionary<int, string> rxSignalingIndexToType = Indexed(new RxVoiceSignalType(), 0);
        public Dictionary<int, string> txSignalingIndexToType = Indexed(new TxVoiceSignalType(), 0);
        public Dictionary<int, string> txDeviation = Indexed(new Dev(), 0);
        public Dictionary<int, string> channelSpacing = Indexed(new ConventionalPersonality().Channel_BW_Options, 0);
        public Dictionary<int, string> rxPLIndexToCodes = Indexed(new RX_TA_PL_Code(), 1);
        public Dictionary<string, string> rxPLCodesToFreqs = Paired(new RX_TA_PL_Code(), new Rx_TA_PL_Freq());
        public Dictionary<int, string> txPLIndexToCodes = Indexed(new TX_PL_Code(), 1);
        public Dictionary<string, string> txPLCodesToFreqs = Paired(new TX_PL_Code(), new TX_PL_Freq());
        public Dictionary<int, string> rxDPLIndexToCodes = Indexed(new RX_TA_DPL_Code(), 1);
        public Dictionary<int, string> txDPLIndexToCodes = Indexed(new TX_DPL_Code(), 1);
        public Dictionary<int, string> rxTASquelchTypeList = Indexed(new RxSquelchType(), 0);
        public Dictionary<int, string> txSquelchTypeList = Indexed(new TxSquelchType(), 0);
        public Dictionary<int, string> digitalModulatorList = Indexed(new List<string> { "Normal", "Wide" }, 0);
        public Dictionary<int, string> mplEnabledList = Indexed(new MPL_Enabled(), 0);

        #endregion

        #region Private methods

        /// <summary>
        /// Numbers the entries of a list from the first index given.
        /// </summary>
        private static Dictionary<int, string> Indexed(IList<string> values, int firstIndex)
        {
            Dictionary<int, string> table = new Dictionary<int, string>();
            for (int i = 0; i < values.Count; i++)
            {
                table.Add(i + firstIndex, values[i]);
            }
            return table;
        }

        /// <summary>
        /// Pairs each code with the frequency at the same position.
        /// </summary>
        private static Dictionary<string, string> Paired(IList<string> codes, IList<string> freqs)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            for (int i = 0; i < codes.Count; i++)
            {
                table.Add(codes[i], freqs[i]);
            }
            return table;
        }

        #endregion
    }
}
