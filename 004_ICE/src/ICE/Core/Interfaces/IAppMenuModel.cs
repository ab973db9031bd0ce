using System.Collections.Generic;
using Ice.Core.DataModel;

namespace Ice.Core.Interfaces
{
    /// <summary>
    /// Represents the application menu and the available datasets
    /// </summary>
    public interface IAppMenuModel
    {
        void Load();
        ItemGroup Root { get; }
        Dataset LoadedDataset { get; }
        IEnumerable<Dataset> Datasets { get; }
        Item GetItem(string app, string key);
    }
}
