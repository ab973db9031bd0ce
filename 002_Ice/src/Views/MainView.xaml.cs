/*
 * Code-behind for the main control; its constructor loads the XAML, and a double-click on the
 * selected item of the classic menu tree opens it.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Ice.ViewModels;

namespace Ice.Views
{
	/// <summary>
	/// Interaction logic for MainView.xaml
	/// </summary>
	public partial class MainView : UserControl
	{
		public MainView()
		{
			InitializeComponent();
		}

		private void OnTreeItemDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Every item on the way up gets the double-click; a group can't be selected, so a
			// double-click that expands it leaves the selected item unopened.
			if (((TreeViewItem)sender).IsSelected)
				((MainViewModel)DataContext).OpenSelectedMenuItem();
		}
	}
}
