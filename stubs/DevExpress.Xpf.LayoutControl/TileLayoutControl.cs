/*
 * Stand-in for the two DevExpress layout controls that FavoritesView uses; the commercial library
 * is not served by any package registry. TileLayoutControl is a wrapping panel that holds one Tile
 * for each item of its ItemsSource, as its own logical children, and follows the collection's
 * changes; Tile is a clickable ContentControl that runs its Command.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/layoutcontrol", "DevExpress.Xpf.LayoutControl")]

namespace DevExpress.Xpf.LayoutControl
{
    public class TileLayoutControl : WrapPanel
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(TileLayoutControl), new PropertyMetadata(null, OnItemsSourceChanged));

        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            nameof(ItemTemplate), typeof(DataTemplate), typeof(TileLayoutControl), new PropertyMetadata(null, (d, e) => ((TileLayoutControl)d).CreateTiles()));

        public TileLayoutControl()
        {
            // A board, empty space included, takes mouse input, so that a right-click beside the
            // tiles reaches it.
            Background = Brushes.Transparent;
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (TileLayoutControl)d;
            if (e.OldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= control.OnItemsChanged;
            if (e.NewValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += control.OnItemsChanged;
            control.CreateTiles();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CreateTiles();
        }

        private void CreateTiles()
        {
            Children.Clear();
            if (ItemsSource == null)
                return;
            foreach (var item in ItemsSource)
                Children.Add(new Tile { Content = item, DataContext = item, ContentTemplate = ItemTemplate });
        }
    }

    public class Tile : Button
    {
    }
}
