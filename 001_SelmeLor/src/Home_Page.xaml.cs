/*
 * Drives the start page: when it is built it makes sure a settings XML file exists beside the
 * executable, and its button handlers lead to the reading, editing, cloning, help and settings
 * screens. Reading a device finds exactly one connected unit and opens a TCP channel to it. Over
 * that channel it asks for the serial number and the clonable zones, then navigates to ReadZones
 * with the replies. Editing and cloning read zone XML files from the folder held by a
 * SettingsWindow and turn each file into a Zone through LoadFile. Only zones with at least one
 * channel are kept. LoadFile replaces the shared doc field and indexes the myResources tables with
 * raw codes from each file to fill a channel's display values.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using CommonError.CommsErrors;
using SpecialFeatures;
using SpecialFeatures.Common;
using SpecialFeatures.Common.Comms;
using SpecialFeatures.Common.Device;
using SpecialFeatures.DeviceDiscovery;
using SpecialFeatures.Protocol;
using System;
using System.Reflection;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Xml.Linq;
using System.Xml.Serialization;
using SpecialFeatures.RcmpMessageData;
using System.Linq;

namespace SelmeLor
{
    /// <summary>
    /// Interaction logic for HomePage.xaml
    /// </summary>
    public partial class HomePage : System.Windows.Controls.Page
    {
        /// <summary>
        /// Lookup tables that LoadFile indexes with the raw codes read from each channel to fill
        /// its display fields.
        /// </summary>
        Resources myResources = new Resources();
        /// <summary>
        /// Taken from the application when the page is built, and every handler navigates through
        /// its MainPage. A main window of another type makes this cast throw, and a null one leaves
        /// the field null.
        /// </summary>
        MainWindow mainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;
        /// <summary>
        /// Path last chosen in the edit file dialog; it is empty when that dialog was cancelled.
        /// </summary>
        private string filepath;
        /// <summary>
        /// Replaced by LoadFile with each parsed zone file, so it only ever holds the most recently
        /// loaded document.
        /// </summary>
        XDocument doc;

        /// <summary>
        /// Creates the settings file if needed before the page is used. Only I/O and permission
        /// failures are caught and reported, so the page still opens without a settings file, while
        /// any other exception escapes the constructor.
        /// </summary>
        public HomePage()
        {
            InitializeComponent();

            doc = new XDocument();
            try
            {
                ValidateXmlSettingFile();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                MessageBox.Show("The settings file could not be created in the Settings folder beside the program. " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes a default settings file when none exists at Settings\ToolSettings.xml under the
        /// executable's folder. An existing file is left untouched and its content is not checked.
        /// The default has a settings root holding a name element and a savefolder element, the
        /// node SettingsWindow reads and rewrites through the XPath //settings//savefolder.
        /// </summary>
        private void ValidateXmlSettingFile()
        {
            // configuration file path and name
            string toolSettingsPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Settings\\ToolSettings.xml";

            if (!File.Exists(toolSettingsPath))
            {
                // Create settings directory if folder does not exist
                Directory.CreateDirectory(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Settings");

                // Create the XML document.
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

                // An empty prefix and namespace give plain, unqualified element names, which the
                // XPath used to read them back expects.
                XmlElement root = doc.CreateElement(string.Empty, "settings", string.Empty);
                doc.AppendChild(root);

                XmlElement daName = doc.CreateElement(string.Empty, "name", string.Empty);
                XmlText nameText = doc.CreateTextNode("TELVIRIX Zone Cloning Tool");
                daName.AppendChild(nameText);
                root.AppendChild(daName);

                XmlElement folder = doc.CreateElement(string.Empty, "savefolder", string.Empty);
                // The default save folder is the executable's own directory.
                XmlText folderText = doc.CreateTextNode(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                folder.AppendChild(folderText);
                root.AppendChild(folder);


                doc.Save(toolSettingsPath);
            }
        }

        /// <summary>
        /// Reads clone data from a connected device. The settings folder must be set and must exist
        /// before anything is tried; a missing folder only shows an error. Discovery, the TCP
        /// session and the queries all run inside one outer try, so every failure ends as a message
        /// box and the page stays where it is. Navigation to ReadZones happens only when all three
        /// replies were collected.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            SettingsWindow settingsWindow = new SettingsWindow();
            // An empty folder setting ends the click silently, with no message.
            if (!string.IsNullOrEmpty(settingsWindow.FolderPathSetting))
            {
                if (Directory.Exists(settingsWindow.FolderPathSetting))
                {
                    // These stay null unless the device exchange gets far enough; the check after
                    // the try uses them to decide whether to navigate.
                    QueryClonnableZonesExistReplyData clonnableZonesInfoReplyData = null;
                    SpecialFeatures.Protocol.QueryCloneInfoReplyData queryCloneInfoReplyData = null;
                    MplBlockInfoData mplBlockInfoData = null;
                    DeviceInfo connectedDeviceInfo = null;
                    // Starts empty and is only set from ReadSerialNumber inside the session.
                    string readSerialNum = "";
                    try
                    {
                        IDeviceLocator deviceLocator = new DeviceLocator();
                        // A null result means no device was found and is reported as a connection
                        // error in the else branch below.
                        connectedDeviceInfo = deviceLocator.GetConnectedDeviceInfo();

                        if (connectedDeviceInfo != null)
                        {
                            // Exactly one device is required: zero, or two or more, each throw a
                            // CommonCommunicationsException whose message the outer catch shows.
                            int numConnectedTorlalioDevs = deviceLocator.ConnectedTorlalioDevices.Count;
                            switch (numConnectedTorlalioDevs)
                            {
                                case 0:
                                    {
                                        throw new CommonCommunicationsException("Error detecting a connected device.");
                                    }
                                case 1:
                                    {
                                        // One we found a device to talk to, start communicating:
                                        ICommsHandler commsChannel = new TcpClientCommHandler(IPAddress.Parse(connectedDeviceInfo.IPAddress), 8002, 2000);
                                        try
                                        {
                                            // Opens the TCP channel to the discovered device's IP
                                            // address on port 8002. The calls that follow run in
                                            // order over this one channel: serial number,
                                            // clonable-zone existence, zone info, then MPL block
                                            // info.
                                            commsChannel.OpenPort();

                                            // The device object wraps the open channel: requests
                                            // pass through RcmpMessageExecutor and SequenceManager
                                            // on the same commsChannel that is also passed in
                                            // directly.
                                            ITorlalioDevice device = new TorlalioDevice(new SequenceManager(new RcmpMessageExecutor(commsChannel)), commsChannel, connectedDeviceInfo);

                                            readSerialNum = device.ReadSerialNumber();

                                            // Zone info and MPL block info are queried only when
                                            // the device reports clonable zones, and the zone
                                            // count from this reply is passed to the info query.
                                            clonnableZonesInfoReplyData = device.QueryClonableZonesExists();
                                            if (clonnableZonesInfoReplyData != null && clonnableZonesInfoReplyData.HasClonableZones)
                                            {
                                                queryCloneInfoReplyData = device.QueryClonableZonesInfo(clonnableZonesInfoReplyData.NumberOfClonableZones);
                                                mplBlockInfoData = device.ReadMplBlockInfo();
                                            }
                                            else
                                            {
                                                if (commsChannel.IsOpen)
                                                {
                                                    commsChannel.ClosePort();
                                                }

                                                // Without clonable zones the port is closed and an
                                                // exception is raised. The catch just below shows
                                                // its message, so the outer catch never sees it, and
                                                // queryCloneInfoReplyData and mplBlockInfoData stay
                                                // null, which blocks navigation.
                                                throw new CommonCommunicationsException("Target radio does not have any clone enabled zones.");
                                            }

                                            // The port is closed here on success and again in
                                            // finally, so a failure in any query still releases
                                            // it. The IsOpen checks keep ClosePort from running on
                                            // a channel already closed.
                                            if (commsChannel.IsOpen)
                                            {
                                                commsChannel.ClosePort();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Failures after the channel is created are shown here
                                            // and swallowed. Execution then falls through to break
                                            // and the navigation check, which finds the data
                                            // missing.
                                            MessageBox.Show(ex.Message, "Info!");
                                        }
                                        finally
                                        {
                                            if (commsChannel.IsOpen)
                                            {
                                                commsChannel.ClosePort();
                                            }
                                        }

                                        break;
                                    }
                                default:
                                    {
                                        throw new CommonCommunicationsException("Multiple devices detected. Only one connected device is supported.");
                                    }
                            }

                        }
                        else
                        {
                            throw new CommonCommunicationsException("Error connecting to device.");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches the discovery exceptions thrown above and any failure from the
                        // locator itself.
                        MessageBox.Show(ex.Message, "Info!");
                    }

                    // Navigation needs all three replies. For example, a device that reports
                    // clonable zones but whose MPL read failed leaves mplBlockInfoData null, so
                    // nothing follows the error box.
                    if (clonnableZonesInfoReplyData != null && clonnableZonesInfoReplyData.HasClonableZones && queryCloneInfoReplyData != null && mplBlockInfoData != null)
                    {
                        ReadZones readZone = new ReadZones(clonnableZonesInfoReplyData, queryCloneInfoReplyData, mplBlockInfoData);
                        readZone.ReadDeviceSerialNumber = readSerialNum;
                        mainWindow.MainPage.NavigationService.Navigate(readZone);
                    }
                }
                else
                {
                    MessageBox.Show("The file path specified does not exist. Please change the file directory path in the Settings Window.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Parses one zone XML string into a Zone and returns it as object, which callers cast to
        /// Zone. Any exception while parsing is caught and turned into a new Zone carrying nothing
        /// from the file. Examples are a required element that is missing, whose .Value on null
        /// throws, or a number or boolean that will not parse. Callers treat a Zone without
        /// channels as unusable. The parsed document also replaces the doc field.
        /// </summary>
        private object LoadFile(string xmlString, string file_path)
        {
            List<Channel> chans = new List<Channel>();

            try
            {
                doc = XDocument.Load(new StringReader(xmlString));
                var root = doc.Root;

                Zone zone = new Zone();
                if (root != null)
                {
                    zone.zoneFilePath = file_path;

                    // The string cast yields null for a missing ZoneName. The int casts and .Value
                    // reads throw on a missing element, which ends in the catch at the bottom.
                    zone.ZoneName = (string)root.Element("ZoneName");
                    // Convert.ToBoolean accepts only "True" or "False" in any letter case,
                    // allowing surrounding white space; anything else throws FormatException. The
                    // same holds for every flag read below.
                    zone.Protect = Convert.ToBoolean(root.Element("Protect").Value);
                    zone.zoneAliasLength = (int)root.Element("zoneAliasLength");
                    zone.FCC_Mandate = int.Parse(root.Element("FCC_Mandate").Value);
                    zone.DigitalAnalogSupport = (int)root.Element("DigitalAnalogSupport");
                    zone.cloneStatus = int.Parse(root.Element("cloneStatus").Value);
                    zone.topZnName = root.Element("topZnName").Value;
                    zone.TopZoneDisplayMaxLength = (int)root.Element("TopZoneDisplayMaxLength");
                    zone.topDisplayZoneAliasSize = int.Parse(root.Element("topDisplayZoneAliasSize").Value);
                    zone.clonableZoneIndex = int.Parse(root.Element("clonableZoneIndex").Value);
                    zone.numberOfChannels = int.Parse(root.Element("numberOfChannels").Value);
                    zone.fppEnabled = int.Parse(root.Element("fppEnabled").Value);
                    zone.dynamicZoneEnabled = int.Parse(root.Element("dynamicZoneEnabled").Value);
                    zone.zoneAliasCharEncoding = int.Parse(root.Element("zoneAliasCharEncoding").Value);
                    zone.topDisplayZoneAliasCharEncoding = int.Parse(root.Element("topDisplayZoneAliasCharEncoding").Value);
                    zone.startChannelIndex = int.Parse(root.Element("startChannelIndex").Value);
                    zone.endChannelIndex = int.Parse(root.Element("endChannelIndex").Value);
                    zone.channelAliasCharEncoding = int.Parse(root.Element("channelAliasCharEncoding").Value);
                    zone.channelAliasSize = int.Parse(root.Element("channelAliasSize").Value);
                    zone.topDisplayChanAliasCharEncoding = int.Parse(root.Element("topDisplayChanAliasCharEncoding").Value);
                    zone.topDisplayChannelAliasSize = int.Parse(root.Element("topDisplayChannelAliasSize").Value);
                    zone.chanDataStructureSize = int.Parse(root.Element("chanDataStructureSize").Value);

                    zone.ZoneName_UI = zone.ZoneName;
                    zone.topZnName_UI = zone.topZnName;

                    // RadioType is optional: when the element is absent the Zone keeps its default
                    // RadioType. When it is present, all seven band flags must exist and parse.
                    XElement radioTypeElement = root.Element("RadioType");
                    if (radioTypeElement != null)
                    {

                        RadioType radio = new RadioType
                        {
                            VHF = Convert.ToBoolean(radioTypeElement.Element("VHF").Value),
                            UHF = Convert.ToBoolean(radioTypeElement.Element("UHF").Value),
                            UHF2 = Convert.ToBoolean(radioTypeElement.Element("UHF2").Value),
                            Extended_UHF = Convert.ToBoolean(radioTypeElement.Element("Extended_UHF").Value),
                            seven_by_eightHundred = Convert.ToBoolean(radioTypeElement.Element("seven_by_eightHundred").Value),
                            eight_by_nineHundred = Convert.ToBoolean(radioTypeElement.Element("eight_by_nineHundred").Value),
                            nineHundred = Convert.ToBoolean(radioTypeElement.Element("nineHundred").Value)
                        };

                        zone.RadioType = radio;
                    }

                    // MPL
                    var mplList = root.Element("mplList");

                    // mplList is also optional. When it is present, its five header values and
                    // every child of each MplEntry must exist, since one missing child fails the
                    // whole file.
                    if (mplList != null)
                    {
                        MPLBlock mplBlock = new MPLBlock();
                        mplBlock.mplAliasCharEncoding = int.Parse(mplList.Element("mplAliasCharEncoding").Value);
                        mplBlock.mplAliasSize = int.Parse(mplList.Element("mplAliasSize").Value);
                        // ushort.Parse throws on negative values or anything above 65535, which
                        // also ends in the catch.
                        mplBlock.mplDataStructureSize = ushort.Parse(mplList.Element("mplDataStructureSize").Value);
                        mplBlock.numberOfMplEntries = ushort.Parse(mplList.Element("numberOfMplEntries").Value);
                        mplBlock.mplPresetIndex = int.Parse(mplList.Element("mplPresetIndex").Value);

                        // Descendants finds MplEntry elements at any depth under mplList in
                        // document order, and each one is appended to mplEntryArray, so entry
                        // order follows the file.
                        foreach (var entryElement in mplList.Descendants("MplEntry"))
                        {
                            if (entryElement != null)
                            {
                                MPLBlock.MplEntry mplEnteries = new MPLBlock.MplEntry();

                                mplEnteries.mplAlias = entryElement.Element("mplAlias").Value;
                                mplEnteries.rxTaSquelchType = int.Parse(entryElement.Element("rxTaSquelchType").Value);
                                mplEnteries.rxTaPLCode = int.Parse(entryElement.Element("rxTaPLCode").Value);
                                mplEnteries.rxTaDPLCode = int.Parse(entryElement.Element("rxTaDPLCode").Value);
                                mplEnteries.rxTaDPLInvert = Convert.ToBoolean(entryElement.Element("rxTaDPLInvert").Value);
                                mplEnteries.txSquelchType = int.Parse(entryElement.Element("txSquelchType").Value);
                                mplEnteries.txPLCode = int.Parse(entryElement.Element("txPLCode").Value);
                                mplEnteries.txDPLCode = int.Parse(entryElement.Element("txDPLCode").Value);
                                mplEnteries.txDPLInvert = Convert.ToBoolean(entryElement.Element("txDPLInvert").Value);
                                mplEnteries.directSquelchType = int.Parse(entryElement.Element("directSquelchType").Value);
                                mplEnteries.directPLCode = int.Parse(entryElement.Element("directPLCode").Value);
                                mplEnteries.directDPLCode = int.Parse(entryElement.Element("directDPLCode").Value);
                                mplEnteries.directDPLInvert = Convert.ToBoolean(entryElement.Element("directDPLInvert").Value);

                                mplBlock.mplEntryArray.Add(mplEnteries);
                            }
                        }

                        zone.mplList = mplBlock;
                    }

                    // Channels are collected from Channel elements anywhere under the root, in
                    // document order, into the local list that becomes zone_channels. A file with
                    // none yields an empty list, and the callers then reject the zone.
                    foreach (var channelElement in root.Descendants("Channel"))
                    {
                        if (channelElement != null)
                        {                        
                            // Name, number and top name are required for every channel.
                            Channel chan = new Channel
                            {
                                channelName = channelElement.Element("channelName").Value,
                                channelNumber = ushort.Parse(channelElement.Element("channelNumber").Value),
                                topChName = channelElement.Element("topChName").Value
                            };


                            // Without a Conventional_Personality element the channel keeps only
                            // its three basic values, and none of the display fields below are
                            // set.
                            XElement conventionalPersonalityElement = channelElement.Element("Conventional_Personality");
                            if (conventionalPersonalityElement != null)
                            {
                                chan.Conventional_Personality.rxSignalingType = int.Parse(conventionalPersonalityElement.Element("rxSignalingType").Value);
                                chan.Conventional_Personality.txSignalingType = int.Parse(conventionalPersonalityElement.Element("txSignalingType").Value);
                                chan.Conventional_Personality.txDeviationChanSpacing = int.Parse(conventionalPersonalityElement.Element("txDeviationChanSpacing").Value);
                                chan.Conventional_Personality.txNetworkID = ushort.Parse(conventionalPersonalityElement.Element("txNetworkID").Value);
                                chan.Conventional_Personality.rxNetworkID = ushort.Parse(conventionalPersonalityElement.Element("rxNetworkID").Value);
                                chan.Conventional_Personality.rxTaPLCode = int.Parse(conventionalPersonalityElement.Element("rxTaPLCode").Value);
                                chan.Conventional_Personality.txPLCode = int.Parse(conventionalPersonalityElement.Element("txPLCode").Value);
                                chan.Conventional_Personality.rxTaDPLCode = int.Parse(conventionalPersonalityElement.Element("rxTaDPLCode").Value);
                                chan.Conventional_Personality.txDPLCode = int.Parse(conventionalPersonalityElement.Element("txDPLCode").Value);
                                chan.Conventional_Personality.rxTaDPLInvert = Convert.ToBoolean(conventionalPersonalityElement.Element("rxTaDPLInvert").Value);
                                chan.Conventional_Personality.txDPLInvert = Convert.ToBoolean(conventionalPersonalityElement.Element("txDPLInvert").Value);
                                chan.Conventional_Personality.rxTaSquelchType = int.Parse(conventionalPersonalityElement.Element("rxTaSquelchType").Value);
                                chan.Conventional_Personality.txSquelchType = int.Parse(conventionalPersonalityElement.Element("txSquelchType").Value);
                                chan.Conventional_Personality.txFrequency = int.Parse(conventionalPersonalityElement.Element("txFrequency").Value);
                                chan.Conventional_Personality.rxFrequency = int.Parse(conventionalPersonalityElement.Element("rxFrequency").Value);
                                chan.Conventional_Personality.digitalModulator = int.Parse(conventionalPersonalityElement.Element("digitalModulator").Value);
                                chan.Conventional_Personality.taMode = Convert.ToBoolean(conventionalPersonalityElement.Element("taMode").Value);
                                chan.Conventional_Personality.directFrequency = int.Parse(conventionalPersonalityElement.Element("directFrequency").Value);

                                // Each direct value read from the file is kept only when it
                                // already equals its receive counterpart; otherwise it is
                                // replaced. After this block directFrequency equals rxFrequency,
                                // directNetworkID equals rxNetworkID, directPLCode equals
                                // rxTaPLCode, directDPLCode equals rxTaDPLCode, directDPLInvert
                                // equals rxTaDPLInvert, and directSquelchType equals
                                // rxTaSquelchType. For example, rxFrequency 30000000 with
                                // directFrequency 29000000 loads as directFrequency 30000000. The
                                // direct values are still parsed, so a malformed one still fails
                                // the file.
                                if (chan.Conventional_Personality.directFrequency != chan.Conventional_Personality.rxFrequency)
                                {
                                    chan.Conventional_Personality.directFrequency = chan.Conventional_Personality.rxFrequency;
                                }
                                chan.Conventional_Personality.directNetworkID = ushort.Parse(conventionalPersonalityElement.Element("directNetworkID").Value);
                                if (chan.Conventional_Personality.directNetworkID != chan.Conventional_Personality.rxNetworkID)
                                {
                                    chan.Conventional_Personality.directNetworkID = chan.Conventional_Personality.rxNetworkID;
                                }
                                chan.Conventional_Personality.directPLCode = int.Parse(conventionalPersonalityElement.Element("directPLCode").Value);
                                if (chan.Conventional_Personality.directPLCode != chan.Conventional_Personality.rxTaPLCode)
                                {
                                    chan.Conventional_Personality.directPLCode = chan.Conventional_Personality.rxTaPLCode;
                                }
                                chan.Conventional_Personality.directDPLCode = int.Parse(conventionalPersonalityElement.Element("directDPLCode").Value);
                                if (chan.Conventional_Personality.directDPLCode != chan.Conventional_Personality.rxTaDPLCode)
                                {
                                    chan.Conventional_Personality.directDPLCode = chan.Conventional_Personality.rxTaDPLCode;
                                }
                                chan.Conventional_Personality.directDPLInvert = Convert.ToBoolean(conventionalPersonalityElement.Element("directDPLInvert").Value);
                                if (chan.Conventional_Personality.directDPLInvert != chan.Conventional_Personality.rxTaDPLInvert)
                                {
                                    chan.Conventional_Personality.directDPLInvert = chan.Conventional_Personality.rxTaDPLInvert;
                                }
                                chan.Conventional_Personality.userSelectablePLType = ushort.Parse(conventionalPersonalityElement.Element("userSelectablePLType").Value);
                                chan.Conventional_Personality.rxUnmuteRule = int.Parse(conventionalPersonalityElement.Element("rxUnmuteRule").Value);
                                chan.Conventional_Personality.userSelectableDirectMode = Convert.ToBoolean(conventionalPersonalityElement.Element("userSelectableDirectMode").Value);
                                chan.Conventional_Personality.txMode = int.Parse(conventionalPersonalityElement.Element("txMode").Value);
                                chan.Conventional_Personality.directSquelchType = int.Parse(conventionalPersonalityElement.Element("directSquelchType").Value);
                                if (chan.Conventional_Personality.directSquelchType != chan.Conventional_Personality.rxTaSquelchType)
                                {
                                    chan.Conventional_Personality.directSquelchType = chan.Conventional_Personality.rxTaSquelchType;
                                }

                                chan.Conventional_Personality.plDeviation = ushort.Parse(conventionalPersonalityElement.Element("plDeviation").Value);

                                // A code of 0 in any of the six PL and DPL fields is raised to 1
                                // before the lookups below. For example, rxTaPLCode 0 becomes 1,
                                // and Rx_TA_PL_Code is then read from rxPLIndexToCodes[1]. The
                                // direct codes were already copied from the receive codes above
                                // and are raised the same way.
                                if (chan.Conventional_Personality.rxTaPLCode == 0)
                                {
                                    chan.Conventional_Personality.rxTaPLCode = 1;
                                }

                                if (chan.Conventional_Personality.txPLCode == 0)
                                {
                                    chan.Conventional_Personality.txPLCode = 1;
                                }

                                if (chan.Conventional_Personality.rxTaDPLCode == 0)
                                {
                                    chan.Conventional_Personality.rxTaDPLCode = 1;
                                }

                                if (chan.Conventional_Personality.txDPLCode == 0)
                                {
                                    chan.Conventional_Personality.txDPLCode = 1;
                                }

                                if (chan.Conventional_Personality.directPLCode == 0)
                                {
                                    chan.Conventional_Personality.directPLCode = 1;
                                }

                                if (chan.Conventional_Personality.directDPLCode == 0)
                                {
                                    chan.Conventional_Personality.directDPLCode = 1;
                                }
                                chan.channelName_UI = chan.channelName;
                                chan.topChName_UI = chan.topChName;

                                // Display values come from myResources lookups keyed by the raw
                                // codes. The transmit voice signal type is keyed by txMode, and
                                // both deviation and bandwidth are keyed by
                                // txDeviationChanSpacing.
                                chan.Conventional_Personality.RxVoiceSignalType_UI = myResources.rxSignalingIndexToType[chan.Conventional_Personality.rxSignalingType];
                                chan.Conventional_Personality.TxVoiceSignalType_UI = myResources.txSignalingIndexToType[chan.Conventional_Personality.txMode];
                                chan.Conventional_Personality.Dev = myResources.txDeviation[chan.Conventional_Personality.txDeviationChanSpacing];
                                chan.Conventional_Personality.BW = myResources.channelSpacing[chan.Conventional_Personality.txDeviationChanSpacing];
                                chan.Conventional_Personality.TX_NAC_Decimal = chan.Conventional_Personality.txNetworkID.ToString();
                                // Network IDs are shown in decimal and in upper-case hexadecimal
                                // without padding; for example, 659 gives "659" and "293".
                                chan.Conventional_Personality.TX_NAC_Hex = chan.Conventional_Personality.txNetworkID.ToString("X");
                                chan.Conventional_Personality.RX_TA_NAC_Decimal = chan.Conventional_Personality.rxNetworkID.ToString();
                                chan.Conventional_Personality.RX_TA_NAC_Hex = chan.Conventional_Personality.rxNetworkID.ToString("X");
                                chan.Conventional_Personality.RX_TA_PL_Code = myResources.rxPLIndexToCodes[chan.Conventional_Personality.rxTaPLCode];
                                // The PL frequency is a second lookup keyed by the code that the
                                // index lookup returned, so both tables must agree on the codes
                                // they use. The transmit side works the same way.
                                chan.Conventional_Personality.Rx_TA_PL_Freq = myResources.rxPLCodesToFreqs[chan.Conventional_Personality.RX_TA_PL_Code];
                                chan.Conventional_Personality.Tx_PL_Code = myResources.txPLIndexToCodes[chan.Conventional_Personality.txPLCode];
                                chan.Conventional_Personality.TX_PL_Freq = myResources.txPLCodesToFreqs[chan.Conventional_Personality.Tx_PL_Code];
                                chan.Conventional_Personality.RX_TA_DPL_Code = myResources.rxDPLIndexToCodes[chan.Conventional_Personality.rxTaDPLCode];
                                chan.Conventional_Personality.TX_DPL_Code = myResources.txDPLIndexToCodes[chan.Conventional_Personality.txDPLCode];
                                chan.Conventional_Personality.Rx_TA_DPL_Invert = chan.Conventional_Personality.rxTaDPLInvert;
                                chan.Conventional_Personality.Tx_DPL_Invert = chan.Conventional_Personality.txDPLInvert;
                                chan.Conventional_Personality.Rx_TA_Squelch_Type = myResources.rxTASquelchTypeList[chan.Conventional_Personality.rxTaSquelchType];
                                chan.Conventional_Personality.Tx_Squelch_Type = myResources.txSquelchTypeList[chan.Conventional_Personality.txSquelchType];
                                chan.Conventional_Personality.Direct_Talkaround = chan.Conventional_Personality.userSelectableDirectMode;
                                chan.Conventional_Personality.Digital_Modulator = myResources.digitalModulatorList[chan.Conventional_Personality.digitalModulator];
                                chan.Conventional_Personality.Direct_DPL_Invert = chan.Conventional_Personality.directDPLInvert;
                                chan.Conventional_Personality.MPL_Enabled = myResources.mplEnabledList[chan.Conventional_Personality.userSelectablePLType];

                                // Every edit-control flag is switched on for each loaded channel,
                                // whatever values were read.
                                chan.Conventional_Personality.TxVoiceSignalType_Enabled = true;
                                chan.Conventional_Personality.RxVoiceSignalType_Enabled = true;

                                chan.Conventional_Personality.IsDev_Enabled = true;
                                chan.Conventional_Personality.IsDev_option1_Enabled = true;
                                chan.Conventional_Personality.IsDev_option2_Enabled = true;
                                chan.Conventional_Personality.IsDev_option3_Enabled = true;

                                chan.Conventional_Personality.IsBW_option1_Enabled = true;
                                chan.Conventional_Personality.IsBW_option2_Enabled = true;
                                chan.Conventional_Personality.IsBW_option3_Enabled = true;
                                chan.Conventional_Personality.IsBW_Enabled = true;

                                chan.Conventional_Personality.IsRxNAC_Enabled = true;
                                chan.Conventional_Personality.IsDirectTalkAround_Enabled = true;
                                chan.Conventional_Personality.IsTxNAC_Enabled = true;

                                chan.Conventional_Personality.RxTASquelchType_Enabled = true;
                                chan.Conventional_Personality.TxSquelchType_Enabled = true;
                                chan.Conventional_Personality.RxDPLInvert_Enabled = true;
                                chan.Conventional_Personality.TxDPLInvert_Enabled = true;

                                // The stored value is multiplied by 5 in int arithmetic and then
                                // divided by 1000000.0. For example, 30000000 becomes 150000000
                                // and is shown as "150.00000". "F5" formats with the current
                                // culture, so the decimal separator follows the system settings.
                                double RxTA_Frequency = (chan.Conventional_Personality.rxFrequency * 5) / 1000000.0;
                                chan.Conventional_Personality.Rx_TA_Freq = RxTA_Frequency.ToString("F5");
                                double TxFrequency = (chan.Conventional_Personality.txFrequency * 5) / 1000000.0;
                                chan.Conventional_Personality.TxFreq = TxFrequency.ToString("F5");
                            }
                            chans.Add(chan);
                        }
                    }

                    zone.zone_channels = chans;
                }

                // Returns the filled Zone; zone_channels is only assigned inside the root check.
                return zone;
            }
            catch (Exception)
            {
                // Every parsing failure ends here with no detail kept. The edit handler then
                // reports missing data, and the clone handler skips the file.
                Zone zone = new Zone();
                return zone;
            }
        }
        /// <summary>
        /// Lets the user pick one zone file, starting in the settings folder, and opens it in
        /// EditZone when it parses with at least one channel. The chosen path is kept in the
        /// filepath field and handed to EditZone.
        /// </summary>
        private void Edit_Data_button_Click(object sender, RoutedEventArgs e)
        {
            SettingsWindow settingsWindow = new SettingsWindow();
            if (!string.IsNullOrEmpty(settingsWindow.FolderPathSetting))
            {
                if (Directory.Exists(settingsWindow.FolderPathSetting))
                {
                    OpenFileDialog FileDialog = new OpenFileDialog();
                    FileDialog.InitialDirectory = settingsWindow.FolderPathSetting;
                    FileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
                    // The dialog result is not checked. A cancelled dialog leaves FileName empty,
                    // which the test below treats as nothing chosen.
                    FileDialog.ShowDialog();
                    filepath = FileDialog.FileName;

                    if (filepath != "")
                    {
                        File_Operations file = new File_Operations();
                        string xmlContent;
                        try
                        {
                            // Only I/O and permission errors from reading are caught here; parse
                            // errors are absorbed inside LoadFile.
                            xmlContent = file.Text_Read(filepath);
                        }
                        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                        {
                            MessageBox.Show("The zone file could not be read. " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                        Zone zone_data = (Zone)LoadFile(xmlContent, filepath);

                        // A zone with no channels is reported as missing data rather than opened.
                        if (zone_data.zone_channels.Count > 0)
                        {
                            // EditZone gets the path at construction and the parsed data through
                            // LoadData, both before navigation.
                            EditZone editZone = new EditZone(filepath);
                            editZone.LoadData(zone_data);
                            mainWindow.MainPage.NavigationService.Navigate(editZone);
                        }
                        else
                        {
                            MessageBox.Show("Missing data in XML file", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("The file path specified does not exist. Please change the file directory path in the Settings Window.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Loads every zone file directly in the settings folder and opens CloneZones with those
        /// that have channels. Files that parse to no channels are skipped silently. A read failure
        /// on any file, or any other exception, stops the whole scan and shows one generic error.
        /// </summary>
        private void Cloned_zones_button_Click(object sender, RoutedEventArgs e)
        {
            SettingsWindow settingsWindow = new SettingsWindow();
            CloneZones cloneZones = new CloneZones();
            System.Collections.ObjectModel.ObservableCollection<Zone> sourceZones = new System.Collections.ObjectModel.ObservableCollection<Zone>();
            try
            {
                string ext = "*.xml";
                // This local path shadows the filepath field, which this handler leaves unchanged.
                string filepath = settingsWindow.FolderPathSetting;

                // An empty folder setting ends the click without any message.
                if (!string.IsNullOrEmpty(filepath))
                {
                    if (Directory.Exists(settingsWindow.FolderPathSetting))
                    {
                        // Only the top folder is searched. With a three-letter extension in the
                        // pattern, Windows also matches longer extensions that begin with .xml.
                        string[] files = Directory.GetFiles(filepath, ext);

                        foreach (string file in files)
                        {
                            File_Operations file_ops = new File_Operations();

                            // Each file is read whole and parsed through LoadFile, and its path is
                            // stored on the resulting Zone.
                            string xmlContent = file_ops.Text_Read(file.ToString());
                            Zone zone_data = (Zone)LoadFile(xmlContent, file);

                            if (zone_data.zone_channels.Count > 0)
                            {
                                sourceZones.Add(zone_data);
                            }
                        }

                        if (sourceZones.Count > 0)
                        {
                            // The zones are handed over before navigation, in the order
                            // Directory.GetFiles returned the files, which is not guaranteed to be
                            // sorted.
                            cloneZones.PopulateSourceList(sourceZones);
                            mainWindow.MainPage.NavigationService.Navigate(cloneZones);
                        }
                        else
                        {
                            MessageBox.Show("No Source Zones found. Please check the source file directory specified in the Settings Window.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show("The file path specified does not exist. Please change the file directory path in the Settings Window.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception)
            {
                // The message covers every failure in the scan, including a file that could not be
                // read.
                MessageBox.Show("Error retrieving zones. Please verify the settings file is not corrupted and a valid file directory path is specified.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }

        /// <summary>
        /// Keeps a single help window: an open one is restored if minimized and then focused,
        /// otherwise a new one is shown. SingleOrDefault throws if more than one HelpWindow is
        /// open; this handler only creates one when none exists.
        /// </summary>
        private void Help_Click(object sender, RoutedEventArgs e)
        {
            HelpWindow oWin = (from HelpWindow ow in System.Windows.Application.Current.Windows.OfType<HelpWindow>()
                               select ow).SingleOrDefault();

            if (oWin != null)
            {
                if (oWin.WindowState == System.Windows.WindowState.Minimized)
                {
                    oWin.WindowState = System.Windows.WindowState.Normal;
                }
                oWin.Focus();
            }
            else
            {

                HelpWindow helpWindow = new HelpWindow();
                // An owned window stays above its owner, minimizes with it and closes with it.
                helpWindow.Owner = System.Windows.Application.Current.MainWindow;
                helpWindow.Show();
            }
        }
        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            // One settings window: the one shown before (perhaps hidden behind this one) is shown again.
            SettingsWindow oWin = System.Windows.Application.Current.Windows.OfType<SettingsWindow>().FirstOrDefault(w => w.IsLoaded) ?? new SettingsWindow();

            // The window is shown only when its folder setting is non-empty; otherwise the click
            // does nothing, and a newly created window is never shown.
            if (!string.IsNullOrEmpty(oWin.FolderPathSetting))
            {
                // It is centred and activated so it comes to the front even if it was already open
                // behind the main window.
                oWin.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                oWin.Show();
                oWin.Activate();
            }
        }
    }
}
