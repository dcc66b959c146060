/*
 * Drives the zone-edit rules the way the edit page does, then checks the enabled and read-only
 * flags they set and the raw fields they produce for the zone file. LoadedZone builds a
 * one-channel VHF zone whose shown strings come from the same Resources tables the page uses, then
 * runs ApplyConstraints once. Edit writes one shown string by reflection and then calls
 * OnFieldChanged with that property name, so the rules react as they would to a user's edit. The
 * save test calls ApplyToRawFields before ZoneData.Save, because the XML holds raw indexes and
 * frequencies, not shown strings.
 */
using System.Xml.Linq;
using SelmeLor;
using Xunit;

namespace SelmeLor.Tests
{
    /// <summary>
    /// Edit Zone Data: the edit rules of the Help's "Editable Fields" and the saved zone file.
    /// </summary>
    public class EditZoneTests
    {
        /// <summary>
        /// One shared Resources instance supplies the index-to-text tables, so every shown value
        /// LoadedZone sets matches the strings the rules compare against.
        /// </summary>
        private static readonly Resources res = new Resources();

        /// <summary>
        /// A VHF zone of one analog channel at 170 MHz, with its shown values set as HomePage.LoadFile sets them.
        /// </summary>
        private static Zone LoadedZone(int fccMandate = 0, string rxVoice = "Analog", string modulator = "Normal")
        {
            // Both each raw name and its _UI copy are set; the save test edits only the _UI copy
            // and expects the file's ZoneName to follow it.
            Zone zone = new Zone { ZoneName = "Fire Ops", ZoneName_UI = "Fire Ops", topZnName = "FIRE", topZnName_UI = "FIRE", FCC_Mandate = fccMandate, RadioType = new RadioType { VHF = true } };
            Channel ch = new Channel { channelNumber = 1, channelName = "Dispatch", channelName_UI = "Dispatch", topChName = "DISP", topChName_UI = "DISP" };
            ConventionalPersonality cp = ch.Conventional_Personality;
            // Frequencies are raw counts of 5 Hz: 34000000 × 5 = 170,000,000 Hz, so receive,
            // transmit and direct are all 170 MHz, a simplex channel.
            cp.rxFrequency = cp.txFrequency = cp.directFrequency = 34000000;
            // PL and DPL indexes start at 1 because the code tables count from one
            // (txPLIndexToCodes has no key 0), so the lookups below would fail at index 0.
            cp.rxTaPLCode = cp.txPLCode = cp.rxTaDPLCode = cp.txDPLCode = 1;
            cp.RxVoiceSignalType_UI = rxVoice;
            cp.TxVoiceSignalType_UI = res.txSignalingIndexToType[cp.txMode];
            // Deviation and bandwidth are read with the same txDeviationChanSpacing index because
            // the two tables share their keys, which is why editing Dev later also moves BW.
            cp.Dev = res.txDeviation[cp.txDeviationChanSpacing];
            cp.BW = res.channelSpacing[cp.txDeviationChanSpacing];
            cp.RX_TA_NAC_Decimal = cp.TX_NAC_Decimal = "0";
            cp.RX_TA_NAC_Hex = cp.TX_NAC_Hex = "0";
            cp.RX_TA_PL_Code = res.rxPLIndexToCodes[cp.rxTaPLCode];
            // Each frequency is looked up from the code found on the line before, so the code must
            // be set first.
            cp.Rx_TA_PL_Freq = res.rxPLCodesToFreqs[cp.RX_TA_PL_Code];
            cp.Tx_PL_Code = res.txPLIndexToCodes[cp.txPLCode];
            cp.TX_PL_Freq = res.txPLCodesToFreqs[cp.Tx_PL_Code];
            cp.RX_TA_DPL_Code = res.rxDPLIndexToCodes[cp.rxTaDPLCode];
            cp.TX_DPL_Code = res.txDPLIndexToCodes[cp.txDPLCode];
            cp.Rx_TA_Squelch_Type = res.rxTASquelchTypeList[cp.rxTaSquelchType];
            cp.Tx_Squelch_Type = res.txSquelchTypeList[cp.txSquelchType];
            cp.Digital_Modulator = modulator;
            cp.MPL_Enabled = res.mplEnabledList[cp.userSelectablePLType];
            // Shown frequency = raw × 5 / 1,000,000 in MHz with five decimals: 34000000 gives
            // "170.00000".
            cp.Rx_TA_Freq = cp.TxFreq = (cp.rxFrequency * 5 / 1000000.0).ToString("F5");
            zone.zone_channels.Add(ch);
            // The rules run once with the channel already in the zone, so the flags exist before
            // any edit; the second case of the frequency test reads them with no Edit in between.
            EditZoneRules.ApplyConstraints(zone, ch);
            return zone;
        }

