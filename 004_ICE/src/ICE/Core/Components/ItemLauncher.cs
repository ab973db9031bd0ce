/*
 * Dispatches a menu Item to the COBOL or Windows launcher according to its ProgramType, passing
 * only its ProgramName.
 */
using System;
using Ice.Core.DataModel;
using Ice.Core.Interfaces;

namespace Ice.Core.Components
{
    /// <summary>
    /// Base implementation of IItemLauncher - determines whether item is cobol or windows program and issues a direct call
    /// </summary>
    public class ItemLauncher : IItemLauncher
    {
        private readonly ICobolProgramLauncher _cobolProgramLauncher;
        private readonly IWindowsProgramLauncher _windowsProgramLauncher;

        public ItemLauncher(ICobolProgramLauncher cobolProgramLauncher, IWindowsProgramLauncher windowsProgramLauncher)
        {
            _cobolProgramLauncher = cobolProgramLauncher;
            _windowsProgramLauncher = windowsProgramLauncher;
        }

        public void LaunchItem(Item item)
        {
            switch (item.ProgramType)
            {
                case ItemProgramType.CobolProgram:
                    _cobolProgramLauncher.RunProgram(item.ProgramName);
                    break;
                case ItemProgramType.WindowsProgram:
                    _windowsProgramLauncher.RunProgram(item.ProgramName);
                    break;
                // Any ProgramType outside the two enum members throws; an unset value is 0, which
                // ItemProgramType does not define, so it lands here too.
                default:
                    throw new InvalidOperationException($"Unrecognized program type: {item.ProgramType}");
            }
        }
    }
}
