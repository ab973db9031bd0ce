/*
 * Builds the fixture for the Ice.Core tests. The constructor writes a config file, a dataset list,
 * a users file and menu files into a new temp folder. It then registers the runtime open command
 * in the registry and builds an Autofac container from Core.Module plus the site's path and user
 * objects. Tests resolve components, change files with Write and Read, and wait on the runtime
 * log. Dispose must run to remove the registry key and the folder. The assembly attribute turns
 * off parallel tests because the registry key and XDG_CONFIG_HOME are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using Ice.Core.Interfaces;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ice.Tests
{
    /// <summary>
    /// A config file, menu data and users in a temporary folder, the COBOL runtime stand-in
    /// registered as the cob_auto_file open command, and Ice.Core's components as the program
    /// joins them, with test doubles for the paths and the user that the WPF program holds.
    /// </summary>
    public sealed class MenuSite : IDisposable
    {
        /// <summary>
        /// Relative to HKEY_CLASSES_ROOT. The key's default value holds the runtime command line,
        /// and ShellTests reuses the same key.
        /// </summary>
        public const string RuntimeCommandKey = @"cob_auto_file\shell\open\command";

        /// <summary>
        /// A GUID in the name gives each site its own folder.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ice-" + Guid.NewGuid().ToString("N"));
        public readonly TestPaths Paths = new TestPaths();
        /// <summary>
        /// Only the short lowercase name is set, and it selects the current user from users.xml.
        /// </summary>
        public readonly TestUser User = new TestUser { UserNameShortLow = "jdoe" };
        private readonly IContainer _container;

        public MenuSite()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "menus"));
            Write("CBLCONFI", "CORPO_HOME=menus\nWINDOW-TITLE=Test Data\n# a comment\n1BAD=skipped\n");
            Write("multiDatasets.config", $"<multiDatasets><dataset name='Live' cblconfi='{Path.Combine(Folder, "CBLCONFI")}' /><dataset name='Trial' cblconfi='{Path.Combine(Folder, "CBLCONFI.tst")}' /></multiDatasets>");
            Write("users.xml", "<user-info><users><User name='jdoe' fullName='John Doe' email='jd@mail.test' isCentralAdmin='1' /><User name='asmith' fullName='Ann Smith' email='as@mail.test' isCentralAdmin='0' /></users></user-info>");
            // Users appear both as an element named after the login and as user elements with a
            // name attribute, one of them in a different case from its login.
            Write(@"menus/Main_Menu.xml", "<menus><jdoe><menu key='GL' name='General Ledger' /></jdoe><user name='ASmith'><menu key='AP' name='Accounts Payable' /><menu key='GL' name='General Ledger' /></user><user name='defaultUser'><menu key='AP' name='Accounts Payable' /></user></menus>");
            Write(@"menus/GL_Menu.xml", "<app><menu key='GL1' name='Journals'><item key='GL10' name='Enter Journal' program='gl\\glent' programType='1' /><item key='GL11' name='Journal Report' program='glrep.bat' programType='2' enabled='0' /></menu></app>");
            Write(@"menus/GL_custom.xml", "<app id='GL'><menu parent='GL1'><item key='X1' name='My Report' program='gl\\myrep' programType='1' /></menu></app>");
            Write(@"menus/AP_Menu.xml", "<app><item key='AP1' name='Vendors' program='ap\\vendor' programType='1' /></app>");
            // These are set after the files are written and before the registry write below, which
            // embeds the config location.
            Paths.CobolConfigFileLocation = Path.Combine(Folder, "CBLCONFI");
            Paths.FavoritesLocation = Path.Combine(Folder, "favorites.xml");

            using (var key = Registry.ClassesRoot.CreateSubKey(RuntimeCommandKey))
            {
                // The default value is the quoted runtime path followed by -c and the quoted
                // config path.
                key.SetValue(null, $"\"{RuntimePath}\" -c \"{Paths.CobolConfigFileLocation}\"");
            }

            var builder = new ContainerBuilder();
            builder.RegisterModule<Core.Module>();
            // These registrations come after the module, so they take the IAppPaths and
            // IUserContext roles, since Autofac uses the last registration of a service by
            // default.
            builder.RegisterInstance(Paths).As<IAppPaths>();
            builder.RegisterInstance(User).As<IUserContext>();
            _container = builder.Build();
        }

        public static string StubPath(string folder, string name)
        {
            var root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder to the first folder holding Ice.sln, and
            // stub paths are taken from there.
            while (!File.Exists(Path.Combine(root, "Ice.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            return Path.Combine(root, "stubs", folder, name);
        }

        /// <summary>
        /// Static, so the search above runs once per process.
        /// </summary>
        public static readonly string RuntimePath = StubPath("cobol", "wrun");

        public T Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        public void Write(string name, string text)
        {
            File.WriteAllText(Path.Combine(Folder, name), text);
        }

        public string Read(string name)
        {
            var path = Path.Combine(Folder, name);
            // A file that does not exist reads as empty, so WaitForRun can poll before the runtime
            // creates its log.
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>Waits for the runtime stand-in to log a run that holds the given text.</summary>
        public string WaitForRun(string text)
        {
            // Polls at most 100 times, 100 ms apart, about ten seconds in all. It returns the
            // first matching line, or null if none appeared.
            for (var i = 0; i < 100 && !Read("wrun.log").Contains(text); i++)
                Thread.Sleep(100);
            return Read("wrun.log").Split('\n').FirstOrDefault(l => l.Contains(text));
        }

        public void Dispose()
        {
            _container.Dispose();
            // The false argument lets this pass when the key is already gone.
            Registry.ClassesRoot.DeleteSubKeyTree(@"cob_auto_file", false);
            Directory.Delete(Folder, true);
        }
    }

    public class TestPaths : IAppPaths
    {
        public string CobolConfigFileLocation { get; set; }
        public string PrilarexFileLocation { get; set; }
        public string FavoritesLocation { get; set; }
        public string HelpUrl { get; set; }
    }

    public class TestUser : IUserContext
    {
        public string UserName { get; set; }
        public string UserNameShortLow { get; set; }
    }
}
