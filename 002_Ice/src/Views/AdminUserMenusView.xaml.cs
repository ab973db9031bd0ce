/*
 * Code-behind for the admin screen that chooses each user's applications; its constructor loads the XAML.
 */
using System.Windows.Controls;

namespace Ice.Views
{
	/// <summary>
	/// Interaction logic for AdminUserMenusView.xaml
	/// </summary>
	public partial class AdminUserMenusView : UserControl
	{
		public AdminUserMenusView()
		{
			InitializeComponent();
		}
	}
}
