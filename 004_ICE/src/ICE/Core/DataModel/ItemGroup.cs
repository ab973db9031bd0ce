/*
 * Menu node with child items; Items is null when children were not loaded.
 */
using System.Collections.Generic;

namespace Ice.Core.DataModel
{
    public class ItemGroup : ItemBase
    {  
        public IEnumerable<ItemBase> Items { get; set; }
    }
}
