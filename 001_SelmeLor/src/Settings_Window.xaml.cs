/*
 * Lets the user pick the folder that holds zone files and stores it in the savefolder element of
 * Settings\ToolSettings.xml beside the executable, the file HomePage creates when absent.
 * GetSaveFolderPath and SaveStringToXML both find and load that file the same way and address the
 * node with the XPath //settings//savefolder. A file without that node makes both fail with a
 * NullReferenceException.
 */
using CommonError.CommsErrors;
using Microsoft.Win32;
using SpecialFeatures;
using SpecialFeatures.Common;
using SpecialFeatures.Common.Comms;
using SpecialFeatures.Common.Device;
using SpecialFeatures.DeviceDiscovery;
using SpecialFeatures.Protocol;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;


namespace SelmeLor
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        private string GetSaveFolderPath()
        {
            string currentAssemblyDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            if (currentAssemblyDirectory == null)
            {
                throw new InvalidOperationException("Error retrieving the application path.");
            }

            string toolSettingsPath = currentAssemblyDirectory + "\\Settings\\ToolSettings.xml";

            var doc = new System.Xml.XmlDocument();
            doc.Load(toolSettingsPath);
            var node = doc.SelectSingleNode("//settings//savefolder");

            return node.InnerText;
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            OpenFolderDialog dlg = new OpenFolderDialog();
            dlg.Multiselect = false;

            if (dlg.ShowDialog() == true)
            {
                folderPathTextBox.Text = dlg.FolderName;
                // FolderPathSetting takes the trimmed choice before saving, so this window keeps
                // the new folder even when writing the file fails.
                FolderPathSetting = folderPathTextBox.Text.Trim();
                try
                {
                    SaveStringToXML(FolderPathSetting);
                }
                catch (Exception ex) when (ex is NullReferenceException || ex is System.Xml.XmlException)
                {
                    // A missing savefolder node surfaces as NullReferenceException and malformed
                    // XML as XmlException, and both are reported as a corrupted settings file.
                    MessageBox.Show("The settings file is corrupted. Please delete the ToolSettings.xml file found in the Settings folder and reboot the application.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show("The save folder could not be written to the ToolSettings.xml file found in the Settings folder. " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                InfoLabel.Visibility = Visibility.Visible;
                InfoLabel.Content = "Folder saved.";
            }
        }
        /// <summary>
        /// Rewrites only the savefolder text and saves the whole document back, so other elements
        /// in the file are preserved.
        /// </summary>
        private void SaveStringToXML(string SaveFolder)
        {
            string currentAssemblyDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            if (currentAssemblyDirectory == null)
            {
                throw new InvalidOperationException("Error retrieving the Telvirix Cloning Tool application path.");
            }

            string toolSettingsPath = currentAssemblyDirectory + "\\Settings\\ToolSettings.xml";

            var doc = new System.Xml.XmlDocument();
            doc.Load(toolSettingsPath);
            var node = doc.SelectSingleNode("//settings//savefolder");

            node.InnerText = SaveFolder;

            doc.Save(toolSettingsPath);
        }

        /// <summary>
        /// Pressing the left button on the panel lets the user drag the window.
        /// </summary>
        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }


    }
}
