/*
 * Turns a program-list XML string into an IFeed: the root's title becomes the feed title, and
 * every item element anywhere in the document becomes a factory-created IFeedItem appended to the
 * feed. A single item's XML can also be adapted on its own. Both public entry points parse through
 * the base class and share the private element-level mapping.
 */
using System;
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.DomainModel;
using Dordaren.Npr.Common.Repositories;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Dordaren.Npr.DataAccess
{
  /// <summary>
  /// This class will take XML representing the list of NPR feeds
  /// and adapt it to <see cref="IFeed"/>.
  /// </summary>
  public class FeedXmlAdapter : XmlAdapterBase, IFeedXmlAdapter
  {
    private IObjectFactory m_ObjectFactoryInstance;

    public FeedXmlAdapter(IObjectFactory factory)
    {
      if (factory == null)
      {
        throw new ArgumentNullException("factory",
          "factory is null.");
      }

      this.m_ObjectFactoryInstance = factory;
    }

    private IObjectFactory ObjectFactoryInstance
    {
      get { return m_ObjectFactoryInstance; }
    }

    /// <summary>
    /// Items are appended to toValue.FeedItems without clearing it first, so adapting twice into
    /// the same feed duplicates its entries. Descendants matches item elements at any depth, not
    /// only direct children of the root.
    /// </summary>
    public void Adapt(string fromValue, IFeed toValue)
    {
      if (string.IsNullOrEmpty(fromValue))
      {
        throw new ArgumentException("fromValue is null or empty.", "fromValue");
      }
      if (toValue == null)
      {
        throw new ArgumentNullException("toValue", "toValue is null.");
      }

      XDocument doc = StringToXDocument(fromValue);

      toValue.Title = XmlUtility.GetChildElementValue(
        doc.Root, "title", string.Empty);

      IEnumerable<XElement> items = doc.Descendants("item");

      IFeedItem current = null;

      foreach (XElement item in items)
      {
        current = ObjectFactoryInstance.Create<IFeedItem>();

        Adapt(item, current);

        toValue.FeedItems.Add(current);
      }
    }

    public void Adapt(string fromValue, IFeedItem toValue)
    {
      if(string.IsNullOrEmpty(fromValue))
      {
        throw new ArgumentException("fromValue is null or empty.", "fromValue");
      }
      if(toValue == null)
      {
        throw new ArgumentNullException("toValue", "toValue is null.");
      }

      XDocument doc = StringToXDocument(fromValue);

      Adapt(doc.Root, toValue);
    }

    /// <summary>
    /// Id comes from the item's id attribute. Title and additionalInfo pass through
    /// ReplaceUndisplayableHtml to strip em, strong and p tags, whereas the feed-level title is
    /// stored as read.
    /// </summary>
    private void Adapt(XElement fromValue, IFeedItem toValue)
    {
      if (fromValue == null)
      {
        throw new ArgumentNullException("fromValue", "fromValue is null.");
      }
      if (toValue == null)
      {
        throw new ArgumentNullException("toValue", "toValue is null.");
      }

      toValue.Id = XmlUtility.GetAttributeValue(fromValue, "id", string.Empty);
      toValue.Title = DataAccessUtility.ReplaceUndisplayableHtml(
        XmlUtility.GetChildElementValue(fromValue, "title", string.Empty));
      toValue.AdditionalInfo = DataAccessUtility.ReplaceUndisplayableHtml(
        XmlUtility.GetChildElementValue(fromValue, "additionalInfo", string.Empty));
    }
  }
}
