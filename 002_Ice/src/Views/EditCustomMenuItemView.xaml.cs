/*
 * Code-behind for the dialog that adds or edits a custom menu item; its constructor loads the XAML.
 */
using System.Windows.Controls;

namespace Ice.Views
{
	/// <summary>
	/// Interaction logic for EditCustomMenuItemView.xaml
	/// </summary>
	public partial class EditCustomMenuItemView : UserControl
	{
		public EditCustomMenuItemView()
		{
			InitializeComponent();
		}
	}
}
