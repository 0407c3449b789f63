/*
 * Gives each adapter subclass a shared StringToXDocument that delegates parsing to XmlUtility.
 */
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.DomainModel;
using System.Xml.Linq;

namespace Dordaren.Npr.DataAccess
{
  public abstract class XmlAdapterBase
  {
    public XDocument StringToXDocument(string fromValue)
    {
      return XmlUtility.StringToXDocument(fromValue);
    }
  }
}
