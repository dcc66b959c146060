using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CommonError.CommsErrors;
using SpecialFeatures.Common;
using SpecialFeatures.Common.Comms;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;

namespace SelmeLor
{
    /// <summary>
    /// Interaction logic for CloneZones.xaml: the source zones of the zone folder are dragged onto the
    /// clonable zones of a target radio and cloned to it; a next radio gets the same zones by zone name.
    /// </summary>
    public partial class CloneZones : Page
    {
        #region Variables

        MainWindow mainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;
        private ObservableCollection<Zone> sourceZones = new ObservableCollection<Zone>();
        private ObservableCollection<Zone> targetZones = new ObservableCollection<Zone>();
        private ObservableCollection<Zone> originalZones = new ObservableCollection<Zone>();
        private QueryClonnableZonesExistReplyData clonnableZonesInfoReplyData;
        private MplBlockInfoData mplBlockInfoData;
        private string readDeviceSerialNumber = "";
        private string zonePassword = "";
        private DragAdorner dragAdorner;
        private AdornerLayer adornerLayer;

        #endregion

        #region Properties

        /// <summary>
        /// Serial number of the target radio that was read last.
        /// </summary>
        public string ReadDeviceSerialNumber { get => readDeviceSerialNumber; set => readDeviceSerialNumber = value; }

        #endregion

        /// <summary>
        /// Clone Zones page: source zones, target zones and original target zones.
        /// </summary>
        public CloneZones()
        {
            InitializeComponent();
            targetList.ItemsSource = targetZones;
            originalList.ItemsSource = originalZones;
        }

        /// <summary>
        /// Shows the zones of the zone folder as the source zones.
        /// </summary>
        public void PopulateSourceList(ObservableCollection<Zone> zones)
        {
            sourceZones = zones;
            sourceList.ItemsSource = sourceZones;
        }

        #region Buttons

