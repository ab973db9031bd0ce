/*
 * Starts the named program or file through Process.Start, with no arguments.
 */
using System.Diagnostics;
using Ice.Core.Interfaces;

namespace Ice.Core.Components
{
    class WindowsProgramLauncher : IWindowsProgramLauncher
    {
        public void RunProgram(string name)
        {
            Process.Start(name);
        }
    }
}
