using Ice.Core.DataModel;
using System.Collections.Generic;

namespace Ice.Core.Interfaces
{
    /// <summary>
    /// Reads the multiple dataset configuration
    /// </summary>
    public interface IMultiDatasetConfigReader
    {
        IEnumerable<Dataset> ReadConfiguration();
    }
}
