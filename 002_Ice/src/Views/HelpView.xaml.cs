/*
 * Opens help hyperlinks in the system's default handler for their URI. It also drives
 * HelpViewModel.LoadingIndicatorVisible from frame navigation events: shown from Navigating until
 * Navigated.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Ice.Views
{
	/// <summary>
	/// Interaction logic for HelpView.xaml
	/// </summary>
	public partial class HelpView : UserControl
	{
		public HelpView()
		{
			InitializeComponent();
		}

		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			// Passing the URI string to Process.Start lets the shell open it with its associated
			// program, such as the browser.
			Process.Start(e.Uri.AbsoluteUri);
		}

		private void Frame_Navigating(object sender, NavigatingCancelEventArgs e)
		{
			ViewModels.HelpViewModel viewModel = (ViewModels.HelpViewModel)DataContext;
			viewModel.LoadingIndicatorVisible = true;
		}

		private void Frame_Navigated(object sender, NavigationEventArgs e)
		{
			ViewModels.HelpViewModel viewModel = (ViewModels.HelpViewModel)DataContext;
			viewModel.LoadingIndicatorVisible = false;
		}
	}
}
