/*
 * Property bag describing a named dataset: its config path, whether it is loaded, and its
 * DataSetType.
 */
using System;

namespace Ice.Core.DataModel
{
    public class Dataset
    {
        public string Name { get; set; }

        public string ConfigPath { get; set; }

        public bool IsLoaded { get; set; }

        public DataSetType Type { get; set; }
    }
}
