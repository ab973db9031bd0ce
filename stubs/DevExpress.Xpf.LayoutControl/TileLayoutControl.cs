/*
 * Stand-in for the two DevExpress layout controls that FavoritesView uses; the commercial library
 * is not served by any package registry. TileLayoutControl is an ItemsControl that makes a Tile
 * for each item and lays the tiles out in wrapping rows; Tile is a clickable ContentControl that
 * runs its Command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/layoutcontrol", "DevExpress.Xpf.LayoutControl")]

namespace DevExpress.Xpf.LayoutControl
{
    public class TileLayoutControl : ItemsControl
    {
        public TileLayoutControl()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is Tile;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new Tile();
        }
    }

    public class Tile : Button
    {
    }
}
