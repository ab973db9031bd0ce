/*
 * Dataset kinds, inferred from a config file's extension.
 */
namespace Ice.Core.DataModel
{
    public enum DataSetType
    {
        Normal = 0,
        Test = 1,
        Training = 2,
        Locked = 3
    }
}
