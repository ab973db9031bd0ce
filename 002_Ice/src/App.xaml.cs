/*
 * Central Pro's application; the AppBootstrapper in its resources starts it.
 */
using System.Windows;

namespace Ice
{
    public partial class App : Application
    {
    }
}
