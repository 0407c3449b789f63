/*
 * Keeps the application state entries that carry view model data across deactivation under fixed
 * keys, plus a resume action telling activation which pages' data to restore. Derived serializers
 * read and write string values through the protected helpers. The static methods let the app clear
 * all four keys before saving and record the resume action afterwards.
 */
using System.Collections.Generic;
using Dordaren.Npr.Presentation.Interfaces;
using Microsoft.Phone.Shell;
using System.Xml.Linq;
using Dordaren.Npr.Common;
using Dordaren.Npr.Presentation;

namespace Dordaren.Npr.Phone
{
    public abstract class ViewModelSerializerBase
    {
        public const string SERIALIZATION_KEY_STORY = "Story";
        public const string SERIALIZATION_KEY_PROGRAM = "Program";
        public const string SERIALIZATION_KEY_STORY_LIST = "StoryList";
        public const string SERIALIZATION_KEY_RESUME_ACTION = "ResumeAction";

        /// <summary>
        /// The app's activation handler compares the saved resume action with these values to
        /// choose which serializers restore state.
        /// </summary>
        public const string SERIALIZATION_KEY_RESUME_ACTION_STORY = "STORY";
        public const string SERIALIZATION_KEY_RESUME_ACTION_PROGRAM = "PROGRAM";
        public const string SERIALIZATION_KEY_RESUME_ACTION_HOURLY_NEWS = "HOURLY NEWS";

        static private void RemoveStateValue(string key)
        {
            IDictionary<string, object> state = PhoneApplicationService.Current.State;

            if(state.ContainsKey(key) == true)
            {
                state.Remove(key);
            }
        }

        /// <summary>
        /// Callers check HasStateValue first: the indexer throws for a missing key, and a value
        /// that isn't a string comes back null.
        /// </summary>
        static protected string GetStateValue(string key)
        {
            IDictionary<string, object> state = PhoneApplicationService.Current.State;

            return state[key] as string;
        }

        /// <summary>
        /// Removing first is needed because Add throws on an existing key, so this overwrites a
        /// value saved earlier.
        /// </summary>
        static protected void SetStateValue(string key, string value)
        {
            RemoveStateValue(key);

            IDictionary<string, object> state = PhoneApplicationService.Current.State;

            state.Add(key, value);
        }

        static protected bool HasStateValue(string key)
        {
            IDictionary<string, object> state = PhoneApplicationService.Current.State;


            return state.ContainsKey(key);
        }

     
        /// <summary>
        /// Clearing every key before saving keeps data from an earlier deactivation from being
        /// restored alongside a page it no longer matches.
        /// </summary>
        static public void ClearState()
        {
            RemoveStateValue(ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION);
            RemoveStateValue(ViewModelSerializerBase.SERIALIZATION_KEY_PROGRAM);
            RemoveStateValue(ViewModelSerializerBase.SERIALIZATION_KEY_STORY_LIST);
            RemoveStateValue(ViewModelSerializerBase.SERIALIZATION_KEY_STORY);
        }

        static public void SetResumeActionToProgram()
        {
            SetStateValue(ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION, ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION_PROGRAM);
        }
        static public void SetResumeActionToHourlyNews()
        {
            SetStateValue(ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION, ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION_HOURLY_NEWS);
        }
        static public void SetResumeActionToStory()
        {
            SetStateValue(ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION, ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION_STORY);
        }

    }
}
