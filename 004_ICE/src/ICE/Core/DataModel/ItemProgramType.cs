/*
 * Starts at 1, so an unset value (0) matches neither member.
 */
namespace Ice.Core.DataModel
{
    public enum ItemProgramType
    {
        CobolProgram = 1,
        WindowsProgram = 2
    }
}