        /// <summary>
        /// Sets a shown value as the page does and lets the rules follow.
        /// </summary>
        private static void Edit(Zone zone, string property, string value)
        {
            // Only the first channel is edited; each zone built here has exactly one.
            Channel ch = zone.zone_channels[0];
            // A misspelt property name makes GetProperty return null and SetValue throw, so names
            // passed in must match ConventionalPersonality exactly.
            typeof(ConventionalPersonality).GetProperty(property).SetValue(ch.Conventional_Personality, value);
            // The rules are told which field changed only after the new value is in place, so they
            // read the edited value when updating dependent fields.
            EditZoneRules.OnFieldChanged(zone, ch, property);
        }

        [Fact]
        public void EditedZone_Saved_FileHoldsRawFields()
        {
            Zone zone = LoadedZone();
            // Name edits go to the _UI fields with no rules call; ApplyToRawFields carries them
            // into ZoneName and channelName.
            zone.ZoneName_UI = "Edited Zone";
            zone.zone_channels[0].channelName_UI = "Edited Ch";
            Edit(zone, "RxVoiceSignalType_UI", "Mixed Mode");
            Edit(zone, "TxVoiceSignalType_UI", "Digital");
            Edit(zone, "Rx_TA_Freq", "155.12500");
            Edit(zone, "BW", "20 kHz");
            Edit(zone, "Rx_TA_Squelch_Type", "PL");
            Edit(zone, "Rx_TA_PL_Freq", "100.0");
            Edit(zone, "RX_TA_NAC_Hex", "f7d");
            Edit(zone, "MPL_Enabled", "Tx");
            // Set directly, bypassing OnFieldChanged, yet still expected in the file as
            // userSelectableDirectMode = true.
            zone.zone_channels[0].Conventional_Personality.Direct_Talkaround = true;

            // The assertions read raw elements, so the shown edits must be carried into the raw
            // fields before Save writes the file.
            EditZoneRules.ApplyToRawFields(zone);
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "zone.xml");
            ZoneData.Save(zone, file);

            XElement root = XDocument.Load(file).Root;
            XElement cp = root.Descendants("Conventional_Personality").Single();
            Assert.Equal("Edited Zone", (string)root.Element("ZoneName"));
            Assert.Equal("Edited Ch", (string)root.Descendants("Channel").Single().Element("channelName"));
            Assert.Equal(2, (int)cp.Element("rxSignalingType"));
            Assert.Equal(1, (int)cp.Element("txMode"));
            // 155.12500 MHz / 5 Hz = 31025000; direct follows receive, while transmit keeps the
            // loaded 34000000.
            Assert.Equal(31025000, (int)cp.Element("rxFrequency"));
            Assert.Equal(31025000, (int)cp.Element("directFrequency"));
            Assert.Equal(34000000, (int)cp.Element("txFrequency"));
            Assert.Equal(1, (int)cp.Element("txDeviationChanSpacing"));
            Assert.Equal(1, (int)cp.Element("rxTaSquelchType"));
            Assert.Equal(1, (int)cp.Element("directSquelchType"));
            Assert.Equal(13, (int)cp.Element("rxTaPLCode"));
            Assert.Equal(13, (int)cp.Element("directPLCode"));
            // Hex f7d = 15×256 + 7×16 + 13 = 3965, written to both the receive and direct network
            // IDs.
            Assert.Equal(3965, (int)cp.Element("rxNetworkID"));
            Assert.Equal(3965, (int)cp.Element("directNetworkID"));
            Assert.Equal(2, (int)cp.Element("userSelectablePLType"));
            Assert.True((bool)cp.Element("userSelectableDirectMode"));
        }

