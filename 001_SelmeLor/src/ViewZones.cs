/*
 * Window that shows a caller-supplied collection in a grid and closes when its button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelmeLor;

public partial class ViewZones : Window
{
    public ViewZones()
    {
        InitializeComponent();
    }

    public void LoadData(object data)
    {
        // A non-enumerable argument throws InvalidCastException here; null passes the cast and
        // empties the grid.
        DataGrid.ItemsSource = (System.Collections.IEnumerable)data;
    }

    private void Button_Close(object sender, System.Windows.RoutedEventArgs e)
    {
        this.Close();
    }
}
