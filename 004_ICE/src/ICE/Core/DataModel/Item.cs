/*
 * Menu leaf that adds the owning application key, program name, program type and a custom flag to
 * ItemBase.
 */
namespace Ice.Core.DataModel
{
    public class Item : ItemBase
    {
        public string ApplicationKey { get; set; }

        public string ProgramName { get; set; }

        public ItemProgramType ProgramType { get; set; }

        public bool IsCustom { get; set; }

    }
}
