using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SelmeLor
{
    /// <summary>
    /// The edit rules of the Edit Zone page, as the Help window's "Editable Fields" state them: which fields of
    /// a channel can be edited, which values change together, which values are refused, and how the shown
    /// values go back into the raw fields of the zone file.
    /// </summary>
    public static class EditZoneRules
    {
        #region Constants

        /// <summary>
        /// Longest Zone Name and Channel Name the user may enter.
        /// </summary>
        public const int NameMaxLength = 14;

        /// <summary>
        /// Longest Top Display Zone Name and Top Display Channel Name the user may enter.
        /// </summary>
        public const int TopDisplayNameMaxLength = 8;

        private const string Analog = "Analog";
        private const string MixedMode = "Mixed Mode";
        private const string Digital = "Digital";
        private const string Wide = "Wide";
        private const string PL = "PL";
        private const string DPL = "DPL";
        private const int MaxNac = 4095;
        private const int InvalidTxNac = 0xF7E;

        private static readonly Resources resources = new Resources();

        // Frequency splits of the Help window, in Hz.
        private static readonly (long Low, long High)[] vhfBand = { (136000000, 174000000) };
        private static readonly (long Low, long High)[] uhfBand = { (380000000, 520000000) };
        private static readonly (long Low, long High)[] uhfR1Band = { (380000000, 470000000) };
        private static readonly (long Low, long High)[] uhfR1ExtendedBand = { (380000000, 472000000) };
        // 7/800 with <Extended 700 Range>: the zone file does not say whether the radio has it.
        private static readonly (long Low, long High)[] sevenEightHundredRxBands = { (762006250, 775993750), (799006250, 805993750), (851000000, 869987500) };
        private static readonly (long Low, long High)[] sevenEightHundredTxBands = { (762006250, 775993750), (792006250, 805993750), (806000000, 824987500), (851000000, 869987500) };
        private static readonly (long Low, long High)[] narrowOnlySplits = { (150800000, 162012500), (173200000, 173400000), (421000000, 470000000) };
        // 900 MHz splits (the Help names them without numbers).
        private static readonly (long Low, long High)[] nineHundredSplits = { (896000000, 902000000), (935000000, 941000000) };

        #endregion

        #region Constraints

        /// <summary>
        /// Sets the enable / read-only flags of a channel's fields from its current values, and the values that
        /// follow others (Tx Voice Signal Type, the 2.5 kHz / 12.5 kHz only options).
        /// </summary>
        public static void ApplyConstraints(Zone zone, Channel channel)
        {
            ConventionalPersonality cp = channel.Conventional_Personality;
            string rxVoice = cp.RxVoiceSignalType_UI;
            bool isDigital = rxVoice == Digital;
            bool isWide = cp.Digital_Modulator == Wide;
            bool narrowOnly = IsNarrowOnly(zone, ToHz(cp.Rx_TA_Freq)) || IsNarrowOnly(zone, ToHz(cp.TxFreq));
            bool narrowAllowed = IsNarrowAllowed(cp);

            // Tx Voice Signal Type follows Rx Voice Signal Type unless that is Mixed Mode.
            if (rxVoice != MixedMode)
            {
                cp.TxVoiceSignalType_UI = rxVoice;
            }
            cp.TxVoiceSignalType_Enabled = rxVoice == MixedMode;
            cp.RxVoiceSignalType_Enabled = !(rxVoice == Analog && zone.DigitalAnalogSupport != 0 && narrowOnly && isWide);

            // MPL Enabled, squelch types, PL and DPL fields.
            cp.MPL_IsEnabled = !isDigital;
            bool rxSquelch = !isDigital && (cp.MPL_Enabled == "Disabled" || cp.MPL_Enabled == "Tx");
            bool txSquelch = !isDigital && (cp.MPL_Enabled == "Disabled" || cp.MPL_Enabled == "Rx");
            cp.RxTASquelchType_Enabled = rxSquelch;
            cp.TxSquelchType_Enabled = txSquelch;
            cp.IsRx_PL_Code_ReadOnly = !(rxSquelch && cp.Rx_TA_Squelch_Type == PL);
            cp.IsRx_PL_Freq_ReadOnly = cp.IsRx_PL_Code_ReadOnly;
            cp.IsTx_PL_Code_ReadOnly = !(txSquelch && cp.Tx_Squelch_Type == PL);
            cp.IsTx_PL_Freq_ReadOnly = cp.IsTx_PL_Code_ReadOnly;
            cp.IsRx_DPL_Code_ReadOnly = !(rxSquelch && cp.Rx_TA_Squelch_Type == DPL);
            cp.RxDPLInvert_Enabled = !cp.IsRx_DPL_Code_ReadOnly;
            cp.IsTx_DPL_Code_ReadOnly = !(txSquelch && cp.Tx_Squelch_Type == DPL);
            cp.TxDPLInvert_Enabled = !cp.IsTx_DPL_Code_ReadOnly;

            // NACs are for digital voice only.
            cp.IsRxNAC_Enabled = rxVoice != Analog;
            cp.IsTxNAC_Enabled = rxVoice != Analog;

            cp.IsDirectTalkAround_Enabled = ToHz(cp.Rx_TA_Freq) != ToHz(cp.TxFreq);

            // Tx Deviation / Channel Bandwidth: 2.5 kHz / 12.5 kHz only, or not at all.
            cp.IsDev_Enabled = !narrowOnly;
            cp.IsBW_Enabled = !narrowOnly;
            cp.IsDev_option1_Enabled = narrowAllowed;
            cp.IsBW_option1_Enabled = narrowAllowed;
            cp.IsDev_option2_Enabled = !narrowOnly;
            cp.IsBW_option2_Enabled = !narrowOnly;
            cp.IsDev_option3_Enabled = !narrowOnly;
            cp.IsBW_option3_Enabled = !narrowOnly;
            if (narrowOnly && narrowAllowed)
            {
                cp.Dev = resources.txDeviation[0];
                cp.BW = resources.channelSpacing[0];
            }
        }

        /// <summary>
        /// After a field of a channel changed: sets the field that goes with it (PL code and frequency,
        /// deviation and bandwidth, decimal and hex NAC), then the constraints again.
        /// </summary>
        public static void OnFieldChanged(Zone zone, Channel channel, string propertyName)
        {
            ConventionalPersonality cp = channel.Conventional_Personality;
            switch (propertyName)
            {
                case nameof(ConventionalPersonality.RX_TA_PL_Code):
                    cp.Rx_TA_PL_Freq = resources.rxPLCodesToFreqs[cp.RX_TA_PL_Code];
                    break;
                case nameof(ConventionalPersonality.Rx_TA_PL_Freq):
                    cp.RX_TA_PL_Code = KeyOf(resources.rxPLCodesToFreqs, cp.Rx_TA_PL_Freq);
                    break;
                case nameof(ConventionalPersonality.Tx_PL_Code):
                    cp.TX_PL_Freq = resources.txPLCodesToFreqs[cp.Tx_PL_Code];
                    break;
                case nameof(ConventionalPersonality.TX_PL_Freq):
                    cp.Tx_PL_Code = KeyOf(resources.txPLCodesToFreqs, cp.TX_PL_Freq);
                    break;
                case nameof(ConventionalPersonality.Dev):
                    cp.BW = resources.channelSpacing[KeyOf(resources.txDeviation, cp.Dev)];
                    break;
                case nameof(ConventionalPersonality.BW):
                    cp.Dev = resources.txDeviation[KeyOf(resources.channelSpacing, cp.BW)];
                    break;
                case nameof(ConventionalPersonality.RX_TA_NAC_Decimal):
                    cp.RX_TA_NAC_Hex = int.Parse(cp.RX_TA_NAC_Decimal).ToString("X");
                    break;
                case nameof(ConventionalPersonality.RX_TA_NAC_Hex):
                    cp.RX_TA_NAC_Decimal = Convert.ToInt32(cp.RX_TA_NAC_Hex, 16).ToString();
                    cp.RX_TA_NAC_Hex = Convert.ToInt32(cp.RX_TA_NAC_Hex, 16).ToString("X");
                    break;
                case nameof(ConventionalPersonality.TX_NAC_Decimal):
                    cp.TX_NAC_Hex = int.Parse(cp.TX_NAC_Decimal).ToString("X");
                    break;
                case nameof(ConventionalPersonality.TX_NAC_Hex):
                    cp.TX_NAC_Decimal = Convert.ToInt32(cp.TX_NAC_Hex, 16).ToString();
                    cp.TX_NAC_Hex = Convert.ToInt32(cp.TX_NAC_Hex, 16).ToString("X");
                    break;
            }

            ApplyConstraints(zone, channel);
        }

        #endregion

        #region Validation

        /// <summary>
        /// Checks a value typed into a text field (names, frequencies, NACs) before it is taken;
        /// cp is the channel's personality (null for the zone's names).
        /// </summary>
        public static bool ValidateEdit(Zone zone, ConventionalPersonality cp, string propertyName, string value, out string message)
        {
            switch (propertyName)
            {
                case nameof(ConventionalPersonality.Rx_TA_Freq):
                    return ValidateFrequency(zone, cp, value, false, out message);
                case nameof(ConventionalPersonality.TxFreq):
                    return ValidateFrequency(zone, cp, value, true, out message);
                case nameof(ConventionalPersonality.RX_TA_NAC_Decimal):
                    return ValidateNac(value, false, false, out message);
                case nameof(ConventionalPersonality.RX_TA_NAC_Hex):
                    return ValidateNac(value, true, false, out message);
                case nameof(ConventionalPersonality.TX_NAC_Decimal):
                    return ValidateNac(value, false, true, out message);
                case nameof(ConventionalPersonality.TX_NAC_Hex):
                    return ValidateNac(value, true, true, out message);
                case nameof(Zone.topZnName_UI):
                case nameof(Channel.topChName_UI):
                    return ValidateName(value, TopDisplayNameMaxLength, out message);
                default:
                    return ValidateName(value, NameMaxLength, out message);
            }
        }

        /// <summary>
        /// Refuses a frequency (MHz) outside the Rx or Tx bands the Help lists for the zone's radio type, and a
        /// 12.5 kHz only or 900 MHz split frequency when the 2.5 kHz / 12.5 kHz option is grayed out.
        /// </summary>
        public static bool ValidateFrequency(Zone zone, ConventionalPersonality cp, string mhz, bool isTx, out string message)
        {
            message = "";
            string field = isTx ? "Tx Frequency" : "Rx/TA Frequency";
            double value;
            if (!double.TryParse(mhz, NumberStyles.Float, CultureInfo.CurrentCulture, out value) || value <= 0)
            {
                message = field + " must be a frequency in MHz.";
                return false;
            }

            long hz = (long)Math.Round(value * 1000000);
            List<(long Low, long High)> bands = Bands(zone.RadioType, isTx);
            if (bands.Count > 0 && !InSplits(bands, hz))
            {
                message = field + " " + mhz + " MHz is outside the bands of this radio:\n"
                    + string.Join("\n", bands.Select(b => (b.Low / 1000000.0).ToString("F6") + " to " + (b.High / 1000000.0).ToString("F6") + " MHz"));
                return false;
            }

            if (IsNarrowOnly(zone, hz) && !IsNarrowAllowed(cp))
            {
                message = "Frequencies in the range of 12.5 kHz only frequency splits or 900 MHz frequency splits are not allowed if the 2.5 kHz / 12.5 kHz channel spacing option is non-actionable and grayed out.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refuses a NAC outside 000..FFF (hex) or 0..4095 (decimal), and F7E / 3966 as Tx NAC.
        /// </summary>
        public static bool ValidateNac(string text, bool isHex, bool isTx, out string message)
        {
            message = "";
            int value;
            bool parsed = isHex ? int.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value)
                                : int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out value);
            if (!parsed || value > MaxNac)
            {
                message = "Enter a hexadecimal NAC value in the range of 000 to FFF, or a decimal NAC value in the range of 0 to 4095.";
                return false;
            }
            if (isTx && value == InvalidTxNac)
            {
                message = "A Tx NAC value of F7E or 3966 is not valid.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refuses a name longer than the Help allows.
        /// </summary>
        public static bool ValidateName(string name, int maxLength, out string message)
        {
            message = "";
            if (name != null && name.Length > maxLength)
            {
                message = "The name can be up to " + maxLength + " characters long.";
                return false;
            }
            return true;
        }

        #endregion

        #region Save

        /// <summary>
        /// Puts the shown (_UI) values back into the raw fields that the zone file keeps: frequencies in 5 Hz
        /// units, indexes of the Resources tables (PL and DPL codes from 1), the direct fields as the Rx ones.
        /// </summary>
        public static void ApplyToRawFields(Zone zone)
        {
            zone.ZoneName = zone.ZoneName_UI;
            zone.topZnName = zone.topZnName_UI;
            foreach (Channel channel in zone.zone_channels)
            {
                channel.channelName = channel.channelName_UI;
                channel.topChName = channel.topChName_UI;

                // Invert and Direct/Talkaround values are kept in the raw fields by their properties.
                ConventionalPersonality cp = channel.Conventional_Personality;
                cp.rxSignalingType = KeyOf(resources.rxSignalingIndexToType, cp.RxVoiceSignalType_UI);
                cp.txMode = KeyOf(resources.txSignalingIndexToType, cp.TxVoiceSignalType_UI);
                cp.txDeviationChanSpacing = KeyOf(resources.txDeviation, cp.Dev);
                cp.rxFrequency = (int)(ToHz(cp.Rx_TA_Freq) / 5);
                cp.txFrequency = (int)(ToHz(cp.TxFreq) / 5);
                cp.rxNetworkID = ushort.Parse(cp.RX_TA_NAC_Decimal);
                cp.txNetworkID = ushort.Parse(cp.TX_NAC_Decimal);
                cp.rxTaPLCode = KeyOf(resources.rxPLIndexToCodes, cp.RX_TA_PL_Code);
                cp.txPLCode = KeyOf(resources.txPLIndexToCodes, cp.Tx_PL_Code);
                cp.rxTaDPLCode = KeyOf(resources.rxDPLIndexToCodes, cp.RX_TA_DPL_Code);
                cp.txDPLCode = KeyOf(resources.txDPLIndexToCodes, cp.TX_DPL_Code);
                cp.rxTaSquelchType = KeyOf(resources.rxTASquelchTypeList, cp.Rx_TA_Squelch_Type);
                cp.txSquelchType = KeyOf(resources.txSquelchTypeList, cp.Tx_Squelch_Type);
                cp.userSelectablePLType = (ushort)KeyOf(resources.mplEnabledList, cp.MPL_Enabled);

                // The direct fields follow the Rx ones, as HomePage.LoadFile sets them.
                cp.directFrequency = cp.rxFrequency;
                cp.directNetworkID = cp.rxNetworkID;
                cp.directPLCode = cp.rxTaPLCode;
                cp.directDPLCode = cp.rxTaDPLCode;
                cp.directDPLInvert = cp.rxTaDPLInvert;
                cp.directSquelchType = cp.rxTaSquelchType;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The Rx or Tx bands the Help lists for a radio type (none for the 8/900 and 900 radios).
        /// </summary>
        private static List<(long Low, long High)> Bands(RadioType radio, bool isTx)
        {
            List<(long Low, long High)> bands = new List<(long Low, long High)>();
            if (radio == null)
            {
                return bands;
            }
            if (radio.VHF)
            {
                bands.AddRange(vhfBand);
            }
            if (radio.UHF2)
            {
                bands.AddRange(uhfBand);
            }
            else if (radio.Extended_UHF)
            {
                bands.AddRange(uhfR1ExtendedBand);
            }
            else if (radio.UHF)
            {
                bands.AddRange(uhfR1Band);
            }
            if (radio.seven_by_eightHundred)
            {
                bands.AddRange(isTx ? sevenEightHundredTxBands : sevenEightHundredRxBands);
            }
            return bands;
        }

        /// <summary>
        /// A frequency where 2.5 kHz / 12.5 kHz is the only valid option: a 12.5 kHz only split under the
        /// FCC mandate, or a 900 MHz split.
        /// </summary>
        private static bool IsNarrowOnly(Zone zone, long hz)
        {
            return (zone.FCC_Mandate != 0 && InSplits(narrowOnlySplits, hz)) || InSplits(nineHundredSplits, hz);
        }

        /// <summary>
        /// 2.5 kHz / 12.5 kHz is not allowed for Digital or Mixed Mode with a Wide digital modulator.
        /// </summary>
        private static bool IsNarrowAllowed(ConventionalPersonality cp)
        {
            return !((cp.RxVoiceSignalType_UI == Digital || cp.RxVoiceSignalType_UI == MixedMode) && cp.Digital_Modulator == Wide);
        }

        private static bool InSplits(IEnumerable<(long Low, long High)> splits, long hz)
        {
            return splits.Any(s => hz >= s.Low && hz <= s.High);
        }

        /// <summary>
        /// A shown frequency (MHz, as HomePage.LoadFile writes it) in Hz, rounded to the 5 Hz of the raw value.
        /// </summary>
        private static long ToHz(string mhz)
        {
            return (long)Math.Round(double.Parse(mhz, NumberStyles.Float, CultureInfo.CurrentCulture) * 1000000 / 5) * 5;
        }

        private static int KeyOf(Dictionary<int, string> table, string value)
        {
            return table.First(entry => entry.Value == value).Key;
        }

        private static string KeyOf(Dictionary<string, string> table, string value)
        {
            return table.First(entry => entry.Value == value).Key;
        }

        #endregion
    }
}