        /// <summary>
        /// Back to the home page.
        /// </summary>
        private void OnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        /// <summary>
        /// Reads the target radio (serial number, clonable zones, zone list and MPL block) and shows its
        /// clonable zones; the zones dropped on the previous radio are mapped onto it by zone name.
        /// </summary>
        private void OnReadRadio_Click(object sender, RoutedEventArgs e)
        {
            QueryClonnableZonesExistReplyData existReply = null;
            QueryCloneInfoReplyData cloneInfoReply = null;
            MplBlockInfoData mplReply = null;
            string serialNumber = "";
            ICommsHandler commsChannel = null;
            try
            {
                ITorlalioDevice device = ZoneData.OpenRadio(out commsChannel);

                serialNumber = device.ReadSerialNumber();

                existReply = device.QueryClonableZonesExists();
                if (existReply != null && existReply.HasClonableZones)
                {
                    cloneInfoReply = device.QueryClonableZonesInfo(existReply.NumberOfClonableZones);
                    mplReply = device.ReadMplBlockInfo();
                }
                else
                {
                    throw new CommonCommunicationsException("Target radio does not have any clone enabled zones.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Info!");
            }
            finally
            {
                if (commsChannel != null && commsChannel.IsOpen)
                {
                    commsChannel.ClosePort();
                }
            }

            if (cloneInfoReply != null && mplReply != null)
            {
                List<KeyValuePair<string, Zone>> droppedZones = CloneRules.DroppedZones(targetZones, originalZones);

                clonnableZonesInfoReplyData = existReply;
                mplBlockInfoData = mplReply;
                ReadDeviceSerialNumber = serialNumber;
                lblSerialNumber.Content = "Target radio serial number: " + serialNumber;
                zonePassword = "";

                targetZones = CloneRules.BuildTargetZones(existReply, cloneInfoReply);
                originalZones = new ObservableCollection<Zone>(targetZones);
                targetList.ItemsSource = targetZones;
                originalList.ItemsSource = originalZones;

                foreach (KeyValuePair<int, Zone> mappedZone in CloneRules.AutoMap(droppedZones, targetZones))
                {
                    DropZone(mappedZone.Value, mappedZone.Key);
                }
            }
        }

        /// <summary>
        /// Clones the dropped zones and the MPL list to the target radio.
        /// </summary>
        private void OnClone_Click(object sender, RoutedEventArgs e)
        {
            ObservableCollection<Zone> zonesToClone = new ObservableCollection<Zone>(CloneRules.DroppedZones(targetZones, originalZones).Select(droppedZone => droppedZone.Value));
            if (zonesToClone.Count == 0)
            {
                MessageBox.Show("No zones to clone. Please read a target radio and drag and drop source zones onto its target zones.", "Info!");
                return;
            }

            ICommsHandler commsChannel = null;
            try
            {
                // Where the dropped zones carry different MPL lists the user picks one
                List<Zone> mplZones = CloneRules.DistinctMplZones(zonesToClone);
                MPLBlock mplList = mplZones[0].mplList;
                if (mplZones.Count > 1)
                {
                    MPLBlockSelection mplBlockSelection = new MPLBlockSelection();
                    mplBlockSelection.Owner = mainWindow;
                    foreach (Zone zone in mplZones)
                    {
                        mplBlockSelection.mplCombo.Items.Add(zone.ZoneName);
                    }
                    mplBlockSelection.ShowDialog();

                    if (!mplBlockSelection.MPLSelected || mplBlockSelection.mplCombo.SelectedIndex < 0)
                    {
                        return;
                    }
                    mplList = mplZones[mplBlockSelection.mplCombo.SelectedIndex].mplList;
                }

                MplBlockInfoData mplData = CloneRules.MergeMpl(CommonUtility.BuildMPLData(mplList), mplBlockInfoData);
                ZoneInfoAtClonableIndexWriteData[] zoneData = CommonUtility.BuildZoneData(zonesToClone, zonePassword);

                ITorlalioDevice device = ZoneData.OpenRadio(out commsChannel);
                if (!CommonUtility.CheckIfModelIdsMatch(ReadDeviceSerialNumber, device.ReadSerialNumber()))
                {
                    throw new CommonCommunicationsException("The connected radio is not the radio that was read. Please read the target radio before cloning.");
                }
                device.CloneDevice(mplData, zoneData);
                // The radio now holds this MPL list: a next clone without a new read merges into it
                mplBlockInfoData = mplData;

                MessageBox.Show("The zones were cloned to the target radio successfully.", "Info!");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Clone failed: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                if (commsChannel != null && commsChannel.IsOpen)
                {
                    commsChannel.ClosePort();
                }
            }
        }

        #endregion

        #region Drag and drop

        /// <summary>
        /// Shows an icon with the file path on a source zone whose name is repeated in the source list.
        /// </summary>
        private void OnFilePathIcon_Loaded(object sender, RoutedEventArgs e)
        {
            TextBlock icon = (TextBlock)sender;
            Zone zone = (Zone)icon.DataContext;
            if (sourceZones.Count(sourceZone => sourceZone.ZoneName == zone.ZoneName) > 1)
            {
                icon.ToolTip = zone.zoneFilePath;
                icon.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Starts dragging a source zone, drawn with a DragAdorner.
        /// </summary>
        private void OnSourceZone_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed || dragAdorner != null)
            {
                return;
            }

            // The page's adorner layer: the one of the list would clip the adorner to the list
            Grid zoneItem = (Grid)sender;
            adornerLayer = AdornerLayer.GetAdornerLayer(this);
            dragAdorner = new DragAdorner(zoneItem);
            adornerLayer.Add(dragAdorner);

            DragDrop.DoDragDrop(zoneItem, zoneItem.DataContext, DragDropEffects.Copy);

            RemoveDragAdorner();
        }

        /// <summary>
        /// Moves the DragAdorner with the mouse; only a target zone accepts the drop.
        /// </summary>
        private void OnPage_PreviewDragOver(object sender, DragEventArgs e)
        {
            if (dragAdorner != null)
            {
                Point point = e.GetPosition(dragAdorner.AdornedElement);
                dragAdorner.SetPosition(new Point(point.X + dragAdorner.CenterOffset.X, point.Y + dragAdorner.CenterOffset.Y));
            }
            e.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// A target zone accepts a dragged source zone.
        /// </summary>
        private void OnTargetZone_DragOver(object sender, DragEventArgs e)
        {
            e.Effects = e.Data.GetDataPresent(typeof(Zone)) ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// A source zone dropped onto a target zone.
        /// </summary>
        private void OnTargetZone_Drop(object sender, DragEventArgs e)
        {
            RemoveDragAdorner();

            Zone sourceZone = e.Data.GetData(typeof(Zone)) as Zone;
            int position = targetZones.IndexOf((Zone)((Grid)sender).DataContext);
            if (sourceZone != null && position >= 0)
            {
                DropZone(sourceZone, position);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Removes the DragAdorner from its adorner layer.
        /// </summary>
        private void RemoveDragAdorner()
        {
            if (dragAdorner != null)
            {
                adornerLayer.Remove(dragAdorner);
                dragAdorner = null;
            }
        }

        /// <summary>
        /// Puts a source zone onto the target zone at a position of the target list: a protected target zone
        /// asks its password first; a zone that may be out of band for the target radio is either force
        /// allowed or the original target zone is restored.
        /// </summary>
        private void DropZone(Zone sourceZone, int position)
        {
            Zone originalZone = originalZones[position];
            if (originalZone.Protect)
            {
                PasswordWindow passwordWindow = new PasswordWindow();
                passwordWindow.Owner = mainWindow;
                passwordWindow.ShowDialog();
                if (!passwordWindow.PasswordProvided)
                {
                    return;
                }
                zonePassword = passwordWindow.passwordField.Password;
            }

            targetZones[position] = CloneRules.ApplyDrop(sourceZone, originalZone);

            if (!CloneRules.IsInBand(sourceZone.RadioType, CloneRules.BandsOf(clonnableZonesInfoReplyData)))
            {
                MessageBoxResult result = MessageBox.Show("The source zone \"" + sourceZone.ZoneName + "\" may contain channels with out of band frequencies for the target radio.\n\n" +
                    "Yes: force allow the source zone.\nNo: restore the original target zone \"" + originalZone.ZoneName + "\".",
                    "Out of band", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result != MessageBoxResult.Yes)
                {
                    targetZones[position] = originalZone;
                }
            }
        }

        #endregion
    }
}