        [Theory]
        [InlineData("Analog", false, true, false)]
        [InlineData("Digital", false, false, true)]
        [InlineData("Mixed Mode", true, true, true)]
        public void RxVoiceType_SetsTxTypeMplAndNacs(string rxVoice, bool txEnabled, bool mplEnabled, bool nacEnabled)
        {
            // Starting from Mixed Mode with Tx set to Digital shows, for each row, whether that Tx
            // choice survives the Rx change.
            Zone zone = LoadedZone(rxVoice: "Mixed Mode");
            Edit(zone, "TxVoiceSignalType_UI", "Digital");
            Edit(zone, "RxVoiceSignalType_UI", rxVoice);

            ConventionalPersonality cp = zone.zone_channels[0].Conventional_Personality;
            // Only Mixed Mode keeps Tx editable and Digital; otherwise Tx is forced to the Rx
            // type. MPL is on except under Digital, both NACs on except under Analog.
            Assert.Equal(txEnabled ? "Digital" : rxVoice, cp.TxVoiceSignalType_UI);
            Assert.Equal(txEnabled, cp.TxVoiceSignalType_Enabled);
            Assert.Equal(mplEnabled, cp.MPL_IsEnabled);
            Assert.Equal(nacEnabled, cp.IsRxNAC_Enabled);
            Assert.Equal(nacEnabled, cp.IsTxNAC_Enabled);
        }

        [Theory]
        [InlineData("Disabled", "PL", "DPL", true, false, false, true)]
        [InlineData("Rx", "PL", "PL", false, false, true, false)]
        [InlineData("Tx", "DPL", "DPL", false, true, false, false)]
        public void SquelchTypeAndMpl_SetEditablePlDplFields(string mpl, string rxSquelch, string txSquelch, bool rxPL, bool rxDPL, bool txPL, bool txDPL)
        {
            Zone zone = LoadedZone();
            Edit(zone, "MPL_Enabled", mpl);
            Edit(zone, "Rx_TA_Squelch_Type", rxSquelch);
            Edit(zone, "Tx_Squelch_Type", txSquelch);

            ConventionalPersonality cp = zone.zone_channels[0].Conventional_Personality;
            // With MPL on Rx the Rx squelch type is locked, likewise for Tx, and the locked side
            // then has no editable PL or DPL fields despite the squelch type typed.
            Assert.Equal(mpl != "Rx", cp.RxTASquelchType_Enabled);
            Assert.Equal(mpl != "Tx", cp.TxSquelchType_Enabled);
            // A PL side counts as editable only when both code and frequency are writable; a DPL
            // side only when its code is writable and its invert enabled.
            Assert.Equal(rxPL, !cp.IsRx_PL_Code_ReadOnly && !cp.IsRx_PL_Freq_ReadOnly);
            Assert.Equal(rxDPL, !cp.IsRx_DPL_Code_ReadOnly && cp.RxDPLInvert_Enabled);
            Assert.Equal(txPL, !cp.IsTx_PL_Code_ReadOnly && !cp.IsTx_PL_Freq_ReadOnly);
            Assert.Equal(txDPL, !cp.IsTx_DPL_Code_ReadOnly && cp.TxDPLInvert_Enabled);
        }

