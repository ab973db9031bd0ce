/*
 * Shows the user's favorites as one flat, observable list and keeps the favorites store in step
 * with it. Groups are encoded in the list itself: the first favorite of each group has IsBreak
 * set, and every item carries its group's name. Load reads the store off the UI thread and then
 * subscribes to the list and to each item. After that, any item property change, addition or
 * removal rebuilds the groups and writes them back through Save. Favorites published elsewhere as
 * AddFavoriteEvent are appended to the list.
 */
using Caliburn.Micro;
using Ice.Common;
using Ice.Common.Extensions;
using Ice.Components;
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using Ice.Events;
using Ice.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

namespace Ice.ViewModels
{
    public class FavoritesViewModel : Screen,
        IHandle<AddFavoriteEvent>
    {
        private readonly IFavoritesModel _favoritesModel;
        private readonly IFavoriteLauncher _favoriteLauncher;
        private readonly IUserContext _userContext;
        /// <summary>
        /// Stays false until Load has filled the list, so Save cannot overwrite the store with an
        /// empty or partial list.
        /// </summary>
        private bool _loaded = false;
        private FavoriteViewModel _selectedFavorite;

        /// <summary>
        /// Every item built here shares the same open and select commands. ColorChoices is a fixed
        /// palette of five background colours.
        /// </summary>
        public FavoritesViewModel(IFavoritesModel favoritesModel, IFavoriteLauncher favoriteLauncher, IUserContext userContext)
        {
            ColorChoices = new[]
            {
                new ColorChoice { Color = Colors.White, ColorName = "White" },
                new ColorChoice { Color = Colors.Black, ColorName = "Black" },
                new ColorChoice { Color = Colors.Gray, ColorName = "Gray" },
                new ColorChoice { Color = Colors.LightGray, ColorName = "Light Gray" },
                new ColorChoice { Color = Colors.DarkGray, ColorName = "Dark Gray" }
            };
            OpenItemCommand = new ModelCommand<FavoriteViewModel> { ExecuteHandler = OnOpenItem };
            SelectItemCommand = new ModelCommand<FavoriteViewModel> { ExecuteHandler = OnSelectItem };
            DeleteItemCommand = new ModelCommand<FavoriteViewModel> { ExecuteHandler = OnDeleteItem };
            ClosePanelCommand = new ModelCommand { ExecuteHandler = OnClosePanel };
            Favorites = new ObservableCollection<FavoriteViewModel>();
            _favoritesModel = favoritesModel;
            _favoriteLauncher = favoriteLauncher;
            _userContext = userContext;
        }

        private void OnClosePanel()
        {
            SelectedFavorite = null;
        }

        /// <summary>
        /// After the user confirms, the selection is cleared if it pointed at this item, and then
        /// the item is removed. Example: with A (break, Work), B and C (break, Home), deleting A
        /// makes B the break of Work, so the group survives. Each of these changes triggers a save.
        /// </summary>
        private void OnDeleteItem(FavoriteViewModel favorite)
        {
            var result = MessageBox.Show("Are you sure you want to delete the selected favorite?",
                caption: "Delete Favorite", button: MessageBoxButton.YesNo, icon: MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                if (SelectedFavorite == favorite)
                    SelectedFavorite = null;
                // The next favorite of the group starts it in place of a removed first one.
                var index = Favorites.IndexOf(favorite);
                var next = index + 1 < Favorites.Count ? Favorites[index + 1] : null;
                if (favorite.IsBreak && next != null && !next.IsBreak)
                {
                    next.Group = favorite.Group;
                    next.IsBreak = true;
                }
                Favorites.Remove(favorite);
            }
        }

        public IEnumerable<ColorChoice> ColorChoices { get; private set; }

        public ObservableCollection<FavoriteViewModel> Favorites { get; private set; }

        public FavoriteViewModel SelectedFavorite
        {
            get { return _selectedFavorite; }
            set
            {
                HandleSelectionChange(value);
            }
        }

        /// <summary>
        /// Clears IsSelected on the previous favorite and sets it on the new one, so at most one
        /// item is marked through this property. Passing null only clears the old mark.
        /// </summary>
        private void HandleSelectionChange(FavoriteViewModel value)
        {
            if (_selectedFavorite != null)
                _selectedFavorite.IsSelected = false;
            _selectedFavorite = value;
            NotifyOfPropertyChange(() => SelectedFavorite);
            if (_selectedFavorite != null)
                _selectedFavorite.IsSelected = true;
        }

        /// <summary>
        /// Reads and writes the application settings directly and keeps no field of its own.
        /// </summary>
        public double ZoomLevel
        {
            get { return Settings.Default.FavoritesViewZoomLevel; }
            set { Settings.Default.FavoritesViewZoomLevel = value; NotifyOfPropertyChange(() => ZoomLevel); }
        }

        /// <summary>
        /// Loading the store and converting it both run on the thread pool. The list is rebuilt
        /// after the awaits, back on the caller's context, so Load should be called from the UI
        /// thread. The collection handler is detached during Clear and Add so that rebuilding does
        /// not save once per item; instead, each item is subscribed by hand.
        /// </summary>
        public async Task Load()
        {
            await Task.Run(() => { _favoritesModel.Load(); });
            var viewModel = await Task.Run(() => GetViewModelFromDataModel(_favoritesModel.FavoriteGroups, OpenItemCommand, SelectItemCommand));

            Favorites.CollectionChanged -= HandleFavoritesChange;
            Favorites.Clear();
            foreach (var entry in viewModel)
            {
                entry.PropertyChanged += HandleFavoriteChange;
                Favorites.Add(entry);
            }
            Favorites.CollectionChanged += HandleFavoritesChange;
            _loaded = true;
        }

        private void HandleFavoriteChange(object sender, PropertyChangedEventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Keeps the per-item subscriptions in step with the list, so removed favorites stop
        /// triggering saves and added ones start. It then saves the new contents.
        /// </summary>
        void HandleFavoritesChange(object sender, NotifyCollectionChangedEventArgs e)
        {
            // unregister old items
            if(e.OldItems != null)
                foreach (var entry in e.OldItems.Cast<FavoriteViewModel>())
                    entry.PropertyChanged -= HandleFavoriteChange;
            // register new items
            if (e.NewItems != null)
                foreach (var entry in e.NewItems.Cast<FavoriteViewModel>())
                    entry.PropertyChanged += HandleFavoriteChange;

            Save();
        }

        /// <summary>
        /// Does the same work as Save, but on the thread pool.
        /// </summary>
        public async Task SaveAsync()
        {
            await Task.Run(() => Save());
        }

        /// <summary>
        /// Replaces the store's groups with a full rebuild from the flat list and asks the model to
        /// persist it. Before Load completes, this does nothing.
        /// </summary>
        public void Save()
        {
            if (_loaded)
            {
                _favoritesModel.FavoriteGroups = GetDataModelFromViewModel(Favorites);
                _favoritesModel.Update();
            }
        }

        public ModelCommand<FavoriteViewModel> OpenItemCommand { get; private set; }
        public ModelCommand<FavoriteViewModel> SelectItemCommand { get; private set; }

        /// <summary>
        /// Only a missing menu key and Win32 launch errors are reported to the user. Any other
        /// exception propagates to the caller.
        /// </summary>
        protected void OnOpenItem(FavoriteViewModel item)
        {
            try
            {
                _favoriteLauncher.LaunchFavorite(item.DataModel);
            }
            catch (KeyNotFoundException ex)
            {
                this.Log().Debug("LaunchFavorite exception: {0}", ex.Message);
                MessageBox.Show("The menu key is not found. Try deleting and re-adding the favorite, otherwise call Client Support.",
                    "Error Opening Favorite", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                this.Log().Debug("LaunchFavorite exception: {0}", ex.Message);
                MessageBox.Show(ex.Message,
                    "Error Opening Favorite", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void OnSelectItem(FavoriteViewModel favorite)
        {
            SelectedFavorite = favorite;
        }

        /// <summary>
        /// Cuts the flat list into groups at IsBreak items. Each group is named after its first
        /// favorite's Group and keeps its favorites in list order.
        /// </summary>
        private static IEnumerable<FavoriteGroup> GetDataModelFromViewModel(IEnumerable<FavoriteViewModel> viewModel)
        {
            return viewModel
                .SplitWhen(a => a.IsBreak)
                .Select(g => new FavoriteGroup
                {
                    Name = g.First().Group,
                    Favorites = g.Select(GetDataModelFromViewModel).ToList()
                })
                .ToList();
        }

        /// <summary>
        /// Opaque background used when a stored favorite has no colour value.
        /// </summary>
        private static readonly Color DefaultBackgroundColor = new Color { A = 255, R = 57, G = 107, B = 167 };

        /// <summary>
        /// Flattens the groups in order and marks each group's first favorite as its break.
        /// Example: Work [A, B] and Home [C] become A (break, Work), B (Work), C (break, Home). A
        /// group with no favorites yields no items, so it disappears at the next save.
        /// </summary>
        private static IEnumerable<FavoriteViewModel> GetViewModelFromDataModel(IEnumerable<FavoriteGroup> dataModel, ModelCommand<FavoriteViewModel> openCommand, ModelCommand<FavoriteViewModel> selectCommand)
        {
            return dataModel
                .SelectMany(fg => fg.Favorites.Select((f, ix) => new { Favorite = f, Index = ix }), (fg, f) => GetViewModelFromDataModel(f.Favorite, fg.Name, f.Index == 0, openCommand, selectCommand))
                .ToList();
        }

        private static FavoriteViewModel GetViewModelFromDataModel(Favorite favorite, string groupName, bool isBreak, ModelCommand<FavoriteViewModel> openCommand, ModelCommand<FavoriteViewModel> selectCommand)
        {
            return new FavoriteViewModel
            {
                Group = groupName,
                IsBreak = isBreak,
                Name = favorite.Name,
                Color = GetColorFromColorValue(favorite.ColorValue),
                OpenCommand = openCommand,
                SelectCommand = selectCommand,
                DataModel = favorite,
            };
        }

        /// <summary>
        /// Builds a new record instead of editing the loaded one. Key, id and image index come from
        /// the original DataModel, which must be set. Name and colour come from the editable view
        /// model.
        /// </summary>
        private static Favorite GetDataModelFromViewModel(FavoriteViewModel viewModel)
        {
            return new Favorite
            {
                ApplicationKey = viewModel.DataModel.ApplicationKey,
                ColorValue = GetColorHexValue(viewModel.Color),
                Id = viewModel.DataModel.Id,
                ImageIndex = viewModel.DataModel.ImageIndex,
                Name = viewModel.Name
            };
        }

        /// <summary>
        /// Writes alpha first, as #AARRGGBB, which is an order ColorConverter reads back. For
        /// example, opaque white gives #FFFFFFFF.
        /// </summary>
        private static string GetColorHexValue(Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }

        private static Color GetColorFromColorValue(string colorValue)
        {
            // Null or empty input falls back to the default colour. Any other text must parse as a
            // colour, or the conversion throws.
            if (string.IsNullOrEmpty(colorValue))
                return DefaultBackgroundColor;
            return (Color)ColorConverter.ConvertFromString(colorValue);
        }

        /// <summary>
        /// The new favorite has no group name and is not a break, so it is appended after the last
        /// item without starting a group of its own. Adding it triggers a save.
        /// </summary>
        void IHandle<AddFavoriteEvent>.Handle(AddFavoriteEvent message)
        {
            var favorite = GetViewModelFromDataModel(message.DataModel, null, false, OpenItemCommand, SelectItemCommand);
            Favorites.Add(favorite);
        }

        public ModelCommand<FavoriteViewModel> DeleteItemCommand { get; set; }
        public ModelCommand ClosePanelCommand { get; set; }
    }

    /// <summary>
    /// One favorite in the list. Every setter raises PropertyChanged, and FavoritesViewModel saves
    /// on each such event, so even a change of selection rewrites the store.
    /// </summary>
    public class FavoriteViewModel : PropertyChangedBase
    {
        private string _Group;
        public string Group
        {
            get { return _Group; }
            set { _Group = value; NotifyOfPropertyChange(() => Group); }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; NotifyOfPropertyChange(() => Name); }
        }

        private bool _IsBreak;
        public bool IsBreak
        {
            get { return _IsBreak; }
            set { _IsBreak = value; NotifyOfPropertyChange(() => IsBreak); }
        }

        private Color _color;
        public Color Color
        {
            get { return _color; }
            set { _color = value; NotifyOfPropertyChange(() => Color); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; NotifyOfPropertyChange(() => IsSelected); }
        }

        /// <summary>
        /// Read through DataModel, so it throws if DataModel is not set.
        /// </summary>
        public string ApplicationKey
        {
            get { return DataModel.ApplicationKey; }
        }

        public ModelCommand<FavoriteViewModel> OpenCommand { get; set; }
        public ModelCommand<FavoriteViewModel> SelectCommand { get; set; }
        public Favorite DataModel { get; set; }
    }

    /// <summary>
    /// Pairs a colour with the name displayed for it.
    /// </summary>
    public class ColorChoice
    {
        public Color Color { get; set; }
        public string ColorName { get; set; }
    }
}
