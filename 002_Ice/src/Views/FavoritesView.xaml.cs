/*
 * Handles mouse input on the favorites tile board. A style attaches OnTilePreviewMouseDown to
 * every tile so that multi-clicks never launch an application. A right-button release anywhere on
 * the board sets or clears FavoritesViewModel.SelectedFavorite, which the ContentControl of the
 * same name beside the board shows through Caliburn.Micro's naming convention.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.LayoutControl;
using Ice.Core.DataModel;
using Ice.ViewModels;

namespace Ice.Views
{
	/// <summary>
	/// Interaction logic for FavoritesView.xaml
	/// </summary>
	public partial class FavoritesView : UserControl
	{
		public FavoritesView()
		{
			InitializeComponent();
		}

		private void OnTilePreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ClickCount > 1) //Do not launch an application on double click - can be accidental & duo to our "drag and drop" behavior
				e.Handled = true;
		}

		/// <summary>
		/// Called when MouseRightButtonUp is triggered on the TileLayoutControl.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TileLayoutControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			var selectedTile = e.Source as Tile; //The Tile's DataContext is not set, but we can get it via the Tiles Datacontext property binding - thanks devexpress
			var viewModel = (FavoritesViewModel)DataContext;
			// A release over empty board space leaves e.Source as something other than a Tile, so
			// the selection is cleared.
			if (selectedTile != null)
			{
				// The cast throws if a tile's DataContext is anything but a FavoriteViewModel.
				var selectedFavorite = (FavoriteViewModel)selectedTile.DataContext;
				viewModel.SelectedFavorite = selectedFavorite;
			}
			else
			{
				viewModel.SelectedFavorite = null;
			}
		}
	}
}
