/*
 * Tests two view models without a WPF window. The first is the main view model's add-to-favorites
 * command, observed by subscribing this class to the event aggregator as an AddFavoriteEvent
 * handler. The second is the configuration view model's start-up reading of saved settings.
 * XDG_CONFIG_HOME points into the site folder for each test, so the application-data settings
 * files land there, and Dispose restores it.
 */
using System;
using System.IO;
using System.Windows.Input;
using Caliburn.Micro;
using Ice.Components;
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using Ice.Events;
using Ice.ViewModels;
using Xunit;

namespace Ice.Tests
{
    /// <summary>Central Pro's view models that touch no WPF type, over the menu site.</summary>
    public class ProgramTests : IDisposable, IHandle<AddFavoriteEvent>
    {
        private readonly MenuSite _site = new MenuSite();
        private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly EventAggregator _events = new EventAggregator();
        /// <summary>
        /// Holds the last event received. It stays null if the command publishes nothing.
        /// </summary>
        private AddFavoriteEvent _added;

        public ProgramTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_site.Folder, "appdata"));
            // Registers this instance, so the Handle method below receives each AddFavoriteEvent
            // published on _events.
            _events.Subscribe(this);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            _site.Dispose();
        }

        void IHandle<AddFavoriteEvent>.Handle(AddFavoriteEvent message)
        {
            _added = message;
        }

        [Fact]
        public void A_menu_item_is_added_to_the_favorites_and_a_group_is_not()
        {
            // Only the event aggregator is passed in. The command runs with every other dependency
            // left null.
            var main = new MainViewModel(null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, _events, null, null);
            ICommand addToFavorites = main.AddToFavoritesCommand;

            // A grouping item publishes no event.
            addToFavorites.Execute(new AppMenuItemViewModel { IsGrouping = true, DataModel = new ItemGroup { Key = "GL1", Title = "Journals" } });
            Assert.Null(_added);

            addToFavorites.Execute(new AppMenuItemViewModel { DataModel = new Item { Key = "GL10", Title = "Enter Journal", ApplicationKey = "GL" } });
            // The published favorite takes the item's key, title and application key as its Id,
            // Name and ApplicationKey.
            Assert.Equal(new[] { "GL10", "Enter Journal", "GL" }, new[] { _added.DataModel.Id, _added.DataModel.Name, _added.DataModel.ApplicationKey });
        }

        [Fact]
        public void The_configuration_screen_opens_with_the_saved_config_when_the_profile_share_cannot_be_written()
        {
            var config = Path.Combine(_site.Folder, "CBLCONFI");
            _site.Write("CBLCONFI", $"CORPO_HOME=menus\nims_util={_site.Folder}/share/profiles\n");
            // A plain file named share sits where the ims_util profile folder would have to be
            // created, so writing to the profile share fails.
            _site.Write("share", "not a folder");
            var vendor = Path.Combine(_site.Folder, "appdata", "Ixrolia Technologies");
            Directory.CreateDirectory(vendor);
            File.WriteAllText(Path.Combine(vendor, "Incode"), "<Settings />");
            // The application settings file names the saved config path, and the view model is
            // expected to pick it up.
            File.WriteAllText(Path.Combine(vendor, "Prilarex"), $"<Settings><ICE><setting name='CobolConfigFileLocation'><value>{config}</value></setting></ICE></Settings>");

            var configuration = new ConfigurationViewModel(new UserMessages(_events), _site.Resolve<ICobolConfig>(), _events);

            // Even though the share could not be written, the view model takes the saved path and
            // reports that configuration is complete.
            Assert.Equal(config, configuration.CobolConfigFilePath);
            Assert.True(configuration.ConfigurationCompleted);
        }
    }
}
