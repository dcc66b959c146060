using System.ComponentModel;
using System.Windows;

namespace SelmeLor
{
    /// <summary>
    /// Interaction logic for PasswordWindow.xaml
    /// </summary>
    public partial class PasswordWindow : Window
    {
        private bool passwordProvided;

        private bool PasswordProvidedOk;

        public bool PasswordProvided
        {
            get { return passwordProvided; }
            set { passwordProvided = value; }
        }

        /// <summary>
        /// This window is used to provide the protected feature password.
        /// Once the password is entered the window will validate that the password is not empty when it is provided
        /// </summary>
        public PasswordWindow()
        {
            InitializeComponent();
            lblPassword.Content = "Enter the Protected Zone Password";
        }

        private void OnProvideClick(object sender, RoutedEventArgs e)
        {
            if (passwordField.Password.ToString() != string.Empty)
            {
                PasswordProvidedOk = true;
                PasswordProvided = true;
                this.DialogResult = false;
            }
            else
            {
                lblIncomplete.Content = "Password cannot be empty.";
                lblIncomplete.FontWeight = System.Windows.FontWeights.Bold;
                PasswordProvided = false;
            }
        }

        private void OnClosing(object sender, CancelEventArgs e)
        {
            if (passwordField.Password.ToString() != string.Empty && PasswordProvidedOk == false)
            {
                passwordField.Password = "";
            }
        }
    }
}
