using System.Xml.Linq;

namespace Ice.Core.Interfaces
{
    /// <summary>
    ///     Source of the user xml data
    /// </summary>
    public interface IUserXmlDataSource
    {
        XDocument GetUserXml();
    }
}
