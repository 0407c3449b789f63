/*
 * Process-wide holder of the object factory and of the view models that pages share.
 * CreateInstance must run before Instance is read, or Instance throws InvalidOperationException.
 * Calling CreateInstance again replaces the locator, and the new one starts with no view models.
 * AllPrograms and StoryListInstance are built through the factory on first read, while
 * CurrentProgram and CurrentStory are assigned by others, CurrentProgram by
 * AllProgramsViewModel.SelectedItem.
 */
using System;
using Dordaren.Npr.Common;
using Dordaren.Npr.Presentation.Interfaces;
using GalaSoft.MvvmLight;

namespace Dordaren.Npr.Presentation
{
    public class ViewModelLocator : ViewModelBase
    {
        /// <summary>
        /// Null until CreateInstance or the Instance setter assigns it.
        /// </summary>
        private static ViewModelLocator m_Instance;

        public static void CreateInstance(IObjectFactory factory)
        {
            m_Instance = new ViewModelLocator(factory);
        }

        private ViewModelLocator()
        {
        }

        public static ViewModelLocator Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    throw new InvalidOperationException("Not initialized.");
                }

                return m_Instance;
            }
            // Allows replacing the instance directly; setting null makes later reads throw again.
            set
            {
                m_Instance = value;
            }
        }

        private IObjectFactory m_ObjectFactoryInstance;

        /// <summary>
        /// The factory is only used when AllPrograms or StoryListInstance is first read.
        /// </summary>
        public ViewModelLocator(IObjectFactory factory)
        {
            m_ObjectFactoryInstance = factory;
        }

        public IObjectFactory ObjectFactoryInstance
        {
            get
            {
                return m_ObjectFactoryInstance;
            }
        }

        private IAllProgramsViewModel m_AllPrograms;
        public IAllProgramsViewModel AllPrograms
        {
            get
            {
                if (m_AllPrograms == null)
                {
                    m_AllPrograms = ObjectFactoryInstance.Create<IAllProgramsViewModel>();
                }

                return m_AllPrograms;
            }
        }

        const string CurrentProgramPropertyName = "CurrentProgram";

        private IProgramViewModel m_CurrentProgram;
        public IProgramViewModel CurrentProgram
        {
            get
            {
                return m_CurrentProgram;
            }
            set
            {
                // Notifies on every set, even for the same program, although AllProgramsViewModel
                // only assigns when its selection actually changes.
                m_CurrentProgram = value;

                RaisePropertyChanged(CurrentProgramPropertyName);
            }
        }

        private IStoryListViewModel m_StoryListInstance;

        public IStoryListViewModel StoryListInstance
        {
            get
            {
                if (m_StoryListInstance == null)
                {
                    m_StoryListInstance = ObjectFactoryInstance.Create<IStoryListViewModel>();
                }

                return m_StoryListInstance;
            }
        }

        const string CurrentStoryPropertyName = "CurrentStory";

        private IStoryViewModel m_CurrentStory;
        public IStoryViewModel CurrentStory
        {
            get
            {
                return m_CurrentStory;
            }
            set
            {
                m_CurrentStory = value;

                RaisePropertyChanged(CurrentStoryPropertyName);
            }
        }

        /// <summary>
        /// Pushes the network flag to the four shared view models. Reading AllPrograms and
        /// StoryListInstance creates them if they do not exist yet, so this call builds both.
        /// CurrentProgram and CurrentStory are skipped while null.
        /// </summary>
        public void NotifyNetworkAvailabilityChange(bool isNetworkAvailable)
        {
            if (AllPrograms != null)
            {
                AllPrograms.IsNetworkAvailable = isNetworkAvailable;
            }

            if (CurrentProgram != null)
            {
                CurrentProgram.IsNetworkAvailable = isNetworkAvailable;
            }

            if (CurrentStory != null)
            {
                CurrentStory.IsNetworkAvailable = isNetworkAvailable;
            }

            if (StoryListInstance != null)
            {
                StoryListInstance.IsNetworkAvailable = isNetworkAvailable;
            }
        }
    }
}
