/*
 * Code-behind for the system settings control. Its constructor loads the XAML, and its
 * named buttons and check boxes bind by Caliburn.Micro convention.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Ice.ViewModels;
using Ice.Core.Interfaces;
using Ice.Properties;

namespace Ice.Views
{
    /// <summary>
    /// Interaction logic for SystemView.xaml
    /// </summary>
    public partial class SystemView 
    {
        public SystemView()
        {
            InitializeComponent();
        }
    }
}
