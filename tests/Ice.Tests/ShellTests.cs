/*
 * Tests two Ice.Shell types against the real file system and registry. UpdateInvoker writes its
 * settings to an XML file beside the updater program, runs the updater and turns the status it
 * reports into an UpdateResult. ConfigFile finds the default config path, first in the application
 * settings file and otherwise in the registered runtime command. Each test uses its own temp
 * folder as XDG_CONFIG_HOME, so ApplicationData resolves there. Dispose restores the variable and
 * removes the registry key.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ice.Shell;
using Microsoft.Win32;
using Xunit;

namespace Ice.Tests
{
    public class ShellTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "iceshell-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ShellTests()
        {
            Directory.CreateDirectory(_folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            Registry.ClassesRoot.DeleteSubKeyTree("cob_auto_file", false);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void The_updater_receives_the_launch_settings_and_its_status_decides_the_result()
        {
            var updater = MenuSite.StubPath("updater", "IxroliaUpd");
            // The settings file is written next to the updater executable, not in the temp folder.
            var received = Path.Combine(Path.GetDirectoryName(updater), "UpdateConfiguration.xml");
            // The constructor's callback stores the result, so the test can check that it matches
            // the value InvokeUpdater returns.
            UpdateResult? reported = null;
            var invoker = new UpdateInvoker(r => reported = r)
            {
                ApplicationType = ApplicationType.Client,
                ApplicationName = "Central Pro",
                FullPathToApplicationExecutable = "/opt/centralpro/Ice.exe",
                ApplicationDeploymentBasePath = "/opt/centralpro",
                ApplicationRootRegistryKey = @"SOFTWARE\Ixrolia Technologies\Central Pro",
                ApplicationUserRootRegistryKey = @"SOFTWARE\Ixrolia Technologies\Central Pro",
                CommandLineArguments = "-c /data/CBLCONFI",
                UpdateExecutableLocation = updater,
                UpdateServer = "updates.test",
                UpdateURI = "/CentralPro/Content",
                AllowBypassingUpdates = false
            };

            // With no arguments, the updater reports that no new updates are available.
            Assert.Equal(UpdateResult.NoNewUpdatesAvailable, invoker.InvokeUpdater());
            var document = XDocument.Load(received).Root;
            // Finds a setting by element name two levels below the root, in any section. Single
            // fails if the name is absent or repeated.
            Func<string, string> value = path => document.Elements().SelectMany(s => s.Elements()).Single(e => e.Name == path).Value;
            // Values are written as text: the enum as its name, the protocol as http although none
            // was set, and the bypass flag as lowercase false.
            Assert.Equal(new[] { "Central Pro", "Client", "/opt/centralpro/Ice.exe", "-c /data/CBLCONFI", "http", "updates.test", "/CentralPro/Content", "false" },
                new[] { "ApplicationName", "ApplicationType", "ExecutablePath", "CommandLineArguments", "UpdateProtocol", "UpdateHost", "UpdateBaseURI", "AllowUpdateBypass" }.Select(value));
            Guid handleName;
            // The wait handle is named with a new GUID.
            Assert.True(Guid.TryParse(value("WaitHandleName"), out handleName));
            // Before any database information is set, the Database section has no children.
            Assert.Empty(document.Element("Database").Elements());

            invoker.SetDatabaseInstanceInformation("SQL1", "Windows");
            invoker.AddDatabaseMapping("Main", "Main_Live");
            // Each argument string sets the status the updater reports: 1, 2 and 3 map to specific
            // results, and the unrecognised 9 maps to Undertermined. The callback receives the
            // same value each time.
            foreach (var status in new[] { Tuple.Create("1", UpdateResult.ErrorCheckingForUpdates), Tuple.Create("2", UpdateResult.UpdateCanceled),
                                           Tuple.Create("3", UpdateResult.ConfigurationFileError), Tuple.Create("9", UpdateResult.Undertermined) })
            {
                invoker.UpdateExecutableArguments = status.Item1;
                Assert.Equal(status.Item2, invoker.InvokeUpdater());
                Assert.Equal(status.Item2, reported);
            }

            // The file is rewritten on every run, so the last run's copy holds the instance and
            // mapping set above.
            var instance = XDocument.Load(received).Root.Element("Database").Element("Instance");
            // Deleted here because it lies in the repository's stub folder, which Dispose does not
            // clean.
            File.Delete(received);
            Assert.Equal("SQL1", (string)instance.Attribute("Name"));
            Assert.Equal("Main_Live", (string)instance.Element("Database").Attribute("PhysicalName"));
        }

        [Fact]
        public void The_config_path_comes_from_the_settings_file_which_is_marked_running()
        {
            var config = Path.Combine(_folder, "CBLCONFI");
            File.WriteAllText(config, "CORPO_HOME=menus\n");
            // ApplicationData resolves under XDG_CONFIG_HOME, which is this test's folder.
            var settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixrolia Technologies", "Prilarex");
            Directory.CreateDirectory(Path.GetDirectoryName(settings));
            File.WriteAllText(settings, $"<Settings><ICE><setting name='Running'><value>false</value></setting><setting name='CobolConfigFileLocation'><value>{config}</value></setting></ICE></Settings>");

            Assert.Equal(config, new ConfigFile().GetDefaultConfigurationPath());

            var running = XDocument.Load(settings).Descendants("setting").Where(s => (string)s.Attribute("name") == "Running").ToList();
            // Reading the path also rewrites the same file with Running set to true, and there is
            // still exactly one Running entry.
            Assert.Equal("true", running.Single().Element("value").Value);
        }

        [Fact]
        public void The_config_path_comes_from_the_registered_cobol_command_when_the_settings_name_none()
        {
            var quoted = Path.Combine(_folder, "Data Set", "CBLCONFI");
            using (var key = Registry.ClassesRoot.CreateSubKey(MenuSite.RuntimeCommandKey))
            {
                // While the key has no command value, no path is found and the result is null.
                Assert.Null(new ConfigFile().GetDefaultConfigurationPath());

                key.SetValue(null, $"\"{MenuSite.RuntimePath}\" -c \"{quoted}\"");
                // The path holds a space, so it is quoted after -c, and the quotes are removed
                // from the result.
                Assert.Equal(quoted, new ConfigFile().GetDefaultConfigurationPath());

                key.SetValue(null, $"{MenuSite.RuntimePath} -c {_folder}/CBLCONFI %1");
                // Unquoted, the path ends at the next space, so the trailing %1 is not part of it.
                Assert.Equal($"{_folder}/CBLCONFI", new ConfigFile().GetDefaultConfigurationPath());
            }
        }
    }
}
