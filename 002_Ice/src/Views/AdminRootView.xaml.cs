/*
 * Code-behind for the admin root control; its constructor loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ice.Views
{
    /// <summary>
    /// Interaction logic for AdminRootView.xaml
    /// </summary>
    public partial class AdminRootView
    {
        public AdminRootView()
        {
            InitializeComponent();
        }
    }
}
