/*
 * Code-behind for the configuration control; its constructor loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;


namespace Ice.Views
{
	/// <summary>
	/// Interaction logic for ConfigurationView.xaml
	/// </summary>
	public partial class ConfigurationView
	{
		public ConfigurationView()
		{
			InitializeComponent();
		}
	}
}
