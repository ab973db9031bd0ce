/*
 * Contract for starting a Windows program by its name.
 */
namespace Ice.Core.Interfaces
{
    public interface IWindowsProgramLauncher
    {
        void RunProgram(string name);
    }
}
