using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;

namespace SelmeLor
{
	/// <summary>
	/// MPL Block Selection window class
	/// </summary>
	public partial class MPLBlockSelection : Window
	{
		private bool mplSelected;

		public bool MPLSelected
		{
			get { return mplSelected; }
			set { mplSelected = value; }
		}

		/// <summary>
		/// MPL Block Selection window to choose the optional MPL Block
		/// </summary>
		public MPLBlockSelection()
		{
			InitializeComponent();
			lblProvide.Content = "Please select the MPL List to clone to the radio";
		}

		/// <summary>
		/// This method is an event handler for the close button.  When the user closes this window they must have selected
		/// an MPL List if they didn't the window won't close and the user will see a message asking for a selection.
		/// If they did the window closes and the selection is used to send and MPL List to the radio.
		/// </summary>
		private void OnWindow_Closed(object sender, RoutedEventArgs e)
		{
			if (mplCombo.SelectedItem == null)
			{
				lblOptionalMessage.Content = "You must select a MPL List before cloning to the radio";
				lblOptionalMessage.FontWeight = System.Windows.FontWeights.Bold;
			}
			else
			{
				MPLSelected = true;
				this.DialogResult = false;
			}
		}

		/// <summary>
		/// This method is an event handler for the closing event.  When the close x is clicked reset
		/// the combobox Selected index
		/// </summary>
		
		private void OnClosing(object sender, CancelEventArgs e)
		{
			if (!MPLSelected)
			{
				mplCombo.SelectedIndex = -1;
			}
		}
	}
}
