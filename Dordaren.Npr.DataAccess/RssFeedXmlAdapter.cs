/*
 * Maps an RSS document onto an IStoryList: the channel element under the root supplies the list
 * title and description, and each item below the channel becomes a factory-created IStory. RSS
 * carries no separate short teaser or body, so the description fills Teaser, TeaserMini and a
 * single paragraph. The enclosure url becomes the MP3 link, and pubDate sets both dates.
 */
using System;
using Dordaren.Npr.Common;
using Dordaren.Npr.Common.DomainModel;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Dordaren.Npr.DataAccess
{
  public class RssFeedXmlAdapter : XmlAdapterBase, IRssFeedXmlAdapter
  {
    private IObjectFactory m_ObjectFactoryInstance;

    public RssFeedXmlAdapter(IObjectFactory factory)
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
    /// Used for a structural problem in the document, so a missing channel surfaces as
    /// InvalidOperationException rather than as an argument exception.
    /// </summary>
    private void AssertIsNotNull(object instance, string message)
    {
      if (instance == null)
      {
        throw new InvalidOperationException(message);
      }
    }

    public void Adapt(string fromValue, IStoryList toValue)
    {
      if (string.IsNullOrEmpty(fromValue))
      {
        throw new ArgumentException("fromValue is null or empty.", "fromValue");
      }
      if (toValue == null)
      {
        throw new ArgumentNullException("toValue", "toValue is null.");
      }

      XDocument doc =
        StringToXDocument(fromValue);

      XElement channelElement =
        XmlUtility.GetChildElement(doc.Root, "channel");

      AssertIsNotNull(channelElement, "Channel element does not exist or could not be found.");

      toValue.Title = XmlUtility.GetChildElementValue(channelElement, 
        "title", string.Empty);

      toValue.Teaser = XmlUtility.GetChildElementValue(channelElement,
        "description", string.Empty);
      // The channel has only one description, so the mini teaser is a copy of the full teaser.
      toValue.TeaserMini = toValue.Teaser;

      IEnumerable<XElement> rssItems = channelElement.Descendants("item");

      IStory currentStory = null;

      foreach (XElement item in rssItems)
      {
        currentStory = ObjectFactoryInstance.Create<IStory>();

        Adapt(item, currentStory);

        toValue.Stories.Add(currentStory);
      }
    }

    /// <summary>
    /// The sanitized description is reused as the story's only paragraph and is appended to
    /// whatever Paragraphs already holds.
    /// </summary>
    private void Adapt(XElement fromValue, IStory toValue)
    {
      if (fromValue == null)
      {
        throw new ArgumentNullException(
          "fromValue", "fromValue is null.");
      }

      if (toValue == null)
      {
        throw new ArgumentNullException(
          "toValue", "toValue is null.");
      }

      toValue.Title = XmlUtility.GetChildElementValue(fromValue, "title", string.Empty);
      toValue.Teaser = DataAccessUtility.ReplaceUndisplayableHtml(
        XmlUtility.GetChildElementValue(fromValue, "description", string.Empty));
      toValue.TeaserMini = toValue.Teaser;

      IParagraph contentParagraphInstance = ObjectFactoryInstance.Create<IParagraph>();
      contentParagraphInstance.Text = toValue.Teaser;
      toValue.Paragraphs.Add(contentParagraphInstance);

      XElement enclosure =
        XmlUtility.GetChildElement(fromValue, "enclosure");

      // An item without an enclosure gets an empty MP3 URL rather than keeping a previous value.
      if (enclosure == null)
      {
        toValue.UrlToMp3 = string.Empty;
      }
      else
      {
        toValue.UrlToMp3 = XmlUtility.GetAttributeValue(enclosure, "url", string.Empty);
      }

      string pubDate = XmlUtility.GetChildElementValue(fromValue, "pubDate", string.Empty);

      if (pubDate == null)
      {
        toValue.PublishDate = new DateTime(1970, 1, 1);
        toValue.StoryDate = toValue.PublishDate;
      }
      else
      {
        // pubDate is parsed with DateTime.TryParse under the current culture. Text it cannot read,
        // such as "not a date", leaves PublishDate at 1970-01-01. StoryDate is set to PublishDate
        // in both branches.
        DateTime pubDateValue = DateTime.MinValue;

        if (DateTime.TryParse(pubDate, out pubDateValue))
        {
          toValue.PublishDate = pubDateValue;
        }
        else
        {
          toValue.PublishDate = new DateTime(1970, 1, 1);
        }
        toValue.StoryDate = toValue.PublishDate;
      }
    }
  }
}
