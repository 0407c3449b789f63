/*
 * Saves the current story view model as XML text in the base class's state store under
 * SERIALIZATION_KEY_STORY and rebuilds it from there. Writing puts each scalar property in a named
 * child element of a story root, followed by a Paragraphs element with one Paragraph per paragraph
 * text. Reading takes the same names back, passing a fallback of an empty string, a new DateTime
 * or 0. Restoring creates a fresh story through the object factory, fills it and only then makes
 * it the locator's CurrentStory. SerializeToElement and the element-level Deserialize apply the
 * same mapping to an element in some larger document.
 */
using System;
using System.Collections.Generic;
using Dordaren.Npr.Common;
using Dordaren.Npr.Presentation.Interfaces;
using Dordaren.Npr.Presentation;
using System.Xml.Linq;

namespace Dordaren.Npr.Phone
{
    public class StoryViewModelSerializer : ViewModelSerializerBase
    {
        public StoryViewModelSerializer()
            : base()
        { }

        public void Serialize()
        {
            // With no current story nothing is written, so any earlier stored value remains.
            if (ViewModelLocator.Instance.CurrentStory != null)
            {
                Serialize(ViewModelLocator.Instance.CurrentStory);
            }
        }

        public XElement SerializeToElement(IStoryViewModel serializeThis)
        {
            // Builds a new detached story element, leaving the caller to decide where it goes.
            return this.WriteToElement(serializeThis, 
                new XElement("story"));
        }

        private void Serialize(IStoryViewModel story)
        {
            // Starts from an empty story root that WriteToDocument fills.
            XDocument doc = XmlUtility.StringToXDocument("<story />");

            WriteToDocument(doc, story);

            // The whole document is stored as one string, which Deserialize() parses back.
            SetStateValue(SERIALIZATION_KEY_STORY, doc.ToString());
        }

        private void PopulateStoryFromDocument(
            XDocument document, IStoryViewModel toValue)
        {
            XElement rootElement = document.Root;

            this.Deserialize(rootElement, toValue);
        }


        private void WriteToDocument(XDocument document, IStoryViewModel story)
        {
            XElement rootElement = document.Root;

            WriteToElement(story, rootElement);
        }

        /// <summary>
        /// Element names written here must match those Deserialize reads for a value to round-trip.
        /// </summary>
        private XElement WriteToElement(IStoryViewModel story, XElement toElement)
        {
            XmlUtility.SetChildElement(toElement, "Id", story.Id);

            XmlUtility.SetChildElement(toElement, "UrlToHtml", story.UrlToHtml);
            XmlUtility.SetChildElement(toElement, "UrlToApi", story.UrlToApi);
            XmlUtility.SetChildElement(toElement, "UrlShort", story.UrlShort);
            XmlUtility.SetChildElement(toElement, "Title", story.Title);
            XmlUtility.SetChildElement(toElement, "Teaser", story.Teaser);
            XmlUtility.SetChildElement(toElement, "TeaserMini", story.TeaserMini);
            XmlUtility.SetChildElement(toElement, "Slug", story.Slug);
            XmlUtility.SetChildElement(toElement, "StoryDate", story.StoryDate);
            XmlUtility.SetChildElement(toElement, "PublishDate", story.PublishDate);
            XmlUtility.SetChildElement(toElement, "ShowName", story.ShowName);
            XmlUtility.SetChildElement(toElement, "ShowDate", story.ShowDate);
            XmlUtility.SetChildElement(toElement, "OrganizationName", story.OrganizationName);
            XmlUtility.SetChildElement(toElement, "OrganizationAbbreviation", story.OrganizationAbbreviation);
            XmlUtility.SetChildElement(toElement, "OrganizationUrl", story.OrganizationUrl);
            XmlUtility.SetChildElement(toElement, "Duration", story.Duration);
            XmlUtility.SetChildElement(toElement, "UrlToMp3", story.UrlToMp3);
            XmlUtility.SetChildElement(toElement, "UrlToWindowsMedia", story.UrlToWindowsMedia);
            XmlUtility.SetChildElement(toElement, "Author", story.Author);

            // Always added, so a story with no paragraphs still writes an empty Paragraphs
            // element.
            XElement paragraphs = new XElement("Paragraphs");

            toElement.Add(paragraphs);

            foreach (IParagraphViewModel paragraph in story.Paragraphs)
            {
                // XElement escapes markup characters when written and Value returns them
                // unescaped, so text containing < or & round-trips.
                paragraphs.Add(new XElement("Paragraph", paragraph.Text));
            }

            return toElement;
        }

