/*
 * Central Pro's application; the AppBootstrapper in its resources starts it.
 */
using System.Windows;

namespace Ice
{
    public partial class App : Application
    {
        public App()
        {
            // The edit boxes update their trimming setters while the user types; keep showing what
            // was typed, so that a space typed before the next word is not taken away at once.
            FrameworkCompatibilityPreferences.KeepTextBoxDisplaySynchronizedWithTextProperty = false;
        }
    }
}
