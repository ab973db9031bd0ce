/*
 * Empty class that declares no members and holds no data.
 */
using Ice.Core.Internal;

namespace Ice.Core.DataModel
{
    public class CustomMenu
    {
    }
}
