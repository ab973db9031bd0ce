using Ice.Core.Internal;

using durados.Common;

namespace Ice.Core.DataModel
{
    public class CustomMenu
    {
    }
}
