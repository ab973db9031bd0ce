/*
 * Tests Ice.Core end to end over a MenuSite. Components are resolved from the site's container and
 * work on the XML menu files, the config file and the favorites file in its temp folder. Results
 * are checked through the same interfaces. Launch tests follow the runtime by polling the log file
 * it writes. xUnit builds a new class instance for each test, so each test starts from freshly
 * written files, and Dispose removes them along with the registry key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ice.Core;
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using Xunit;

namespace Ice.Tests
{
    public class CoreTests : IDisposable
    {
        private readonly MenuSite _site = new MenuSite();

        public void Dispose()
        {
            _site.Dispose();
        }

        /// <summary>
        /// Single throws if the key is absent or repeated at that level, so each lookup also
        /// asserts that the group appears exactly once.
        /// </summary>
        private static ItemGroup Group(IEnumerable<ItemBase> items, string key)
        {
            return items.OfType<ItemGroup>().Single(g => g.Key == key);
        }

        [Fact]
        public void The_menu_of_a_user_holds_their_applications_with_custom_items_and_the_datasets()
        {
            var model = _site.Resolve<IAppMenuModel>();
            model.Load();

            // The root holds one group per application, and "GL1" is the group from the GL menu
            // file. The custom item X1 follows the built-in items GL10 and GL11.
            var journals = Group(Group(model.Root.Items, "GL").Items, "GL1");
            Assert.Equal(new[] { "GL10", "GL11", "X1" }, journals.Items.Select(i => i.Key));
            // GL11 is written with enabled='0', so it loads disabled.
            Assert.False(journals.Items.ElementAt(1).IsEnabled);
            Assert.True(model.GetItem("GL", "X1").IsCustom);
            // programType='2' in the menu file becomes WindowsProgram.
            Assert.Equal(ItemProgramType.WindowsProgram, model.GetItem("GL", "GL11").ProgramType);
            // Datasets come from multiDatasets.config in file order. The site points the config
            // location at the first dataset's cblconfi file.
            Assert.Equal(new[] { "Live", "Trial" }, model.Datasets.Select(d => d.Name));
            Assert.Equal("Live", model.LoadedDataset.Name);
            Assert.Equal(DataSetType.Test, model.Datasets.Last().Type);

            var reader = _site.Resolve<IAppMenuReader>();
            // The second user's entry in Main_Menu.xml is written as user name='ASmith', yet the
            // lowercase login gets AP and GL, so the name match ignores case. A login with no
            // entry gets the defaultUser list, which is AP only.
            Assert.Equal(new[] { "AP", "GL" }, reader.GetAppNamesForUser("asmith").Select(a => a.Key));
            Assert.Equal(new[] { "AP" }, reader.GetAppNamesForUser("nobody").Select(a => a.Key));
        }

        [Fact]
        public void A_custom_item_that_repeats_a_key_is_given_a_new_one_and_the_menu_then_loads()
        {
            // This overwrites the custom file with clashing keys: GL10 repeats a built-in key and
            // X1 appears twice, so Load throws until the fixer has run.
            _site.Write("menus/GL_custom.xml", "<app id='GL'><menu parent='GL1'><item key='GL10' name='Mine' program='gl\\mine' programType='1' /><item key='X1' name='Other' program='gl\\other' programType='1' /><item key='X1' name='Again' program='gl\\again' programType='1' /></menu></app>");
            var model = _site.Resolve<IAppMenuModel>();
            Assert.Throws<InvalidOperationException>(() => model.Load());

            // The fixer rewrites the custom file. The clashing items are renumbered in document
            // order: "Mine" (GL10) becomes C1 and the second X1 becomes C2. The first X1 and the
            // built-in GL10 keep their keys.
            _site.Resolve<IDuplicateMenuKeysFixer>().AttemptToCorrectDuplicateKeys();
            model.Load();

            Assert.Equal("Enter Journal", model.GetItem("GL", "GL10").Title);
            Assert.Equal("Mine", model.GetItem("GL", "C1").Title);
            Assert.Equal("Other", model.GetItem("GL", "X1").Title);
            Assert.Equal("Again", model.GetItem("GL", "C2").Title);
        }

        [Fact]
        public void Cobol_items_and_favorites_launch_through_the_runtime_with_the_config()
        {
            var model = _site.Resolve<IAppMenuModel>();
            model.Load();

            // Both launches are COBOL items, so each runs the registered runtime with the config
            // path after -c, followed by the program name.
            _site.Resolve<IItemLauncher>().LaunchItem(model.GetItem("GL", "GL10"));
            _site.Resolve<IFavoriteLauncher>().LaunchFavorite(new Favorite { ApplicationKey = "GL", Id = "X1" });

            // A launch can finish after the call returns, so WaitForRun polls the log until a line
            // with the program name appears.
            Assert.Contains($"-c {_site.Paths.CobolConfigFileLocation} gl\\glent", _site.WaitForRun("glent"));
            Assert.Contains("gl\\myrep", _site.WaitForRun("myrep"));
            // A favorite whose id is not in the loaded menu fails with KeyNotFoundException
            // instead of launching anything.
            Assert.Throws<KeyNotFoundException>(() =>
                _site.Resolve<IFavoriteLauncher>().LaunchFavorite(new Favorite { ApplicationKey = "GL", Id = "GONE" }));
        }

        [Fact]
        public void Favorites_are_written_and_read_back()
        {
            var model = _site.Resolve<IFavoritesModel>();
            model.Load();
            // Nothing has been saved to the site's favorites location yet, so Load gives no
            // groups.
            Assert.Empty(model.FavoriteGroups);

            model.FavoriteGroups = new[]
            {
                new FavoriteGroup { Name = "Daily", IsExpanded = true, Favorites = new[]
                {
                    new Favorite { Id = "GL10", ApplicationKey = "GL", ImageIndex = 2, ColorValue = "#FF396BA7", Name = "Journal" },
                    new Favorite { Id = "AP1", ApplicationKey = "AP", ColorValue = "#FFFFFFFF", Name = "Vendors" }
                } },
                new FavoriteGroup { Name = "", Favorites = new[] { new Favorite { Id = "X1", ApplicationKey = "GL", ColorValue = "#FF000000", Name = "Mine" } } }
            };
            // Update writes the groups to the favorites file. Setting the property to null before
            // Load shows that the values are read back from disk, not kept in memory.
            model.Update();
            model.FavoriteGroups = null;
            model.Load();

            var groups = model.FavoriteGroups.ToList();
            // Group order, the expanded flag and an empty group name all survive the round trip.
            Assert.Equal(new[] { "Daily", "" }, groups.Select(g => g.Name));
            Assert.True(groups[0].IsExpanded);
            var journal = groups[0].Favorites.First();
            Assert.Equal(new object[] { "GL10", "GL", 2, "#FF396BA7", "Journal" },
                new object[] { journal.Id, journal.ApplicationKey, journal.ImageIndex, journal.ColorValue, journal.Name });
            Assert.Equal(new[] { "Mine" }, groups[1].Favorites.Select(f => f.Name));
        }

        [Fact]
        public void Custom_menu_items_are_added_edited_and_deleted()
        {
            var customMenus = _site.Resolve<ICustomMenus>();
            var reader = _site.Resolve<IAppMenuReader>();
            // The menu files are read again on each call, so each check sees what the last add or
            // delete wrote.
            Func<IEnumerable<ItemBase>> journals = () => Group(Group(reader.ReadAppMenuData().Items, "GL").Items, "GL1").Items;

            // A null key asks for a new one. No C key is in use in the site's custom file yet, so
            // the first new key is C1.
            var key = customMenus.AddCustomMenuItem("GL", "GL1", null, "New Report", "gl\\newrep", ItemProgramType.CobolProgram);
            Assert.Equal("C1", key);
            Assert.Equal("New Report", journals().Single(i => i.Key == key).Title);

            customMenus.DeleteCustomMenuItem("GL", "GL1", key);
            // An edit is a delete followed by an add with the same key: the item keeps its key and
            // takes the new title, program and type.
            customMenus.AddCustomMenuItem("GL", "GL1", key, "Renamed", "tools\\run.bat", ItemProgramType.WindowsProgram);
            var edited = (Item)journals().Single(i => i.Key == key);
            Assert.Equal(new object[] { "Renamed", "tools\\run.bat", ItemProgramType.WindowsProgram, true },
                new object[] { edited.Title, edited.ProgramName, edited.ProgramType, edited.IsCustom });

            customMenus.DeleteCustomMenuItem("GL", "GL1", key);
            // After the delete, only the original items remain, in their original order.
            Assert.Equal(new[] { "GL10", "GL11", "X1" }, journals().Select(i => i.Key));
        }

        [Fact]
        public void User_applications_are_updated_and_deleted()
        {
            var writer = _site.Resolve<IUserApplicationsWriter>();
            var reader = _site.Resolve<IAppMenuReader>();

            // The stored list keeps the given order, GL then AP, rather than the order in the main
            // menu file.
            writer.Update(new[] { Tuple.Create("bsmith", (IEnumerable<string>)new[] { "GL", "AP" }) });
            Assert.True(reader.UserHasCustomApplications("bsmith"));
            Assert.Equal(new[] { "GL", "AP" }, reader.GetAppNamesForUser("bsmith").Select(a => a.Key));

            // Deleting a login that has no custom list is not an error. Afterwards that login sees
            // only the defaultUser list, AP.
            writer.Delete(new[] { "bsmith", "jdoe" });
            Assert.False(reader.UserHasCustomApplications("bsmith"));
            Assert.False(reader.UserHasCustomApplications("jdoe"));
            Assert.Equal(new[] { "AP" }, reader.GetAppNamesForUser("jdoe").Select(a => a.Key));
        }

        [Fact]
        public void Users_are_loaded_through_the_cobol_user_program()
        {
            var userInfo = _site.Resolve<IUserInfo>();
            // Load goes through the COBOL runtime, as the cc\cuserfile entry in the runtime log
            // shows. The users listed are defaultUser first, then the users of users.xml in file
            // order.
            userInfo.Load();

            Assert.Equal(new[] { "defaultUser", "jdoe", "asmith" }, userInfo.Users.Select(u => u.Name));
            Assert.True(userInfo.Users.First().IsDefaultUser);
            // The current user is picked by the site's short lowercase name. isCentralAdmin='1'
            // sets the admin flag and '0' leaves it false.
            Assert.Equal("John Doe", userInfo.CurrentUser.FullName);
            Assert.True(userInfo.CurrentUser.IsPrilarexCentralAdmin);
            Assert.False(userInfo.Users.Last().IsPrilarexCentralAdmin);
            Assert.Contains("cc\\cuserfile", _site.Read("wrun.log"));
        }

        [Fact]
        public void Configuration_values_follow_the_configured_file()
        {
            var config = _site.Resolve<ICobolConfig>();
            // MenuDataFolder is the CORPO_HOME value. The lookup of "window-title" finds the
            // WINDOW-TITLE line, so keys ignore case. The 1BAD line is in the file but reads as
            // null.
            Assert.Equal("menus", config.MenuDataFolder);
            Assert.Equal("Test Data", config.GetConfiguredValue("window-title"));
            Assert.Null(config.GetConfiguredValue("1BAD"));
            Assert.Equal(MenuSite.RuntimePath, config.CobolRuntimePath);
            // The argument string wraps the config path in quotes.
            Assert.Equal($"-c \"{_site.Paths.CobolConfigFileLocation}\"", config.CobolRuntimeArgs);

            _site.Write("CBLCONFI.tst", "CORPO_HOME=trial\n");
            // Values are read from whatever location is current at the time of the call, so
            // pointing Paths at the .tst file changes MenuDataFolder on the same component. That
            // file has no WINDOW-TITLE, so the lookup gives null.
            _site.Paths.CobolConfigFileLocation = Path.Combine(_site.Folder, "CBLCONFI.tst");
            Assert.Equal("trial", config.MenuDataFolder);
            Assert.Null(config.GetConfiguredValue("WINDOW-TITLE"));

            _site.Paths.CobolConfigFileLocation = Path.Combine(_site.Folder, "missing");
            // A config path that does not exist gives null values rather than an error, while
            // CobolConfigPath still reports the configured location.
            Assert.Null(config.MenuDataFolder);
            Assert.Equal(_site.Paths.CobolConfigFileLocation, config.CobolConfigPath);
        }

        [Fact]
        public void Menu_files_that_cannot_be_read_stop_the_load()
        {
            var model = _site.Resolve<IAppMenuModel>();

            // programType='7' is not a known program type, so Load throws.
            _site.Write("menus/GL_Menu.xml", "<app><menu key='GL1' name='Journals'><item key='GL10' name='Bad' program='x' programType='7' /></menu></app>");
            Assert.Throws<InvalidOperationException>(() => model.Load());

            // visible='maybe' is not a valid flag value, so Load throws.
            _site.Write("menus/GL_Menu.xml", "<app><item key='GL10' name='Bad' program='x' programType='1' visible='maybe' /></app>");
            Assert.Throws<InvalidOperationException>(() => model.Load());

            // With no main menu file, Load raises a UserException whose message holds the expected
            // path.
            File.Delete(Path.Combine(_site.Folder, "menus", "Main_Menu.xml"));
            var error = Assert.Throws<UserException>(() => model.Load());
            Assert.Contains(Path.Combine(_site.Folder, "menus", "Main_Menu.xml"), error.Message);
        }
    }
}
