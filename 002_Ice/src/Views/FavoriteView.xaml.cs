/*
 * Code-behind for the panel that edits the selected favorite; its constructor loads the XAML.
 */
using System.Windows.Controls;

namespace Ice.Views
{
	/// <summary>
	/// Interaction logic for FavoriteView.xaml
	/// </summary>
	public partial class FavoriteView : UserControl
	{
		public FavoriteView()
		{
			InitializeComponent();
		}
	}
}
