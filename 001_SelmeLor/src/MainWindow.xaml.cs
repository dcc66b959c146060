/*
 * Hosts the frame that shows the tool's pages and opens HomePage once loaded. On closing over an
 * EditZone with unsaved changes, it commits any pending text box value, asks whether to save, and
 * cancels the close on Cancel or a failed save.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Markup;
using System.ComponentModel;

namespace SelmeLor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The frame that shows the pages of the tool.
        /// </summary>
        public Frame MainPage { get { return frame; } }

        public MainWindow()
        {
            InitializeComponent();
            Application.Current.MainWindow = this;

            Loaded += MainWindow_Loaded;
		}

        private void MainWindow_Loaded(object e, RoutedEventArgs s)
        {
            ChangeView(new HomePage());
        }

        public void ChangeView(Page view)
        {
            frame.NavigationService.Navigate(view);
        }

        public void mainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Exact type comparison, so a page derived from EditZone would skip the save prompt.
            if (frame.Content.GetType() == typeof(EditZone))
            {
				EditZone? nav = frame.Content as EditZone;
				// A value still being typed is taken (or refused) as when its box loses focus.
				if (System.Windows.Input.FocusManager.GetFocusedElement(this) is TextBox box)
					box.RaiseEvent(new RoutedEventArgs(LostFocusEvent, box));

				if (nav!.isSaved == false && nav.changed == true)
				{
					MessageBoxResult result = MessageBox.Show("Do you want to save the file ?", "Confirmation",
	MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
					if (result == MessageBoxResult.Yes)
					{
						nav?.OnSaveZone_Button(this, new RoutedEventArgs());
						// Saving can leave isSaved false, so the close is cancelled and the edits
						// stay open.
						if (nav!.isSaved == false)
						{
							e.Cancel = true;
							return;
						}
					}
					else if (result == MessageBoxResult.Cancel)
					{
						e.Cancel = true;
						return;
					}
				}
			}
			// Ends the whole process with code 0, not just this window.
			Environment.Exit(0);
		}
    }
}