        public void Deserialize(XElement fromValue, IStoryViewModel toValue)
        {
            // Each read passes its fallback as the third argument: an empty string for text, new
            // DateTime() for dates and 0 for Duration.
            toValue.Id = 
                XmlUtility.GetChildElementValue(fromValue, "Id", string.Empty);

            toValue.UrlToHtml =
                XmlUtility.GetChildElementValue(fromValue, "UrlToHtml",
                string.Empty);

            toValue.UrlToApi =
                XmlUtility.GetChildElementValue(fromValue, "UrlToApi",
                string.Empty);

            toValue.UrlShort =
                XmlUtility.GetChildElementValue(fromValue, "UrlShort",
                string.Empty);

            toValue.Title =
                XmlUtility.GetChildElementValue(fromValue, "Title",
                string.Empty);

            toValue.Teaser =
                XmlUtility.GetChildElementValue(fromValue, "Teaser",
                string.Empty);

            toValue.TeaserMini =
                XmlUtility.GetChildElementValue(fromValue, "TeaserMini",
                string.Empty);

            toValue.Slug =
                XmlUtility.GetChildElementValue(fromValue, "Slug",
                string.Empty);

            toValue.StoryDate =
                XmlUtility.GetChildElementValue(fromValue, "StoryDate",
                new DateTime());

            toValue.PublishDate =
                XmlUtility.GetChildElementValue(fromValue, "PublishDate",
                new DateTime());

            toValue.ShowName =
                XmlUtility.GetChildElementValue(fromValue, "ShowName",
                string.Empty);

            toValue.ShowDate =
                XmlUtility.GetChildElementValue(fromValue, "ShowDate",
                new DateTime());

            toValue.OrganizationName =
                XmlUtility.GetChildElementValue(fromValue, "OrganizationName",
                string.Empty);

            toValue.OrganizationAbbreviation =
                XmlUtility.GetChildElementValue(fromValue, "OrganizationAbbreviation",
                string.Empty);

            toValue.OrganizationUrl =
                XmlUtility.GetChildElementValue(fromValue, "OrganizationUrl",
                string.Empty);

            toValue.Duration =
                XmlUtility.GetChildElementValue(fromValue, "Duration",
                0);

            toValue.UrlToMp3 =
                XmlUtility.GetChildElementValue(fromValue, "UrlToMp3",
                string.Empty);

            toValue.UrlToWindowsMedia =
                XmlUtility.GetChildElementValue(fromValue, "UrlToWindowsMedia",
                string.Empty);

            toValue.Author =
                XmlUtility.GetChildElementValue(fromValue, "Author",
                string.Empty);

            // Takes Paragraph children of every Paragraphs element in document order; with no
            // Paragraphs element the sequence is empty and no paragraphs are added.
            IEnumerable<XElement> paragraphElements = fromValue.Elements("Paragraphs").Elements("Paragraph");

            IParagraphViewModel nextParagraph;

            IObjectFactory factory = ViewModelLocator.Instance.ObjectFactoryInstance;

            foreach (XElement element in paragraphElements)
            {
                nextParagraph = factory.Create<IParagraphViewModel>();

                nextParagraph.Text = element.Value;

                // Appends to the existing collection without clearing it, so filling a story that
                // already has paragraphs keeps the old ones first.
                toValue.Paragraphs.Add(nextParagraph);
            }
        }


        public void Deserialize()
        {
            // Callers must expect this exception when nothing has been stored.
            if (HasStateValue(SERIALIZATION_KEY_STORY) == false)
            {
                throw new InvalidOperationException("Could not find value for serialized story xml.");
            }
            else
            {
                try
                {
                    string storyDocumentText = GetStateValue(SERIALIZATION_KEY_STORY);

                    // A stored empty string is treated the same as no value.
                    if (string.IsNullOrEmpty(storyDocumentText) == true)
                    {
                        throw new InvalidOperationException("Serialized story xml was null or empty.");
                    }

                    XDocument doc = XmlUtility.StringToXDocument(storyDocumentText);

                    IStoryViewModel story = ViewModelLocator.Instance.ObjectFactoryInstance.Create<IStoryViewModel>();

                    PopulateStoryFromDocument(doc, story);

                    // Assigned only after the story is filled, so a parse or read failure leaves
                    // the previous CurrentStory in place and the exception reaches the caller.
                    ViewModelLocator.Instance.CurrentStory = story;
                }
                catch (Exception)
                {
                    // something wrong with deserializing

                    throw;
                }
            }
        }
    }
}
