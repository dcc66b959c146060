/*
 * Holds one channel's conventional personality in two layers. The public numeric and bool fields
 * are the data that XmlSerializer writes and that BuildZoneData copies into ChannelData. The
 * [XmlIgnore] properties carry display strings, enable and read-only flags, and option lists for
 * WPF binding, and none of them is persisted. Most of these properties store a value and raise
 * PropertyChanged only when it differs from the stored one. A few write straight into the
 * serialized fields without notifying. Three setters strip the text WPF produces when a
 * ComboBoxItem is turned into a string. Dev supplies a standalone list of the deviation choices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Markup;
using System.Xml.Serialization;

namespace SelmeLor
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that bound controls refresh when a notifying property
    /// changes. Assigning a value equal to the stored one raises nothing.
    /// </summary>
    public class ConventionalPersonality : INotifyPropertyChanged
    {

        #region Variables

        /// <summary>
        /// Backing fields for the [XmlIgnore] properties. Being private, they are not written by
        /// XmlSerializer, so UI text and enable flags do not survive a save and load.
        /// </summary>
        private string _rxTaDPLCode;
        private string _txDPLCode;
        private string _digitalModulator;
        /// <summary>
        /// _rxVoiceSignalType_UI, _deviation and _BW can hold text that their setters have already
        /// stripped of a ComboBoxItem prefix. _txVoiceSignalType_UI always holds the value exactly
        /// as assigned.
        /// </summary>
        private string _rxVoiceSignalType_UI;
        private string _txVoiceSignalType_UI;
        private string _deviation;
        private string _Rx_TA_NAC_Decimal;
        private string _Rx_TA_PL_Code;
        private string _Tx_PL_Code;
        private string _Rx_TA_NAC_Hex;
        private string _BW;
        private string _TxNAC_Dec;
        private string _Rx_TA_PL_Freq;
        private string _TX_PL_Freq;
        private string _TXNAC_Hex;
        private string _Rx_TA_Squelch_Type;
        private string _Tx_Squelch_Type;
        private string _Rx_TA_Freq;
        private string _TxFreq;
        /// <summary>
        /// _MPL_Enabled is a string and _Mpl_IsEnabled is a bool. They back different properties,
        /// and nothing in this class keeps them in step.
        /// </summary>
        private string _MPL_Enabled;
        private bool _Mpl_IsEnabled;
        private bool _TxVoiceSignalType_Enabled;
        private bool _RxVoiceSignalType_Enabled;
        private bool _Is_Rx_DPL_Code_ReadOnly;
        private bool _Is_Tx_DPL_Code_ReadOnly;
        private bool _Is_Rx_PL_Code_ReadOnly;
        private bool _Is_Tx_PL_Code_ReadOnly;
        private bool _IsTx_PL_Freq_ReadOnly;
        private bool _IsRx_PL_Freq_ReadOnly;
        private bool _IsDev_Enabled;
        private bool _IsDev_option1_IsEnabled;
        private bool _IsDev_option2_IsEnabled;
        private bool _IsDev_option3_IsEnabled;
        private bool _IsBW_option1_IsEnabled;
        private bool _IsBW_option2_IsEnabled;
        private bool _IsBW_option3_IsEnabled;
        private bool _IsDirectTA_IsEnabled;
        private bool _IsBW_Enabled;
        private bool _IsRxNAC_IsEnabled;
        private bool _IsTxNAC_IsEnabled;
        private bool _RxTASquelchType_Enabled;
        private bool _TxSquelchType_IsEnabled;
        private bool _RxDPLInvert_IsEnabled;
        private bool _TxDPLInvert_IsEnabled;
        /// <summary>
        /// The public fields form the persisted state, since XmlSerializer writes public fields.
        /// BuildZoneData copies them into ChannelData, for example rxFrequency into RxTaFrequency
        /// and rxSignalingType into RxSignallingType.
        /// </summary>
        public int rxSignalingType;
        public int txSignalingType;
        public int txDeviationChanSpacing;
        public ushort txNetworkID;
        public ushort rxNetworkID;
        /// <summary>
        /// The int PL code fields are separate from the RX_TA_PL_Code and Tx_PL_Code strings; no
        /// code in this class converts between them.
        /// </summary>
        public int rxTaPLCode;
        public int txPLCode;
        /// <summary>
        /// The int DPL code fields are separate from the strings _rxTaDPLCode and _txDPLCode that
        /// back RX_TA_DPL_Code and TX_DPL_Code. Despite the similar names, nothing here derives one
        /// from the other.
        /// </summary>
        public int rxTaDPLCode;
        public int txDPLCode;
        /// <summary>
        /// rxTaDPLInvert and txDPLInvert are also read and written through Rx_TA_DPL_Invert and
        /// Tx_DPL_Invert, so the UI path and the serialized path share one stored value.
        /// </summary>
        public bool rxTaDPLInvert;
        public bool txDPLInvert;
        public int rxTaSquelchType;
        public int txSquelchType;
        /// <summary>
        /// Frequencies are ints and go to RxTaFrequency, TxFrequency and DirectFrequency in
        /// BuildZoneData. The Rx_TA_Freq and TxFreq string properties are stored separately and do
        /// not update these fields.
        /// </summary>
        public int rxFrequency;
        public int txFrequency;
        /// <summary>
        /// digitalModulator is the persisted int. The Digital_Modulator property uses its own
        /// string field and does not touch it.
        /// </summary>
        public int digitalModulator;
        public bool taMode;
        public int directFrequency;
        public ushort directNetworkID;
        public int directPLCode;
        public int directDPLCode;
        public bool directDPLInvert;
        /// <summary>
        /// Stored as a ushort and widened to int when copied into ChannelData.UserSelectablePLType.
        /// </summary>
        public ushort userSelectablePLType;
        public int rxUnmuteRule;
        /// <summary>
        /// Shared with the Direct_Talkaround property. BuildZoneData sends it as 1 for true and 0
        /// for false.
        /// </summary>
        public bool userSelectableDirectMode;
        public int txMode;
        public int directSquelchType;
        public ushort plDeviation;

        #endregion
        #region UI Values XmlIgnore

        [XmlIgnore]
        public string RxVoiceSignalType_UI
        {
            get { return _rxVoiceSignalType_UI; }
            // value must be non-null whenever it differs from the stored value, because Contains
            // is then called on it and a null would throw.
            set
            {
                // The comparison uses the raw value before stripping. A prefixed string whose
                // stripped text equals the stored text therefore still enters this branch and
                // raises PropertyChanged.
                if (this._rxVoiceSignalType_UI != value)
                {
                    // WPF's ComboBoxItem.ToString returns the type name, a colon, a space and the
                    // content. The prefix is 37 characters, so Substring(38) also drops the space:
                    // "System.Windows.Controls.ComboBoxItem: Digital" becomes "Digital". The cut
                    // is by position, removing the first 38 characters wherever the marker
                    // appears.
                    if (value.Contains("System.Windows.Controls.ComboBoxItem:"))
                    {
                        this._rxVoiceSignalType_UI = value.Substring(38);
                    }
                    else
                    {
                        this._rxVoiceSignalType_UI = value;
                    }
                    OnPropertyChanged("RxVoiceSignalType_UI");
                }
            }
        }

        /// <summary>
        /// Stored exactly as given. Unlike RxVoiceSignalType_UI, no ComboBoxItem prefix is removed,
        /// and a null value is accepted.
        /// </summary>
        [XmlIgnore]
        public string TxVoiceSignalType_UI
        {
            get { return _txVoiceSignalType_UI; }
            set
            {
                if (this._txVoiceSignalType_UI != value)
                {
                    this._txVoiceSignalType_UI = value;
                    OnPropertyChanged("TxVoiceSignalType_UI");
                }
            }
        }
        /// <summary>
        /// Uses the same positional stripping as RxVoiceSignalType_UI, so
        /// "System.Windows.Controls.ComboBoxItem: 4 kHz" is stored as "4 kHz".
        /// </summary>
        [XmlIgnore]
        public string Dev
        {
            get { return _deviation; }
            set
            {
                if (this._deviation != value)
                {
                    if (value.Contains("System.Windows.Controls.ComboBoxItem:"))
                    {
                        this._deviation = value.Substring(38);
                    }
                    else
                    {
                        this._deviation = value;
                    }
                    OnPropertyChanged("Dev");
                }
            }
        }

        /// <summary>
        /// Channel bandwidth text, stripped the same way, so "System.Windows.Controls.ComboBoxItem:
        /// 12.5 kHz" is stored as "12.5 kHz".
        /// </summary>
        [XmlIgnore]
        public string BW
        {
            get { return _BW; }
            set
            {
                if (this._BW != value)
                {
                    if (value.Contains("System.Windows.Controls.ComboBoxItem:"))
                    {
                        this._BW = value.Substring(38);
                    }
                    else
                    {
                        this._BW = value;
                    }
                    OnPropertyChanged("BW");
                }
            }
        }
        /// <summary>
        /// The decimal and hex Tx NAC strings are stored independently. Setting one does not update
        /// the other or the persisted txNetworkID.
        /// </summary>
        [XmlIgnore]
        public string TX_NAC_Decimal
        {
            get { return _TxNAC_Dec; }
            set
            {
                if (this._TxNAC_Dec != value)
                {
                    this._TxNAC_Dec = value;
                    OnPropertyChanged("TX_NAC_Decimal");
                }
            }
        }
        [XmlIgnore]
        public string TX_NAC_Hex
        {
            get { return _TXNAC_Hex; }
            set
            {
                if (this._TXNAC_Hex != value)
                {
                    this._TXNAC_Hex = value;
                    OnPropertyChanged("TX_NAC_Hex");
                }
            }
        }
        /// <summary>
        /// The Rx/TA NAC strings follow the same rule: decimal and hex are not kept in step with
        /// each other or with rxNetworkID.
        /// </summary>
        [XmlIgnore]
        public string RX_TA_NAC_Decimal
        {
            get { return _Rx_TA_NAC_Decimal; }
            set
            {
                if (this._Rx_TA_NAC_Decimal != value)
                {
                    this._Rx_TA_NAC_Decimal = value;
                    OnPropertyChanged("RX_TA_NAC_Decimal");
                }
            }
        }
        [XmlIgnore]
        public string RX_TA_NAC_Hex
        {
            get { return _Rx_TA_NAC_Hex; }
            set
            {
                if (this._Rx_TA_NAC_Hex != value)
                {
                    this._Rx_TA_NAC_Hex = value;
                    OnPropertyChanged("RX_TA_NAC_Hex");
                }
            }
        }
        /// <summary>
        /// PL code text and PL frequency text are separate properties, and neither one derives the
        /// other. Neither writes the persisted rxTaPLCode.
        /// </summary>
        [XmlIgnore]
        public string RX_TA_PL_Code
        {
            get { return _Rx_TA_PL_Code; }
            set
            {
                if (this._Rx_TA_PL_Code != value)
                {
                    this._Rx_TA_PL_Code = value;
                    OnPropertyChanged("RX_TA_PL_Code");
                }
            }
        }
        [XmlIgnore]
        public string Rx_TA_PL_Freq
        {
            get { return _Rx_TA_PL_Freq; }
            set
            {
                if (this._Rx_TA_PL_Freq != value)
                {
                    this._Rx_TA_PL_Freq = value;
                    OnPropertyChanged("Rx_TA_PL_Freq");
                }
            }
        }
        [XmlIgnore]
        public string Tx_PL_Code
        {
            get { return _Tx_PL_Code; }
            set
            {
                if (this._Tx_PL_Code != value)
                {
                    this._Tx_PL_Code = value;
                    OnPropertyChanged("Tx_PL_Code");
                }
            }
        }
        /// <summary>
        /// The name passed to OnPropertyChanged must match the property name exactly ("TX_PL_Freq",
        /// not the field "_TX_PL_Freq"), or bindings on this property do not refresh.
        /// </summary>
        [XmlIgnore]
        public string TX_PL_Freq
        {
            get { return _TX_PL_Freq; }
            set
            {
                if (this._TX_PL_Freq != value)
                {
                    this._TX_PL_Freq = value;
                    OnPropertyChanged("TX_PL_Freq");
                }
            }
        }
        /// <summary>
        /// This setter has no change check and raises no PropertyChanged, so a binding is not told
        /// when code changes this value.
        /// </summary>
        [XmlIgnore]
        public string RX_TA_DPL_Code
        {
            get { return _rxTaDPLCode; }
            set { this._rxTaDPLCode = value; }
        }
        [XmlIgnore]
        public string TX_DPL_Code
        {
            get { return _txDPLCode; }
            set { this._txDPLCode = value; }
        }
        /// <summary>
        /// Wraps the persisted rxTaDPLInvert field, so a UI toggle changes saved data directly. It
        /// raises no PropertyChanged; the inequality test only skips a redundant write.
        /// </summary>
        [XmlIgnore]
        public bool Rx_TA_DPL_Invert
        {
            get { return rxTaDPLInvert; }
            set
            {
                if (rxTaDPLInvert != value)
                {
                    rxTaDPLInvert = value;
                }
            }
        }
        /// <summary>
        /// Wraps txDPLInvert the same way: persisted, with no notification.
        /// </summary>
        [XmlIgnore]
        public bool Tx_DPL_Invert
        {
            get { return txDPLInvert; }
            set
            {
                if (txDPLInvert != value)
                {
                    txDPLInvert = value;
                }
            }
        }
        [XmlIgnore]
        public string Rx_TA_Squelch_Type
        {
            get { return _Rx_TA_Squelch_Type; }
            set
            {
                if (this._Rx_TA_Squelch_Type != value)
                {
                    this._Rx_TA_Squelch_Type = value;
                    OnPropertyChanged("Rx_TA_Squelch_Type");
                }
            }
        }
        [XmlIgnore]
        public string Tx_Squelch_Type
        {
            get { return _Tx_Squelch_Type; }
            set
            {
                if (this._Tx_Squelch_Type != value)
                {
                    this._Tx_Squelch_Type = value;
                    OnPropertyChanged("Tx_Squelch_Type");
                }
            }
        }
        [XmlIgnore]
        public string Rx_TA_Freq
        {
            get { return _Rx_TA_Freq; }
            set
            {
                if (this._Rx_TA_Freq != value)
                {
                    this._Rx_TA_Freq = value;
                    OnPropertyChanged("Rx_TA_Freq");
                }
            }
        }
        [XmlIgnore]
        public string TxFreq
        {
            get { return _TxFreq; }
            set
            {
                if (this._TxFreq != value)
                {
                    this._TxFreq = value;
                    OnPropertyChanged("TxFreq");
                }
            }
        }
        /// <summary>
        /// A plain string with no notification, separate from the persisted int digitalModulator.
        /// </summary>
        [XmlIgnore]
        public string Digital_Modulator
        {
            get { return _digitalModulator; }
            set { this._digitalModulator = value; }
        }
        /// <summary>
        /// Wraps userSelectableDirectMode, which BuildZoneData sends as UserSelectableDirectMode 1
        /// or 0. Changes through this property raise no PropertyChanged.
        /// </summary>
        [XmlIgnore]
        public bool Direct_Talkaround
        {
            get { return userSelectableDirectMode; }
            set
            {
                if (userSelectableDirectMode != value)
                {
                    userSelectableDirectMode = value;
                }
            }
        }

        /// <summary>
        /// Wraps the persisted directDPLInvert field with no notification.
        /// </summary>
        [XmlIgnore]
        public bool Direct_DPL_Invert
        {
            get { return directDPLInvert; }
            set
            {
                if (directDPLInvert != value)
                {
                    directDPLInvert = value;
                }
            }
        }
        /// <summary>
        /// String form of the MPL setting. It is independent of the bool MPL_IsEnabled, and
        /// changing one does not change the other.
        /// </summary>
        [XmlIgnore]
        public string MPL_Enabled
        {
            get { return _MPL_Enabled; }
            set
            {
                if (this._MPL_Enabled != value)
                {
                    this._MPL_Enabled = value;
                    OnPropertyChanged("MPL_Enabled");
                }
            }
        }
        /// <summary>
        /// Enable flags for the Tx and Rx voice signal type controls, each notifying only on an
        /// actual change.
        /// </summary>
        [XmlIgnore]
        public bool TxVoiceSignalType_Enabled
        {
            get { return _TxVoiceSignalType_Enabled; }
            set
            {
                if (this._TxVoiceSignalType_Enabled != value)
                {
                    this._TxVoiceSignalType_Enabled = value;
                    OnPropertyChanged("TxVoiceSignalType_Enabled");
                }
            }
        }
        [XmlIgnore]
        public bool RxVoiceSignalType_Enabled
        {
            get { return _RxVoiceSignalType_Enabled; }
            set
            {
                if (this._RxVoiceSignalType_Enabled != value)
                {
                    this._RxVoiceSignalType_Enabled = value;
                    OnPropertyChanged("RxVoiceSignalType_Enabled");
                }
            }
        }

        /// <summary>
        /// Each ConventionalPersonality instance builds its own option collections, so editing one
        /// channel's lists does not affect another's. Replacing a whole collection through its
        /// property setter raises no PropertyChanged.
        /// </summary>
        private ObservableCollection<string> _RxVoiceAvailableOptions = new ObservableCollection<string> { "Analog", "Mixed Mode", "Digital" };
        private ObservableCollection<string> _DevOptions = new ObservableCollection<string> { "2.5 kHz", "4 kHz", "5 kHz"};
        private ObservableCollection<string> _ChannelBW_Options = new ObservableCollection<string> { "12.5 kHz", "20 kHz", "25 kHz" };

        /// <summary>
        /// A public field rather than a property, excluded from XmlSerializer by [XmlIgnore]. It
        /// holds the same three values as _RxVoiceAvailableOptions in a separate List, so a change
        /// to one list is not reflected in the other.
        /// </summary>
        [XmlIgnore]
        public List <string> RxVoiceOptions = new List<string> { "Analog", "Mixed Mode", "Digital" };

        [XmlIgnore]
        public ObservableCollection<string> RxVoiceAvailableOptions
        {
            get { return _RxVoiceAvailableOptions; }
            set { _RxVoiceAvailableOptions = value; }
        }
        [XmlIgnore]
        public ObservableCollection<string> DevOptions
        {
            get { return _DevOptions; }
            set { _DevOptions = value; }
        }
        [XmlIgnore]
        public ObservableCollection<string> Channel_BW_Options
        {
            get { return _ChannelBW_Options; }
            set { _ChannelBW_Options = value; }
        }


        /// <summary>
        /// Read-only flags for the DPL code, PL code and PL frequency boxes. They only describe the
        /// UI state and do not block writes to the properties they refer to.
        /// </summary>
        [XmlIgnore]
        public bool IsRx_DPL_Code_ReadOnly
        {
            get { return _Is_Rx_DPL_Code_ReadOnly; }
            set
            {
                if (this._Is_Rx_DPL_Code_ReadOnly != value)
                {
                    this._Is_Rx_DPL_Code_ReadOnly = value;
                    OnPropertyChanged("IsRx_DPL_Code_ReadOnly");
                }
            }
        }
        [XmlIgnore]
        public bool IsTx_DPL_Code_ReadOnly
        {
            get { return _Is_Tx_DPL_Code_ReadOnly; }
            set
            {
                if (this._Is_Tx_DPL_Code_ReadOnly != value)
                {
                    this._Is_Tx_DPL_Code_ReadOnly = value;
                    OnPropertyChanged("IsTx_DPL_Code_ReadOnly");
                }
            }
        }
        [XmlIgnore]
        public bool IsRx_PL_Code_ReadOnly
        {
            get { return _Is_Rx_PL_Code_ReadOnly; }
            set
            {
                if (this._Is_Rx_PL_Code_ReadOnly != value)
                {
                    this._Is_Rx_PL_Code_ReadOnly = value;
                    OnPropertyChanged("IsRx_PL_Code_ReadOnly");
                }
            }
        }
        [XmlIgnore]
        public bool IsTx_PL_Code_ReadOnly
        {
            get { return _Is_Tx_PL_Code_ReadOnly; }
            set
            {
                if (this._Is_Tx_PL_Code_ReadOnly != value)
                {
                    this._Is_Tx_PL_Code_ReadOnly = value;
                    OnPropertyChanged("IsTx_PL_Code_ReadOnly");
                }
            }
        }
        [XmlIgnore]
        public bool IsTx_PL_Freq_ReadOnly
        {
            get { return _IsTx_PL_Freq_ReadOnly; }
            set
            {
                if (this._IsTx_PL_Freq_ReadOnly != value)
                {
                    this._IsTx_PL_Freq_ReadOnly = value;
                    OnPropertyChanged("IsTx_PL_Freq_ReadOnly");
                }
            }
        }
        [XmlIgnore]
        public bool IsRx_PL_Freq_ReadOnly
        {
            get { return _IsRx_PL_Freq_ReadOnly; }
            set
            {
                if (this._IsRx_PL_Freq_ReadOnly != value)
                {
                    this._IsRx_PL_Freq_ReadOnly = value;
                    OnPropertyChanged("IsRx_PL_Freq_ReadOnly");
                }
            }
        }
        /// <summary>
        /// Bool enable state for the MPL control, separate from the MPL_Enabled string.
        /// </summary>
        [XmlIgnore]
        public bool MPL_IsEnabled
        {
            get { return _Mpl_IsEnabled; }
            set
            {
                if (this._Mpl_IsEnabled != value)
                {
                    this._Mpl_IsEnabled = value;
                    OnPropertyChanged("MPL_IsEnabled");
                }
            }
        }

        /// <summary>
        /// Enables the deviation control as a whole. It is independent of the three per-option
        /// flags below, so turning it off leaves their values unchanged.
        /// </summary>
        [XmlIgnore]
        public bool IsDev_Enabled
        {
            get { return _IsDev_Enabled; }
            set
            {
                if (this._IsDev_Enabled != value)
                {
                    this._IsDev_Enabled = value;
                    OnPropertyChanged("IsDev_Enabled");
                }
            }
        }

        [XmlIgnore]
        public bool IsDev_option1_Enabled
        {
            get { return _IsDev_option1_IsEnabled; }
            set
            {
                if (this._IsDev_option1_IsEnabled != value)
                {
                    this._IsDev_option1_IsEnabled = value;
                    OnPropertyChanged("IsDev_option1_Enabled");
                }
            }
        }

        [XmlIgnore]
        public bool IsDev_option2_Enabled
        {
            get { return _IsDev_option2_IsEnabled; }
            set
            {
                if (this._IsDev_option2_IsEnabled != value)
                {
                    this._IsDev_option2_IsEnabled = value;
                    OnPropertyChanged("IsDev_option2_Enabled");
                }
            }
        }

        [XmlIgnore]
        public bool IsDev_option3_Enabled
        {
            get { return _IsDev_option3_IsEnabled; }
            set
            {
                if (this._IsDev_option3_IsEnabled != value)
                {
                    this._IsDev_option3_IsEnabled = value;
                    OnPropertyChanged("IsDev_option3_Enabled");
                }
            }
        }
        /// <summary>
        /// Per-option enable flags for the bandwidth choices. Like the deviation flags, they do not
        /// depend on IsBW_Enabled.
        /// </summary>
        [XmlIgnore]
        public bool IsBW_option1_Enabled
        {
            get { return _IsBW_option1_IsEnabled; }
            set
            {
                if (this._IsBW_option1_IsEnabled != value)
                {
                    this._IsBW_option1_IsEnabled = value;
                    OnPropertyChanged("IsBW_option1_Enabled");
                }
            }
        }

        [XmlIgnore]
        public bool IsBW_option2_Enabled
        {
            get { return _IsBW_option2_IsEnabled; }
            set
            {
                if (this._IsBW_option2_IsEnabled != value)
                {
                    this._IsBW_option2_IsEnabled = value;
                    OnPropertyChanged("IsBW_option2_Enabled");
                }
            }
        }

        [XmlIgnore]
        public bool IsBW_option3_Enabled
        {
            get { return _IsBW_option3_IsEnabled; }
            set
            {
                if (this._IsBW_option3_IsEnabled != value)
                {
                    this._IsBW_option3_IsEnabled = value;
                    OnPropertyChanged("IsBW_option3_Enabled");
                }
            }
        }
        /// <summary>
        /// Controls only whether the talkaround control is enabled. The talkaround value itself is
        /// userSelectableDirectMode, reached through Direct_Talkaround.
        /// </summary>
        [XmlIgnore]
        public bool IsDirectTalkAround_Enabled
        {
            get { return _IsDirectTA_IsEnabled; }
            set
            {
                if (this._IsDirectTA_IsEnabled != value)
                {
                    this._IsDirectTA_IsEnabled = value;
                    OnPropertyChanged("IsDirectTalkAround_Enabled");
                }
            }
        }

        [XmlIgnore]
        public bool IsBW_Enabled
        {
            get { return _IsBW_Enabled; }
            set
            {
                if (this._IsBW_Enabled != value)
                {
                    this._IsBW_Enabled = value;
                    OnPropertyChanged("IsBW_Enabled");
                }
            }
        }

        /// <summary>
        /// The NAC enable flags affect only the UI. They do not clear or change the NAC strings or
        /// the network ID fields.
        /// </summary>
        [XmlIgnore]
        public bool IsRxNAC_Enabled
        {
            get { return _IsRxNAC_IsEnabled; }
            set
            {
                if (this._IsRxNAC_IsEnabled != value)
                {
                    this._IsRxNAC_IsEnabled = value;
                    OnPropertyChanged("IsRxNAC_Enabled");
                }
            }
        }

        [XmlIgnore]
        public bool IsTxNAC_Enabled
        {
            get { return _IsTxNAC_IsEnabled; }
            set
            {
                if (this._IsTxNAC_IsEnabled != value)
                {
                    this._IsTxNAC_IsEnabled = value;
                    OnPropertyChanged("IsTxNAC_Enabled");
                }
            }
        }

        /// <summary>
        /// Enable flags for the squelch type selectors; changing them leaves rxTaSquelchType and
        /// txSquelchType untouched.
        /// </summary>
        [XmlIgnore]
        public bool RxTASquelchType_Enabled
        {
            get { return _RxTASquelchType_Enabled; }
            set
            {
                if (this._RxTASquelchType_Enabled != value)
                {
                    this._RxTASquelchType_Enabled = value;
                    OnPropertyChanged("RxTASquelchType_Enabled");
                }
            }
        }

        [XmlIgnore]
        public bool TxSquelchType_Enabled
        {
            get { return _TxSquelchType_IsEnabled; }
            set
            {
                if (this._TxSquelchType_IsEnabled != value)
                {
                    this._TxSquelchType_IsEnabled = value;
                    OnPropertyChanged("TxSquelchType_Enabled");
                }
            }
        }

        /// <summary>
        /// Enable flags for the DPL invert checkboxes. They are separate from the invert values
        /// held in rxTaDPLInvert and txDPLInvert.
        /// </summary>
        [XmlIgnore]
        public bool RxDPLInvert_Enabled
        {
            get { return _RxDPLInvert_IsEnabled; }
            set
            {
                if (this._RxDPLInvert_IsEnabled != value)
                {
                    this._RxDPLInvert_IsEnabled = value;
                    OnPropertyChanged("RxDPLInvert_Enabled");
                }
            }
        }

        [XmlIgnore]
        public bool TxDPLInvert_Enabled
        {
            get { return _TxDPLInvert_IsEnabled; }
            set
            {
                if (this._TxDPLInvert_IsEnabled != value)
                {
                    this._TxDPLInvert_IsEnabled = value;
                    OnPropertyChanged("TxDPLInvert_Enabled");
                }
            }
        }

        #endregion

        #region OnPropertyChanged
        /// <summary>
        /// Null when no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With the ?. invocation, raising a notification with no subscribers does nothing. Because
        /// the method is virtual, a subclass can change how notifications are raised.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
    /// <summary>
    /// A List&lt;string&gt; that starts with the three deviation strings in the same order as
    /// DevOptions. Each instance has its own list, unrelated to any ConventionalPersonality.
    /// </summary>
    public class Dev : List<string>
    {
        public Dev()
        {
            Add("2.5 kHz");
            Add("4 kHz");
            Add("5 kHz");
        }
    }

}
