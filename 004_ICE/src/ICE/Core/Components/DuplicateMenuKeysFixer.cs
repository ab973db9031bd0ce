using Ice.Core.Interfaces;
using Ice.Core.Internal;
using System.Linq;

namespace Ice.Core.Components
{
    /// <summary>
    /// Implementation of IDuplicateMenuKeysFixer: gives each custom menu item whose key is already used
    /// in its application a new key, and saves that custom menu file. The application menu files are
    /// the server's and stay as they are.
    /// </summary>
    public class DuplicateMenuKeysFixer : IDuplicateMenuKeysFixer
    {
        private readonly ICobolApplicationData _cobolAppData;
        private readonly IMenuDocumentResolver _documentResolver;

        public DuplicateMenuKeysFixer(ICobolApplicationData cobolAppData, IMenuDocumentResolver documentResolver)
        {
            _cobolAppData = cobolAppData;
            _documentResolver = documentResolver;
        }

        public void AttemptToCorrectDuplicateKeys()
        {
            foreach (var appKey in _cobolAppData.AllApplications.Select(a => a.Key))
            {
                var customDocument = _documentResolver.GetCustomMenuDocument(appKey);
                if (customDocument == null) continue;

                var menuDocument = _documentResolver.GetApplicationMenuDocument(appKey);
                var seenKeys = XmlUtils.GetKeys(menuDocument);
                var allKeys = XmlUtils.GetKeys(menuDocument, customDocument);
                var corrected = false;
                foreach (var item in customDocument.Descendants("item"))
                {
                    var key = item.Attribute("key").Value;
                    if (seenKeys.Add(key)) continue;

                    var newKey = XmlUtils.NewKey(allKeys);
                    this.Log().Info("Custom menu item key {0} of {1} is already used; it becomes {2}", key, appKey, newKey);
                    item.SetAttributeValue("key", newKey);
                    seenKeys.Add(newKey);
                    corrected = true;
                }

                if (corrected)
                {
                    customDocument.Save(_documentResolver.GetCustomMenuDocumentPath(appKey));
                }
            }
        }
    }
}
