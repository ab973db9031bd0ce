using System.Diagnostics;

namespace Ice.Core.Interfaces
{
    /// <summary>
    /// Represents the cobol program launcher.
    /// </summary>
    public interface ICobolProgramLauncher
    {
        /// <summary>
        /// Runs a program with the given name.
        /// </summary>
        Process RunProgram(string name, params string[] args);

        /// <summary>
        /// Runs the environment debugging program.
        /// </summary>
        void RunEnvironmentProgram();

        /// <summary>
        /// Runs the version report program.
        /// </summary>
        void RunVersionReportProgram();

        /// <summary>
        /// Runs the dialog box that displays version info for the client and server.
        /// </summary>
        void ShowVersionDialog();
    }
}
