/*
 * Searches and pins applications. The search box takes focus on load, and a result's button turns
 * that result into a Favorite that is published through SearchViewModel before the search view
 * closes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ice.Core.DataModel;
using Ice.Events;
using Ice.ViewModels;

namespace Ice.Views
{
	/// <summary>
	/// Interaction logic for SearchView.xaml
	/// </summary>
	public partial class SearchView : UserControl
	{
		public SearchView()
		{
			InitializeComponent();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			SearchBox.Focus();
		}

		private void CheckBox_Checked(object sender, RoutedEventArgs e)
		{
		}

		private void FavoriteButtonClick(object sender, RoutedEventArgs e)
		{
			// Any failure below throws into the empty catch, so no favorite is added and the view
			// stays open. Failures include a sender that is not a Button, content that is not a
			// sequence, an empty sequence for Last, and a DataModel that is not an Item.
			try
			{
				var button = (Button) sender;

				var listBoxItem = (ListBoxItem) SearchResultsListBox.ContainerFromElement(button);

				// Each result is a sequence of menu items; the Last element's DataModel is the
				// application Item itself.
				var selectedApp = (IEnumerable<AppMenuItemViewModel>) listBoxItem.Content;

				var dataModel = (Item) selectedApp.Last().DataModel;

				var favorite = new Favorite
				               {
					               Id = dataModel.Key,
								   Name = dataModel.Title,
								   ApplicationKey = dataModel.ApplicationKey
				               };

				// Close runs only after PublishEvent returns without throwing.
				var evt = new AddFavoriteEvent {DataModel = favorite};

				((SearchViewModel)DataContext).PublishEvent(evt);

				((SearchViewModel)DataContext).Close();
			}
			catch 
			{
			}
		}
	}
}
