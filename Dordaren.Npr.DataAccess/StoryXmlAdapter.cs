/*
 * Maps query-API XML onto IStoryList and IStory objects. Each public Adapt parses its string
 * through the base class and hands the root element to a private overload. The list overload reads
 * the list's links, title and teasers, then builds one IStory per story element found anywhere
 * beneath it. The story overload fills scalar fields directly and delegates the show,
 * organization, audio, paragraph and byline sections to helpers. Each helper reads its own child
 * element, and most reset their fields to empty or default values when that element is absent.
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
  /// This class will take XML returned by the query API and 
  /// adapt the data to <see cref="IStory"/> and <see cref="IStoryList"/>
  /// </summary>
  public class StoryXmlAdapter : XmlAdapterBase, IStoryXmlAdapter
  {
    private IObjectFactory m_ObjectFactoryInstance;

    public StoryXmlAdapter(IObjectFactory factory)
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

      XDocument doc = StringToXDocument(fromValue);

      Adapt(doc.Root, toValue);
    }

    private void Adapt(XElement fromValue, IStoryList toValue)
    {
      if (fromValue == null)
      {
        throw new ArgumentNullException("fromValue", "fromValue is null.");
      }
      if (toValue == null)
      {
        throw new ArgumentNullException("toValue", "toValue is null.");
      }

      // The list's own links are read before its stories; title and teasers are sanitized, but the
      // links are stored as read.
      toValue.UrlToHtml = XmlUtility.GetChildElementValue(fromValue,
        "link",  //name of element
        "type",  //name of attribute
        "html",  //attribute value that denotes html link
        string.Empty);

      toValue.UrlToApi = XmlUtility.GetChildElementValue(fromValue,
        "link",  //name of element
        "type",  //name of attribute
        "api",  //attribute value that denotes api link
        string.Empty);

      toValue.Title = DataAccessUtility.ReplaceUndisplayableHtml(
        XmlUtility.GetChildElementValue(fromValue, "title", string.Empty));
      toValue.Teaser = DataAccessUtility.ReplaceUndisplayableHtml(
        XmlUtility.GetChildElementValue(fromValue, "teaser", string.Empty));
      toValue.TeaserMini = DataAccessUtility.ReplaceUndisplayableHtml(
        XmlUtility.GetChildElementValue(fromValue, "miniTeaser", string.Empty));

      // Descendants returns story elements at any depth under the root. They are appended to
      // toValue.Stories without clearing it, so repeating the call on one list duplicates its
      // stories.
      IEnumerable<XElement> stories = fromValue.Descendants("story");

      if (stories != null)
      {
        IStory currentStory;

        foreach (XElement story in stories)
        {
          currentStory = ObjectFactoryInstance.Create<IStory>();

          Adapt(story, currentStory);

          toValue.Stories.Add(currentStory);
        }
      }
    }

    public void Adapt(string fromValue, IStory toValue)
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

      Adapt(doc.Root, toValue);
    }

    /// <summary>
    /// Id comes from the story element's id attribute. The three link lookups differ only in the
    /// type value: html, api or short. Text fields pass through ReplaceUndisplayableHtml, while
    /// both dates are read with DateTime.MinValue as the supplied default.
    /// </summary>
    private void Adapt(XElement fromValue, IStory toValue)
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

      toValue.UrlToHtml = XmlUtility.GetChildElementValue(fromValue,
        "link",  //name of element
        "type",  //name of attribute
        "html",  //attribute value that denotes html link
        string.Empty);

      toValue.UrlToApi = XmlUtility.GetChildElementValue(fromValue,
        "link",  //name of element
        "type",  //name of attribute
        "api",  //attribute value that denotes api link
        string.Empty);

      toValue.UrlShort = XmlUtility.GetChildElementValue(fromValue,
        "link",  //name of element
        "type",  //name of attribute
        "short",  //attribute value that denotes short link
        string.Empty);

      toValue.Title = DataAccessUtility.ReplaceUndisplayableHtml(
        XmlUtility.GetChildElementValue(fromValue, "title", string.Empty));
      toValue.Teaser = DataAccessUtility.ReplaceUndisplayableHtml(
        XmlUtility.GetChildElementValue(fromValue, "teaser", string.Empty));
      toValue.TeaserMini = DataAccessUtility.ReplaceUndisplayableHtml(
        XmlUtility.GetChildElementValue(fromValue, "miniTeaser", string.Empty));
      toValue.Slug = DataAccessUtility.ReplaceUndisplayableHtml(
        XmlUtility.GetChildElementValue(fromValue, "slug", string.Empty));

      toValue.StoryDate = XmlUtility.GetChildElementValue(fromValue,
        "storyDate", DateTime.MinValue);
      toValue.PublishDate = XmlUtility.GetChildElementValue(
        fromValue, "pubDate", DateTime.MinValue);

      // Each helper writes its own separate set of fields, so their relative order does not change
      // the result. All of them run after the scalar fields.
      AdaptShowInformation(fromValue, toValue);
      AdaptOrganizationInformation(fromValue, toValue);
      AdaptAudioInformation(fromValue, toValue);
      AdaptParagraphs(fromValue, toValue);
      AdaptByline(fromValue, toValue);
    }

    /// <summary>
    /// A story without a byline element gets an empty Author; otherwise the name child of byline is
    /// used.
    /// </summary>
    private void AdaptByline(XElement fromValue, IStory toValue)
    {
      XElement bylineElement =
        XmlUtility.GetChildElement(fromValue, "byline");

      if (bylineElement == null)
      {
        toValue.Author = string.Empty;
      }
      else
      {
        toValue.Author = XmlUtility.GetChildElementValue(bylineElement, "name", string.Empty);
      }
    }

    /// <summary>
    /// Without a text element the method returns early, leaving Paragraphs as it was. Each
    /// paragraph element below text, at any depth, becomes one IParagraph. Its text is the
    /// element's Value, which joins all descendant text without markup, and is then sanitized.
    /// </summary>
    private void AdaptParagraphs(XElement fromValue, IStory toValue)
    {
      XElement textElement = XmlUtility.GetChildElement(fromValue, "text");

      if (textElement == null)
      {
        return;
      }

      IEnumerable<XElement> paragraphs = textElement.Descendants("paragraph");

      IParagraph paragraph;

      foreach (XElement paragraphXml in paragraphs)
      {
        paragraph = ObjectFactoryInstance.Create<IParagraph>();
        paragraph.Text = DataAccessUtility.ReplaceUndisplayableHtml(paragraphXml.Value);
        toValue.Paragraphs.Add(paragraph);
      }
    }

    /// <summary>
    /// A missing audio element resets the duration to 0 and both URLs to empty. With audio but no
    /// format child, the duration is still read, while UrlToMp3 and UrlToWindowsMedia keep whatever
    /// values toValue held before.
    /// </summary>
    private void AdaptAudioInformation(XElement fromValue, IStory toValue)
    {
      XElement audioElement =
        XmlUtility.GetChildElement(fromValue, "audio");

      if (audioElement == null)
      {
        toValue.Duration = 0;
        toValue.UrlToMp3 = string.Empty;
        toValue.UrlToWindowsMedia = string.Empty;
        return;
      }

      toValue.Duration = XmlUtility.GetChildElementValue(
        audioElement, "duration", 0);

      XElement formatElement =
        XmlUtility.GetChildElement(audioElement, "format");

      if (formatElement != null)
      {
        toValue.UrlToMp3 = XmlUtility.GetChildElementValue(
          formatElement, "mp3", string.Empty);
        toValue.UrlToWindowsMedia = XmlUtility.GetChildElementValue(
          formatElement, "wm", string.Empty);
      }
    }

    /// <summary>
    /// Name and website come from child elements, but the abbreviation comes from an orgAbbr
    /// attribute on the organization element itself. A missing organization element clears all
    /// three.
    /// </summary>
    private void AdaptOrganizationInformation(XElement fromValue, IStory toValue)
    {
      XElement orgElement =
        XmlUtility.GetChildElement(fromValue, "organization");

      if (orgElement == null)
      {
        toValue.OrganizationName = string.Empty;
        toValue.OrganizationUrl = string.Empty;
        toValue.OrganizationAbbreviation = string.Empty;
        return;
      }

      toValue.OrganizationName = XmlUtility.GetChildElementValue(
        orgElement, "name", string.Empty);

      toValue.OrganizationUrl = XmlUtility.GetChildElementValue(
        orgElement, "website", string.Empty);

      toValue.OrganizationAbbreviation = XmlUtility.GetAttributeValue(
        orgElement, "orgAbbr", string.Empty);
    }

    /// <summary>
    /// A missing show element gives ShowDate DateTime.MinValue, but when show is present,
    /// DateTime.Now is passed as the default for showDate. The two cases therefore use different
    /// fallback dates.
    /// </summary>
    private void AdaptShowInformation(XElement fromValue, IStory toValue)
    {
      XElement showElement =
        XmlUtility.GetChildElement(fromValue, "show");

      if (showElement == null)
      {
        toValue.ShowDate = DateTime.MinValue;
        toValue.ShowName = string.Empty;
        return;
      }

      toValue.ShowDate = XmlUtility.GetChildElementValue(showElement, "showDate", DateTime.Now);

      toValue.ShowName = XmlUtility.GetChildElementValue(
        showElement, "program", string.Empty);
    }
  }
}
