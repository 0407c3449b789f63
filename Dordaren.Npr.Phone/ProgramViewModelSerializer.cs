/*
 * Saves and restores the locator's current program through a keyed state store, as a small XML
 * document. Serialize writes Id, Title and AdditionalInformation as child elements of a "program"
 * root and stores the text. Deserialize reads that text back, parses it, fills a new view model
 * from the factory and makes it the current program. Deserialize needs a value stored under the
 * same key, or it throws.
 */
using Dordaren.Npr.Common;
using Dordaren.Npr.Presentation;
using Dordaren.Npr.Presentation.Interfaces;
using System;
using System.Xml.Linq;

namespace Dordaren.Npr.Phone
{
    public class ProgramViewModelSerializer : ViewModelSerializerBase
    {
        public ProgramViewModelSerializer() { }

        public void Deserialize()
        {
            // A missing key and an empty stored value each throw InvalidOperationException before
            // the current program is touched.
            if (HasStateValue(SERIALIZATION_KEY_PROGRAM) == false)
            {
                throw new InvalidOperationException("Could not find serialized program xml in state.");
            }

            try
            {
                string xml = GetStateValue(SERIALIZATION_KEY_PROGRAM);

                if (string.IsNullOrEmpty(xml) == true)
                {
                    throw new InvalidOperationException("Serialized program xml was null or empty.");
                }

                var doc = XmlUtility.StringToXDocument(xml);

                var toValue = ViewModelLocator.Instance.ObjectFactoryInstance.
                    Create<IProgramViewModel>();


                PopulateFromDocument(doc, toValue);


                // The current program is replaced only after every field has been read, so a parse
                // failure leaves the previous one in place.
                ViewModelLocator.Instance.CurrentProgram = toValue;
            }
            catch (Exception)
            {

                throw;
            }
        }

        private void PopulateFromDocument(XDocument document, IProgramViewModel toValue)
        {
            XElement element = document.Root;

            // An absent element falls back to an empty string, so a document missing some children
            // still loads with those fields blank.
            toValue.Id = element.GetChildElementValue("Id", string.Empty);
            toValue.AdditionalInformation = element.GetChildElementValue("AdditionalInformation", string.Empty);
            toValue.Title = element.GetChildElementValue("Title", string.Empty);
        }


        public void Serialize()
        {
            // With no current program, nothing is written and any XML stored earlier under the key
            // stays in state.
            if (ViewModelLocator.Instance.CurrentProgram != null)
            {
                Serialize(ViewModelLocator.Instance.CurrentProgram);
            }
        }

        private void Serialize(IProgramViewModel fromValue)
        {

            // The root element's name is not checked when reading; only the child element names
            // matter.
            XDocument doc = XmlUtility.StringToXDocument("<program />");

            WriteToDocument(doc, fromValue);

            SetStateValue(SERIALIZATION_KEY_PROGRAM, doc.ToString());
        }


        /// <summary>
        /// The element names written here must match those PopulateFromDocument reads, or a resumed
        /// program comes back with empty fields.
        /// </summary>
        private void WriteToDocument(XDocument document, IProgramViewModel program)
        {
            XElement element = document.Root;

            element.SetChildElement("Id", program.Id);
            element.SetChildElement("Title", program.Title);
            element.SetChildElement("AdditionalInformation", program.AdditionalInformation);
        }


    }
}
