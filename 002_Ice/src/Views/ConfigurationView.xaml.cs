/*
 * Code-behind for the configuration control, holding only an empty constructor.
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
		}
	}
}