        [Fact]
        public void Frequencies_SetBandwidthOptionsTalkaroundAndRxVoice()
        {
            // DigitalAnalogSupport is set after the load, so the rules first see it on the next
            // Edit.
            Zone zone = LoadedZone(fccMandate: 1, modulator: "Wide");
            zone.DigitalAnalogSupport = 1;
            ConventionalPersonality cp = zone.zone_channels[0].Conventional_Personality;
            Edit(zone, "Dev", "5 kHz");
            // With receive and transmit both at 170 MHz talkaround is expected off; after the
            // split below it is expected on.
            Assert.False(cp.IsDirectTalkAround_Enabled);

            // A 12.5 kHz only split under the FCC mandate: 2.5 kHz / 12.5 kHz only, and Rx Voice stays Analog.
            Edit(zone, "Rx_TA_Freq", "155.00000");
            Assert.Equal(("2.5 kHz", "12.5 kHz"), (cp.Dev, cp.BW));
            // Every Dev and BW control is disabled, so the pair cannot be moved off 2.5 kHz / 12.5
            // kHz.
            Assert.False(cp.IsDev_Enabled || cp.IsBW_Enabled || cp.IsDev_option3_Enabled || cp.IsBW_option2_Enabled);
            Assert.False(cp.RxVoiceSignalType_Enabled);
            Assert.True(cp.IsDirectTalkAround_Enabled);

            // Digital with a Wide modulator: no 2.5 kHz / 12.5 kHz.
            zone = LoadedZone(rxVoice: "Digital", modulator: "Wide");
            cp = zone.zone_channels[0].Conventional_Personality;
            Assert.False(cp.IsDev_option1_Enabled || cp.IsBW_option1_Enabled);
            Assert.True(cp.IsDev_Enabled && cp.IsDev_option2_Enabled && cp.RxVoiceSignalType_Enabled);
        }

        [Fact]
        public void PairedFields_ChangeTogether()
        {
            Zone zone = LoadedZone();
            ConventionalPersonality cp = zone.zone_channels[0].Conventional_Personality;
            // Each edit sets one half of a pair and the rules fill in the other: the frequency
            // from the code's table, BW from the index Dev shares, and the hex NAC from the
            // decimal (255 = FF).
            Edit(zone, "Tx_PL_Code", "1A");
            Edit(zone, "Dev", "5 kHz");
            Edit(zone, "TX_NAC_Decimal", "255");
            Assert.Equal(("103.5", "25 kHz", "FF"), (cp.TX_PL_Freq, cp.BW, cp.TX_NAC_Hex));
        }

        [Theory]
        [InlineData("Rx_TA_Freq", "135.00000", false)]
        [InlineData("Rx_TA_Freq", "155.00000", false)]
        [InlineData("TxFreq", "170.00000", true)]
        [InlineData("RX_TA_NAC_Hex", "1000", false)]
        [InlineData("RX_TA_NAC_Decimal", "4095", true)]
        [InlineData("TX_NAC_Hex", "F7E", false)]
        [InlineData("channelName_UI", "Fifteen chars..", false)]
        [InlineData("topZnName_UI", "Nine chrs", false)]
        [InlineData("topChName_UI", "", true)]
        public void TypedValues_OutsideTheHelpsLimits_AreRefused(string property, string value, bool accepted)
        {
            // One zone for every row, so each value is judged against the same settings.
            Zone zone = LoadedZone(fccMandate: 1, rxVoice: "Mixed Mode", modulator: "Wide");
            string message;
            // Refusal must come with a non-empty message, acceptance with an empty one. Hex 1000
            // is 4096 and refused while decimal 4095 is accepted; a 15-character channel name and
            // a 9-character top zone name are refused, an empty top channel name accepted.
            Assert.Equal(accepted, EditZoneRules.ValidateEdit(zone, zone.zone_channels[0].Conventional_Personality, property, value, out message));
            Assert.Equal(accepted, message == "");
        }
    }
}
