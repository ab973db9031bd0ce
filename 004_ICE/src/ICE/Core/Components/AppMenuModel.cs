/*
 * Builds the in-memory application menu for the current user. Load reads the menu tree for the
 * user's short lower-case name and indexes every leaf Item under a composite "app(key)" string. It
 * then reads the dataset list and records the first dataset marked as loaded. Root, AllItems,
 * GetItem, Datasets and LoadedDataset stay null or unusable until Load runs, and each Load
 * replaces all of them.
 */
using System.Collections.Generic;
using Ice.Common.Extensions;
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using System.Linq;

namespace Ice.Core.Components
{
    /// <summary>
    /// Base implementation of IAppMenuModel
    /// </summary>
    public class AppMenuModel : IAppMenuModel
    {
        #region instance members

        private readonly IUserContext _userContext;

        private readonly IAppMenuReader _appMenuReader;

        private readonly IMultiDatasetConfigReader _multiDatasetReader;

        private ItemGroup _root;

        /// <summary>
        /// Index of every Item under the root, keyed by GetItemKey(application group key, item
        /// key); rebuilt on each Load.
        /// </summary>
        private IDictionary<string, Item> _allItems;

        #endregion

        #region constructor

        public AppMenuModel(IAppMenuReader appMenuReader, IMultiDatasetConfigReader multiDatasetReader, IUserContext userContext)
        {
            _appMenuReader = appMenuReader;
            _multiDatasetReader = multiDatasetReader;
            _userContext = userContext;
        }
        #endregion

        #region Implementation of IAppMenuModel

        public void Load()
        {
            // The root must be read before GetAllItems below, which walks it.
            _root = _appMenuReader.ReadAppMenuData(_userContext.UserNameShortLow);
            _allItems = GetAllItems(_root);
            // Materialised once, so repeated enumeration of Datasets doesn't run the reader's
            // query again.
            Datasets = _multiDatasetReader.ReadConfiguration().ToList();
            // Null when no dataset has IsLoaded, including when the dataset configuration is
            // empty.
            LoadedDataset = Datasets.FirstOrDefault(a => a.IsLoaded);
        }

        public ItemGroup Root => _root;

        public Item GetItem(string app, string key)
        {
            // Throws KeyNotFoundException when no item has that pair; for app "abc" and key "x1"
            // the lookup key is "abc(x1)".
            return _allItems[GetItemKey(app, key)];
        }

        public IDictionary<string, Item> AllItems => _allItems;

        public IEnumerable<Dataset> Datasets { get; private set; }

        public Dataset LoadedDataset { get; private set; }

        #endregion


        #region helpers
        /// <summary>
        /// Every direct child of root must be an ItemGroup, or Cast throws; each such group is one
        /// application whose whole subtree is flattened with GetChildItems and filtered to Item
        /// leaves. Two items with the same application and key form one group, and Single then
        /// throws InvalidOperationException, so a duplicate key fails the whole Load.
        /// </summary>
        private static IDictionary<string, Item> GetAllItems(ItemGroup root)
        {
            return root.Items
                .Cast<ItemGroup>()
                .Select(a => new
                {
                    Application = a.Key,
                    AllItems = a.Items.Flatten(GetChildItems).OfType<Item>()
                })
                .SelectMany(a => a.AllItems, (a, item) => new
                {
                    a.Application,
                    Item = item,
                    Key = GetItemKey(a.Application, item.Key)
                })
                .GroupBy(a => a.Key)
                .ToList()
                .ToDictionary(a => a.Key, a => a.Single().Item);
        }
        /// <summary>
        /// Child selector for Flatten: a group yields its Items, and anything else is a leaf with
        /// no children.
        /// </summary>
        private static IEnumerable<ItemBase> GetChildItems(ItemBase parent)
        {
            var group = parent as ItemGroup;
            if (group != null)
            {
                return group.Items;
            }

            return System.Linq.Enumerable.Empty<ItemBase>();
        }

        /// <summary>
        /// For app "abc" and key "x1" this yields "abc(x1)".
        /// </summary>
        private static string GetItemKey(string app, string key)
        {
            return $"{app}({key})";
        }

        #endregion
    }
}
