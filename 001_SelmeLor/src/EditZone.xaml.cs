using Microsoft.Win32;
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SelmeLor
{
    /// <summary>
    /// Interaction logic for EditZone.xaml: the editable fields of one zone file, the zone's names and a table
    /// of its channels. The edit rules are EditZoneRules'; this page shows them and saves the file.
    /// </summary>
    public partial class EditZone : System.Windows.Controls.Page
    {
        #region Variables

        private string filepath;
        private Zone zone;
        private bool _isSaved;
        private bool _changed;
        private bool applyingRules;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the zone was saved since its last edit.
        /// </summary>
        public bool isSaved { get => _isSaved; set => _isSaved = value; }

        /// <summary>
        /// Gets or sets whether the zone was edited.
        /// </summary>
        public bool changed { get => _changed; set => _changed = value; }

        #endregion

        #region Constructors

        public EditZone(string filepath)
        {
            InitializeComponent();
            this.filepath = filepath;
            // The frame's own Back (Alt+Left, the mouse's Back button) asks to save first, as the Back button does.
            CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.NavigationCommands.BrowseBack, OnBack_Button));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows a zone read by HomePage.LoadFile, with the edit constraints of each channel set.
        /// </summary>
        public void LoadData(Zone zone)
        {
            this.zone = zone;
            DataContext = zone;
            foreach (Channel channel in zone.zone_channels)
            {
                Channel row = channel;
                EditZoneRules.ApplyConstraints(zone, row);
                row.Conventional_Personality.PropertyChanged += (sender, e) => OnPersonalityChanged(row, e.PropertyName);
            }
            ChannelGrid.ItemsSource = zone.zone_channels;
        }

        /// <summary>
        /// A field of a channel changed: the fields that go with it and the constraints follow.
        /// </summary>
        private void OnPersonalityChanged(Channel channel, string propertyName)
        {
            if (applyingRules)
            {
                return;
            }
            applyingRules = true;
            try
            {
                EditZoneRules.OnFieldChanged(zone, channel, propertyName);
            }
            finally
            {
                applyingRules = false;
            }
        }

        private void SetChanged()
        {
            changed = true;
            isSaved = false;
        }

        /// <summary>
        /// A combo box or check box of the table was changed by the user.
        /// </summary>
        private void OnSourceUpdated(object sender, DataTransferEventArgs e)
        {
            SetChanged();
        }

        /// <summary>
        /// A typed name, frequency or NAC is taken when it leaves its box, or refused with a message.
        /// </summary>
        private void OnText_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox box = (TextBox)sender;
            BindingExpression binding = box.GetBindingExpression(TextBox.TextProperty);
            if (binding == null || !binding.IsDirty)
            {
                return;
            }

            Channel channel = box.DataContext as Channel;
            string message;
            if (EditZoneRules.ValidateEdit(zone, channel?.Conventional_Personality, binding.ResolvedSourcePropertyName, box.Text, out message))
            {
                binding.UpdateSource();
                SetChanged();
            }
            else
            {
                MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                binding.UpdateTarget();
            }
        }

        /// <summary>
        /// Saves the zone: overwrites its file (Yes) or writes a new file (No).
        /// </summary>
        public void OnSaveZone_Button(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you want to overwrite the file " + filepath + " ?\n\nYes: overwrite the file.\nNo: save the zone as a new file.",
                "Save Zone", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

            string savePath = null;
            if (result == MessageBoxResult.Yes)
            {
                savePath = filepath;
            }
            else if (result == MessageBoxResult.No)
            {
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.InitialDirectory = Path.GetDirectoryName(filepath);
                fileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
                fileDialog.FileName = Path.GetFileName(ZoneData.FilePath(fileDialog.InitialDirectory, zone.ZoneName_UI));
                if (fileDialog.ShowDialog() == true)
                {
                    savePath = fileDialog.FileName;
                }
            }

            if (savePath != null)
            {
                try
                {
                    EditZoneRules.ApplyToRawFields(zone);
                    ZoneData.Save(zone, savePath);
                    filepath = savePath;
                    zone.zoneFilePath = savePath;
                    isSaved = true;
                    MessageBox.Show("The zone was saved to " + savePath, "Info!");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Back to the home page, asking first to save unsaved changes (as MainWindow does when it closes).
        /// </summary>
        private void OnBack_Button(object sender, RoutedEventArgs e)
        {
            // A value still being typed (Alt+Left leaves focus in its box) is taken or refused first.
            if (System.Windows.Input.Keyboard.FocusedElement is TextBox box)
                box.RaiseEvent(new RoutedEventArgs(LostFocusEvent, box));
            if (isSaved == false && changed == true)
            {
                MessageBoxResult result = MessageBox.Show("Do you want to save the file ?", "Confirmation",
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
                if (result == MessageBoxResult.Yes)
                {
                    OnSaveZone_Button(sender, e);
                    if (!isSaved)
                    {
                        return;
                    }
                }
            }
            NavigationService.Navigate(new HomePage());
        }

        #endregion
    }

    /// <summary>
    /// Turns a read-only flag into IsEnabled.
    /// </summary>
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool && (bool)value);
        }
    }

    /// <summary>
    /// Enables an option of a combo box by its own flag: values are the option's index, then the flags in order.
    /// </summary>
    public class OptionEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int index = values[0] is int ? (int)values[0] : 0;
            return index + 1 < values.Length && values[index + 1] is bool ? values[index + 1] : true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
