/*
 * Starts the cobol runtime as a new process whose command line is the config argument followed by
 * either a quoted program name with quoted arguments or the version switch. Runtime path and
 * config argument are read from ICobolConfig at each launch, so a changed config location takes
 * effect on the next start.
 */
using Ice.Core.Interfaces;
using System.Diagnostics;
using System.Linq;

namespace Ice.Core.Components
{
    /// <summary>
    /// Implementation of ICobolProgramLauncher that starts the cobol runtime with the loaded config file
    /// </summary>
    public class CobolProgramLauncher : ICobolProgramLauncher
    {
        private const string VersionReportProgram = "cc\\cversion";
        private const string EnvironmentProgram = "cc\\cenviron";
        private const string VersionDialogArgument = "-v";

        private readonly ICobolConfig _cobolConfig;

        public CobolProgramLauncher(ICobolConfig cobolConfig)
        {
            _cobolConfig = cobolConfig;
        }

        public Process RunProgram(string name, params string[] args)
        {
            // Each part is quoted on its own so that spaces stay inside it; example: name
            // cc\cversion with args a and b gives "cc\cversion" "a" "b".
            return StartRuntime(string.Join(" ", new[] { name }.Concat(args).Select(a => $"\"{a}\"")));
        }

        public void RunEnvironmentProgram()
        {
            RunProgram(EnvironmentProgram);
        }

        public void RunVersionReportProgram()
        {
            RunProgram(VersionReportProgram);
        }

        public void ShowVersionDialog()
        {
            StartRuntime(VersionDialogArgument);
        }

        private Process StartRuntime(string arguments)
        {
            this.Log().Debug("Running {0} {1} {2}", _cobolConfig.CobolRuntimePath, _cobolConfig.CobolRuntimeArgs, arguments);
            // With UseShellExecute false the runtime path must name an executable, which is
            // started directly.
            return Process.Start(new ProcessStartInfo(_cobolConfig.CobolRuntimePath, _cobolConfig.CobolRuntimeArgs + " " + arguments)
            {
                UseShellExecute = false
            });
        }
    }
}
