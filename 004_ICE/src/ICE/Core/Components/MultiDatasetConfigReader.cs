/*
 * Turns the optional multi-dataset XML into Dataset records. Each dataset element under the
 * multiDatasets root supplies a name and a config path, and a type is inferred from the path's
 * extension. IsLoaded is set when that path equals the current CobolConfigPath according to
 * FileUtils.PathsAreEqual. A missing document gives an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Ice.Core.DataModel;
using Ice.Core.Interfaces;
using Ice.Common;

namespace Ice.Core.Components
{
    /// <summary>
    /// Base implementation of IMultiDatasetConfigReader
    /// </summary>
    public class MultiDatasetConfigReader : IMultiDatasetConfigReader
    {
        private readonly ICobolConfig _cobolConfig;

        private readonly IMenuDocumentResolver _documentResolver;

        public MultiDatasetConfigReader(ICobolConfig cobolConfig, IMenuDocumentResolver documentResolver)
        {
            _cobolConfig = cobolConfig;
            _documentResolver = documentResolver;
        }

        public IEnumerable<Dataset> ReadConfiguration()
        {
            var doc = _documentResolver.GetMultiDatasetDocument();
            if(doc == null)
            {
                return Enumerable.Empty<Dataset>();
            }

            // A missing multiDatasets root, or a dataset element without either attribute, throws
            // NullReferenceException. ToList evaluates every IsLoaded against CobolConfigPath at
            // read time. More than one entry can come out as loaded.
            return doc.Element("multiDatasets").Elements("dataset").Select(ds => new { ds, configPath = ds.Attribute("cblconfi").Value })
                                                                .Select(a => new Dataset {
                                                                    Name = a.ds.Attribute("name").Value,
                                                                    ConfigPath = a.configPath,
                                                                    IsLoaded = FileUtils.PathsAreEqual(_cobolConfig.CobolConfigPath, a.configPath),
                                                                    Type = InferDataSetTypeFromExtension(a.configPath)
                                                                 })
                                                                .ToList(); 
            
        }

        /// <summary>
        /// Checks only the suffix, case-insensitively: "DATA.TST" is Test, "a.trn" Training and
        /// "a.lck" Locked; any other ending, including no extension, is Normal.
        /// </summary>
        private static DataSetType InferDataSetTypeFromExtension(string path)
        {
            if(path.EndsWith(".tst", System.StringComparison.OrdinalIgnoreCase))
            {
                return DataSetType.Test;
            }

            if(path.EndsWith(".trn", System.StringComparison.OrdinalIgnoreCase))
            {
                return DataSetType.Training;
            }

            if(path.EndsWith(".lck", System.StringComparison.OrdinalIgnoreCase))
            {
                return DataSetType.Locked;
            }

            return DataSetType.Normal;
        }
    }
}
