/*
 * ItemGroup subtype with no members of its own, used by Menu.Applications.
 */
namespace Ice.Core.DataModel
{
    public class Application : ItemGroup
    {
    }
}
