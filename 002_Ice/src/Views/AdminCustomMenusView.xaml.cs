/*
 * Code-behind for the admin screen that lists the custom menu items; its constructor loads the XAML.
 */
using System.Windows.Controls;

namespace Ice.Views
{
	/// <summary>
	/// Interaction logic for AdminCustomMenusView.xaml
	/// </summary>
	public partial class AdminCustomMenusView : UserControl
	{
		public AdminCustomMenusView()
		{
			InitializeComponent();
		}
	}
}
