/*
 * Code-behind for the admin root control, declaring only an empty constructor.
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
        }
    }
}
