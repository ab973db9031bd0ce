/*
 * Code-behind for the main control, declaring only an empty constructor.
 */
using System.Windows.Controls;

namespace Ice.Views
{
	/// <summary>
	/// Interaction logic for MainView.xaml
	/// </summary>
	public partial class MainView : UserControl
	{
		public MainView()
		{
		}
	}
}
