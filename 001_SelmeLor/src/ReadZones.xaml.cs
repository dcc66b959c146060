using CommonError.CommsErrors;
using SpecialFeatures.Common;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelmeLor
{
    /// <summary>
    /// Interaction logic for ReadZones.xaml: lists the clonable zones of the radio, reads the
    /// ticked ones and keeps each in its own zone file in the zone folder of the settings.
    /// </summary>
    public partial class ReadZones : Page
    {
        #region Variables

        private QueryClonnableZonesExistReplyData clonableZonesExist;
        private MplBlockInfoData mplBlockInfo;
        private ObservableCollection<ClonableZoneRow> zoneRows = new ObservableCollection<ClonableZoneRow>();
        private string readDeviceSerialNumber;

        #endregion

        #region Properties

        /// <summary>
        /// The serial number of the radio whose zones are listed.
        /// </summary>
        public string ReadDeviceSerialNumber
        {
            get { return readDeviceSerialNumber; }
            set
            {
                readDeviceSerialNumber = value;
                SerialNumber_Label.Content = "Radio serial number: " + value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Lists the clonable zones of the radio.
        /// </summary>
        /// <param name="exists"> The clonable zones reply of the radio.</param>
        /// <param name="info"> The clonable zone list of the radio.</param>
        /// <param name="mpl"> The MPL block of the radio.</param>
        public ReadZones(QueryClonnableZonesExistReplyData exists, QueryCloneInfoReplyData info, MplBlockInfoData mpl)
        {
            InitializeComponent();

            clonableZonesExist = exists;
            mplBlockInfo = mpl;
            foreach (ZoneQueryInfo zoneInfo in info.ZoneInfoList)
            {
                zoneRows.Add(new ClonableZoneRow(zoneInfo));
            }
            Zones_DataGrid.ItemsSource = zoneRows;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A ticked protected zone asks its password; without one it is unticked.
        /// </summary>
        private void Zone_CheckBox_Click(object sender, RoutedEventArgs e)
        {
            ClonableZoneRow row = (ClonableZoneRow)((CheckBox)sender).DataContext;
            if (row.Selected && row.Protected && !AskPassword(row))
            {
                row.Selected = false;
            }
        }

        /// <summary>
        /// Asks the password of a protected zone.
        /// </summary>
        /// <returns> True when a password was given.</returns>
        private bool AskPassword(ClonableZoneRow row)
        {
            PasswordWindow passwordWindow = new PasswordWindow();
            passwordWindow.Owner = Application.Current.MainWindow;
            passwordWindow.ShowDialog();

            if (passwordWindow.PasswordProvided)
            {
                row.Password = passwordWindow.passwordField.Password;
            }
            return passwordWindow.PasswordProvided;
        }

        /// <summary>
        /// Locates and opens the radio and reads the given zones.
        /// </summary>
        /// <returns> The zones read, or null when the radio could not be read (a message says why).</returns>
        private List<Zone> ReadFromRadio(List<ClonableZoneRow> rows)
        {
            List<Zone> zones = new List<Zone>();
            ICommsHandler commsChannel = null;
            string zoneName = "";
            try
            {
                ITorlalioDevice device = ZoneData.OpenRadio(out commsChannel);
                if (!CommonUtility.CheckIfModelIdsMatch(ReadDeviceSerialNumber, device.ReadSerialNumber()))
                {
                    throw new CommonCommunicationsException("The connected radio is not the radio that was read. Please go back and read the radio again.");
                }
                foreach (ClonableZoneRow row in rows)
                {
                    zoneName = row.ZoneName;
                    zones.Add(ZoneData.ReadZone(device, row.ZoneInfo, row.Password, clonableZonesExist, mplBlockInfo));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(zoneName == "" ? ex.Message : "Error reading zone " + zoneName + ": " + ex.Message, "Info!");
                zones = null;
            }
            finally
            {
                if (commsChannel != null && commsChannel.IsOpen)
                {
                    commsChannel.ClosePort();
                }
            }
            return zones;
        }

        /// <summary>
        /// Reads the ticked zones and writes each to its own file in the zone folder.
        /// </summary>
        private void Read_Click(object sender, RoutedEventArgs e)
        {
            List<ClonableZoneRow> rows = zoneRows.Where(row => row.Selected).ToList();
            if (rows.Count == 0)
            {
                MessageBox.Show("Select the zones to read.", "Info!");
                return;
            }

            SettingsWindow settingsWindow = new SettingsWindow();
            string folder = settingsWindow.FolderPathSetting;
            if (!Directory.Exists(folder))
            {
                MessageBox.Show("The file path specified does not exist. Please change the file directory path in the Settings Window.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            List<Zone> zones = ReadFromRadio(rows);
            if (zones != null)
            {
                try
                {
                    string files = "";
                    HashSet<string> filePaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    foreach (Zone zone in zones)
                    {
                        string filePath = ZoneData.FilePath(folder, zone.ZoneName);
                        if (!filePaths.Add(filePath))
                        {
                            // Another zone of this read has the same file name: this one is kept beside it, named with its clonable index too
                            filePath = ZoneData.FilePath(folder, zone.ZoneName + "_" + zone.clonableZoneIndex);
                        }
                        ZoneData.Save(zone, filePath);
                        files += Environment.NewLine + Path.GetFileName(filePath);
                    }
                    MessageBox.Show(zones.Count + " zone(s) saved to " + folder + ":" + files, "Info!");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error saving the zone files: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Reads the selected zone and shows its channels.
        /// </summary>
        private void View_Click(object sender, RoutedEventArgs e)
        {
            ClonableZoneRow row = Zones_DataGrid.SelectedItem as ClonableZoneRow;
            if (row == null)
            {
                MessageBox.Show("Select the zone to view.", "Info!");
                return;
            }
            if (row.Protected && !AskPassword(row))
            {
                return;
            }

            List<Zone> zones = ReadFromRadio(new List<ClonableZoneRow> { row });
            if (zones != null)
            {
                ViewZones viewZones = new ViewZones();
                viewZones.Owner = Application.Current.MainWindow;
                viewZones.Title = zones[0].ZoneName;
                viewZones.LoadData(zones[0].zone_channels);
                viewZones.Show();
            }
        }

        /// <summary>
        /// Returns to the home page.
        /// </summary>
        private void Back_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        #endregion
    }

    /// <summary>
    /// One clonable zone of the radio as the ReadZones list shows it.
    /// </summary>
    public class ClonableZoneRow : INotifyPropertyChanged
    {
        #region Variables

        private ZoneQueryInfo zoneInfo;
        private bool selected;
        private string password = "";

        #endregion

        #region Properties

        public ZoneQueryInfo ZoneInfo { get => zoneInfo; }
        public string ZoneName { get => zoneInfo.ZoneName; }
        public int NumChannels { get => zoneInfo.NumChannels; }
        public bool Protected { get => zoneInfo.ZoneProtectedStatus != 0; }
        public string Password { get => password; set => password = value; }

        /// <summary>
        /// Gets or sets whether the zone is to be read.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    OnPropertyChanged("Selected");
                }
            }
        }

        #endregion

        #region Constructors

        public ClonableZoneRow(ZoneQueryInfo zoneQueryInfo)
        {
            zoneInfo = zoneQueryInfo;
        }

        #endregion

        #region OnPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
