/*
 * Defines fixed option lists, a data holder for one zone's settings and channels, and a settings
 * window that reads and writes a save-folder path in an XML file beside the executable. Each
 * option list is a List<string> that fills itself in its constructor, so every new instance holds
 * the same entries in the same order. Zone keeps its values in plain properties and public fields
 * that XmlSerializer can write out, and [XmlIgnore] keeps the file path and the two UI names out
 * of the XML. SettingsWindow loads the path when it is built, lets Browse replace it, and writes
 * it back only when a visible window closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using static System.Net.Mime.MediaTypeNames;
using System.Xml;
using System.Windows;

using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.ComponentModel;

namespace SelmeLor
{
    /// <summary>
    /// An entry's position in the list is its index, so "Disabled" is 0, "PL" is 1 and "DPL" is 2;
    /// reordering or inserting entries shifts the index of every later one.
    /// </summary>
    public class TxSquelchType : List<string>
    {
        public TxSquelchType()
        {
            Add("Disabled");
            Add("PL");
            Add("DPL");
        }
    }

    /// <summary>
    /// Shares "PL" and "DPL" at indexes 1 and 2 with TxSquelchType but has "CSQ" at index 0 instead
    /// of "Disabled".
    /// </summary>
    public class RxSquelchType : List<string>
    {
        public RxSquelchType()
        {
            Add("CSQ");
            Add("PL");
            Add("DPL");
        }
    }

    public class TxVoiceSignalType : List<string>
    {
        public TxVoiceSignalType()
        {
            Add("Analog");
            Add("Digital");
        }
    }

    /// <summary>
    /// Has one more entry than TxVoiceSignalType, "Mixed Mode", at index 2.
    /// </summary>
    public class RxVoiceSignalType : List<string>
    {
        public RxVoiceSignalType()
        {
            Add("Analog");
            Add("Digital");
            Add("Mixed Mode");
        }
    }

    /// <summary>
    /// Holds 69 entries in a fixed order that mixes letter codes with decimal strings; the entries
    /// are stored as text, and nothing here parses them as numbers.
    /// </summary>
    public class TX_PL_Code : List<string>
    {
        public TX_PL_Code()
        {
            Add("XZ");
            Add("WZ");
            Add("XA");
            Add("WA");
            Add("XB");
            Add("WB");
            Add("YZ");
            Add("YA");
            Add("YB");
            Add("ZZ");
            Add("ZA");
            Add("ZB");
            Add("1Z");
            Add("1A");
            Add("105.4");
            Add("1B");
            Add("109.1");
            Add("2Z");
            Add("2A");
            Add("2B");
            Add("3Z");
            Add("3A");
            Add("129.6");
            Add("3B");
            Add("134.2");
            Add("4Z");
            Add("138.9");
            Add("4A");
            Add("143.8");
            Add("4B");
            Add("148.8");
            Add("150.0");
            Add("5Z");
            Add("5A");
            Add("159.5");
            Add("159.8");
            Add("5B");
            Add("165.1");
            Add("165.5");
            Add("6Z");
            Add("170.9");
            Add("171.3");
            Add("6A");
            Add("176.9");
            Add("177.3");
            Add("6B");
            Add("183.1");
            Add("183.5");
            Add("7Z");
            Add("189.5");
            Add("189.9");
            Add("7A");
            Add("196.6");
            Add("198.2");
            Add("199.5");
            Add("M1");
            Add("8Z");
            Add("M2");
            Add("213.8");
            Add("M3");
            Add("221.3");
            Add("M4");
            Add("9Z");
            Add("M5");
            Add("237.1");
            Add("M6");
            Add("245.5");
            Add("M7");
            Add("OZ");
        }
    }

    /// <summary>
    /// Holds 83 three-digit strings in ascending order; leading zeros such as "023" survive only
    /// because they are strings, not ints.
    /// </summary>
    public class TX_DPL_Code : List<string>
    {
        public TX_DPL_Code()
        {
            Add("023");
            Add("025");
            Add("026");
            Add("031");
            Add("032");
            Add("043");
            Add("047");
            Add("051");
            Add("054");
            Add("065");
            Add("071");
            Add("072");
            Add("073");
            Add("074");
            Add("114");
            Add("115");
            Add("116");
            Add("125");
            Add("131");
            Add("132");
            Add("134");
            Add("143");
            Add("152");
            Add("155");
            Add("156");
            Add("162");
            Add("165");
            Add("172");
            Add("174");
            Add("205");
            Add("223");
            Add("226");
            Add("243");
            Add("244");
            Add("245");
            Add("251");
            Add("261");
            Add("263");
            Add("265");
            Add("271");
            Add("306");
            Add("311");
            Add("315");
            Add("331");
            Add("343");
            Add("346");
            Add("351");
            Add("364");
            Add("365");
            Add("371");
            Add("411");
            Add("412");
            Add("413");
            Add("423");
            Add("431");
            Add("432");
            Add("445");
            Add("464");
            Add("465");
            Add("466");
            Add("503");
            Add("506");
            Add("516");
            Add("532");
            Add("546");
            Add("565");
            Add("606");
            Add("612");
            Add("624");
            Add("627");
            Add("631");
            Add("632");
            Add("654");
            Add("662");
            Add("664");
            Add("703");
            Add("712");
            Add("723");
            Add("731");
            Add("732");
            Add("734");
            Add("743");
            Add("754");
        }
    }

    // Zone to define all the existing individual fields defined in the obj i.e Attributes, SQSData, BandwithData etc.,
    // Use this to define all the fields which need to handle during Cloning. 
    public class Zone : INotifyPropertyChanged
    {
        [XmlIgnore] // This ensures that it won't be serialized to the XML file
        public string zoneFilePath;
        string zoneName;
        bool protect;
        int _clonableZoneIndex;
        int _numberOfChannels;
        int _fppEnabled;
        int _dynamicZoneEnabled;
        int _zoneAliasCharEncoding;
        int _zoneAliasLength;
        int _topDisplayZoneAliasCharEncoding;
        int _topDisplayZoneAliasSize;
        int _TopZoneDisplayMaxLength;
        string _topZnName;
        int _startChannelIndex;
        int _endChannelIndex;
        int _channelAliasCharEncoding;
        int _channelAliasSize;
        int _topDisplayChanAliasCharEncoding;
        int _topDisplayChannelAliasSize;
        int _chanDataStructureSize;
        int _cloneStatus;
        int _FCC_Mandate;

        /// <summary>
        /// Public fields are serialized by XmlSerializer just as the public properties are, so this
        /// value and the fields below it are written to the XML file.
        /// </summary>
        public int DigitalAnalogSupport;

        bool cloningToProtectZone;
        public RadioType RadioType;
        string zoneName_Config;
        string topZnName_Config;
        /// <summary>
        /// Both collections are created with the instance, so a new Zone starts with empty,
        /// non-null lists rather than null.
        /// </summary>
        public MPLBlock mplList = new MPLBlock();
        public List<Channel> zone_channels = new List<Channel>();
        /// <summary>
        /// Each property only reads and writes its backing field, with no checks or conversions, so
        /// any value, including null or a negative number, is stored as given.
        /// </summary>
        public string ZoneName { get => zoneName; set => zoneName = value; }
        public bool Protect { get => protect; set => protect = value; }
        public int clonableZoneIndex { get => _clonableZoneIndex; set => _clonableZoneIndex = value; }
        public int numberOfChannels { get => _numberOfChannels; set => _numberOfChannels = value; }
        public int fppEnabled { get => _fppEnabled; set => _fppEnabled = value; }
        public int dynamicZoneEnabled { get => _dynamicZoneEnabled; set => _dynamicZoneEnabled = value; }
        public int zoneAliasCharEncoding { get => _zoneAliasCharEncoding; set => _zoneAliasCharEncoding = value; }
        public int zoneAliasLength { get => _zoneAliasLength; set => _zoneAliasLength = value; }
        public int topDisplayZoneAliasCharEncoding { get => _topDisplayZoneAliasCharEncoding; set => _topDisplayZoneAliasCharEncoding = value; }
        public int topDisplayZoneAliasSize { get => _topDisplayZoneAliasSize; set => _topDisplayZoneAliasSize = value; }
        public int TopZoneDisplayMaxLength { get => _TopZoneDisplayMaxLength; set => _TopZoneDisplayMaxLength = value; }
        public string topZnName { get => _topZnName; set => _topZnName = value; }
        public int startChannelIndex { get => _startChannelIndex; set => _startChannelIndex = value; }
        public int endChannelIndex { get => _endChannelIndex; set => _endChannelIndex = value; }
        public int channelAliasCharEncoding { get => _channelAliasCharEncoding; set => _channelAliasCharEncoding = value; }
        public int channelAliasSize { get => _channelAliasSize; set => _channelAliasSize = value; }
        public int topDisplayChanAliasCharEncoding { get => _topDisplayChanAliasCharEncoding; set => _topDisplayChanAliasCharEncoding = value; }
        public int topDisplayChannelAliasSize { get => _topDisplayChannelAliasSize; set => _topDisplayChannelAliasSize = value; }
        public int chanDataStructureSize { get => _chanDataStructureSize; set => _chanDataStructureSize = value; }
        public int cloneStatus { get => _cloneStatus; set => _cloneStatus = value; }
        public int FCC_Mandate { get => _FCC_Mandate; set => _FCC_Mandate = value; }
        /// <summary>
        /// Stored in its own field, separate from Protect, so the two flags can differ.
        /// </summary>
        public bool CloningToProtectedZone { get => cloningToProtectZone; set => cloningToProtectZone = value; }
        /// <summary>
        /// Backed by a different field from ZoneName, so a name edited here does not change
        /// ZoneName or reach the XML file unless it is copied over.
        /// </summary>
        [XmlIgnore]
        public string ZoneName_UI { get => zoneName_Config; set => zoneName_Config = value; }
        [XmlIgnore]
        public string topZnName_UI { get => topZnName_Config; set => topZnName_Config = value; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call means raising the event with no subscribers does nothing
            // instead of throwing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public partial class SettingsWindow : Window
    {
        private string folderPathSetting;
        public string FolderPathSetting
        {
            get { return folderPathSetting; }
            set { folderPathSetting = value; }
        }

        /// <summary>
        /// Resolved once per window from the running assembly's folder, so the settings file is
        /// always looked for in a Settings subfolder there, whatever the current working directory
        /// is.
        /// </summary>
        private string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Settings\\ToolSettings.xml";

        public SettingsWindow()
        { 
            InitializeComponent();
            // Load runs after InitializeComponent so that folderPathTextBox exists by the time the
            // loaded value is shown.
            Load();
            // A missing or unreadable file leaves the setting null, and this check then leaves the
            // text box as it was created.
            if(!string.IsNullOrEmpty(FolderPathSetting))
            folderPathTextBox.Text = FolderPathSetting;
        }

        private void btnBrowse(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFolderDialog();
            dialog.Multiselect = false;
            dialog.Title = "Select a folder";

            // ShowDialog returns a nullable bool, and only an explicit true applies the choice, so
            // cancelling leaves the current setting untouched.
            bool? result = dialog.ShowDialog();
            if(result == true)
            {
                // The field changes here but nothing is written to disk until a visible window
                // closes and Save runs.
                folderPathSetting = dialog.FolderName;
                folderPathTextBox.Text = folderPathSetting;
            }
        }

        private void Load()
        {
            try
            {
                // A missing file only shows a message; the setting stays at its current value and
                // no file is created.
                if(File.Exists(path))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(path);
                    // SelectSingleNode returns null when the root element is not named "settings",
                    // and the indexer returns null when there is no "savefolder" child; the
                    // NullReferenceException this causes is caught below.
                    XmlNode node = xmlDoc.SelectSingleNode("settings");
                    folderPathSetting = node["savefolder"].InnerText;
                }
                else
                {
                    MessageBox.Show("The settings file cannot be found. Check the Settings folder to see if ToolSettings.xml file exists, and reboot the application if it does not exist.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex) when (ex is NullReferenceException || ex is XmlException)
            {
                // The exception filter catches only null references and XML parse errors, so other
                // failures, such as an IOException while reading, pass up to the caller.
                MessageBox.Show("The settings file is corrupted. Please delete the ToolSettings.xml file found in the Settings folder and reboot the application.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Rewrites the "savefolder" text inside the existing file and keeps the rest of its
        /// content; when the file does not exist, nothing is saved and no message is shown.
        /// </summary>
        private void Save()
        {
            try
            {
                if (File.Exists(path))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(path);
                    XmlNode node = xmlDoc.SelectSingleNode("settings");
                    // Fails with a NullReferenceException, which the catch below turns into a
                    // message, when the file lacks the "settings" root or its "savefolder" child.
                    node["savefolder"].InnerText = folderPathSetting;
                    xmlDoc.Save(path);
                }
            }
            catch
            {
                // This catch has no filter, so any failure during the load, edit or save ends in
                // this message and never reaches the caller.
                MessageBox.Show("The save folder could not be written to the ToolSettings.xml file found in the Settings folder. Check that the file can be written and holds the savefolder setting.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) //override when windows closing
        {
            // Only the shown window saves: the ones made to read the folder (closed at shutdown) keep an old one.
            if (IsVisible)
                Save();
            // Cancelling the close keeps the Window object alive, so the same instance can be
            // shown again later, which WPF does not allow once a window has actually closed.
            Visibility = Visibility.Hidden;
            e.Cancel = true;
        }
    }
}
