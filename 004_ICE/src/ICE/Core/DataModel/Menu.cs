/*
 * Container listing the Application groups of a menu.
 */
using System.Collections.Generic;

namespace Ice.Core.DataModel
{
    public class Menu
    {
        public IEnumerable<Application> Applications { get; set; }
    }
}
