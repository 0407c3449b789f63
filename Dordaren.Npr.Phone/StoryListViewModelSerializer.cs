/*
 * Saves the shared story list view model into the phone's application state as an XML string and
 * restores it from there. Serialize writes the list's Id, Title and UrlToHtml plus one element per
 * story, built by the story serializer, under a stories root. Deserialize parses that string and
 * fills the same shared instance, creating each story through the locator's object factory.
 */
using System.Collections.Generic;
using Dordaren.Npr.Presentation.Interfaces;
using System;
using Microsoft.Phone.Shell;
using System.Xml.Linq;
using Dordaren.Npr.Common;
using Dordaren.Npr.Presentation;
using System.IO;

namespace Dordaren.Npr.Phone
{
    public class StoryListViewModelSerializer : ViewModelSerializerBase
    {

        /// <summary>
        /// Throws InvalidOperationException when the key is absent or the saved string is null or
        /// empty; the app's activation code catches any exception and returns to the main page.
        /// </summary>
        public void Deserialize()
        {
            if (HasStateValue(SERIALIZATION_KEY_STORY_LIST) == false)
            {
                throw new InvalidOperationException("Could not find story list xml in state.");
            }

            try
            {
                string xml = GetStateValue(ViewModelSerializerBase.SERIALIZATION_KEY_STORY_LIST);

                if (string.IsNullOrEmpty(xml) == true)
                {
                    throw new InvalidOperationException(
                        "Story list xml is null or empty.");
                }

                XDocument document = XmlUtility.StringToXDocument(xml);
                // Values go into the locator's existing instance, so pages reading
                // StoryListInstance get the restored data.
                IStoryListViewModel toValue = Presentation.ViewModelLocator.Instance.StoryListInstance;

                PopulateFromDocument(document, toValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void PopulateFromDocument(XDocument document, IStoryListViewModel toValue)
        {
            XElement documentRoot = document.Root;

            // An element missing from the document is read with string.Empty as the fallback
            // argument.
            toValue.Id = XmlUtility.GetChildElementValue(documentRoot, "Id", string.Empty);
            toValue.UrlToHtml = XmlUtility.GetChildElementValue(documentRoot, "UrlToHtml", string.Empty);
            toValue.Title = XmlUtility.GetChildElementValue(documentRoot, "Title", string.Empty);

            // Only children named story are read back, so the elements SerializeToElement produces
            // must carry that name for stories to round-trip.
            IEnumerable<XElement> storiesElements = documentRoot.Elements("story");

            StoryViewModelSerializer serializer = new StoryViewModelSerializer();

            IStoryViewModel newStoryViewModel;

            IObjectFactory factory = Presentation.ViewModelLocator.Instance.ObjectFactoryInstance;

            foreach (XElement storyElement in storiesElements)
            {
                newStoryViewModel = factory.Create<IStoryViewModel>();

                serializer.Deserialize(storyElement, newStoryViewModel);

                // Stories are appended to whatever the instance already holds.
                toValue.Stories.Add(newStoryViewModel);
            }
        }

        public void Serialize()
        {
            if (Presentation.ViewModelLocator.Instance.StoryListInstance != null)
            {
                Serialize(Presentation.ViewModelLocator.Instance.StoryListInstance);
            }
        }

        private void Serialize(IStoryListViewModel fromValue)
        {
            XDocument document = XmlUtility.StringToXDocument("<stories />");

            WriteToDocument(document, fromValue);

            SetStateValue(ViewModelSerializerBase.SERIALIZATION_KEY_STORY_LIST, document.ToString());
        }

        private void WriteToDocument(XDocument document, IStoryListViewModel storyList)
        {
            XElement documentRoot = document.Root;

            documentRoot.SetElementValue("Id", storyList.Id);
            // SetElementValue with a null value adds no element, so a null Title is absent from
            // the XML and reads back as string.Empty.
            documentRoot.SetElementValue("Title", storyList.Title);
            documentRoot.SetElementValue("UrlToHtml", storyList.UrlToHtml);

            StoryViewModelSerializer serializer = new StoryViewModelSerializer();

            foreach (IStoryViewModel storyListItem in storyList.Stories)
            {
                documentRoot.Add(serializer.SerializeToElement(storyListItem));
            }
        }
    }
}
