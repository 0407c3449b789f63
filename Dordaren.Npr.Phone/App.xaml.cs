using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Diagnostics;
using System;
using System.Windows.Navigation;
using Dordaren.Npr.Presentation;
using System.Net.NetworkInformation;
using Microsoft.Phone.Net.NetworkInformation;

namespace Dordaren.Npr.Phone
{
    public partial class App : Application
    {
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions. 
            UnhandledException += Application_UnhandledException;

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
            }

            // The locator must exist before the resource registration below and before
            // InitializeComponent, so XAML bindings that refer to it can resolve.
            Dordaren.Npr.Presentation.ViewModelLocator.CreateInstance(new Factories.ObjectFactory());

            // The key "ViewModelLocatorInstance" is the name XAML resource lookups use; renaming
            // it here breaks those bindings.
            Resources.Add("ViewModelLocatorInstance", ViewModelLocator.Instance);

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();
            
            // With idle detection enabled, the phone may lock or deactivate the app once the user
            // stops interacting.
            Microsoft.Phone.Shell.PhoneApplicationService.Current.ApplicationIdleDetectionMode
                = IdleDetectionMode.Enabled;

            // Availability is re-evaluated on every address change, and once at startup because no
            // event fires for the initial state.
            NetworkChange.NetworkAddressChanged += NetworkChange_NetworkAddressChanged;
            RefreshIsNetworkAvailable();
        }

        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            RefreshIsNetworkAvailable();
        }

        /// <summary>
        /// Only Ethernet, CDMA, GSM and Wi-Fi count as connected; any other interface type,
        /// including none, is treated as offline.
        /// </summary>
        public void RefreshIsNetworkAvailable()
        {
            NetworkInterfaceType type = NetworkInterface.NetworkInterfaceType;
            bool isAvailable = false;

            if(type == NetworkInterfaceType.Ethernet ||
                type == NetworkInterfaceType.MobileBroadbandCdma ||
                type == NetworkInterfaceType.MobileBroadbandGsm || 
                type == NetworkInterfaceType.Wireless80211)
            {
                isAvailable = true;
            }

            // View models are told before any navigation, so the main page sees the current
            // availability when it shows.
            ViewModelLocator.Instance.NotifyNetworkAvailabilityChange(isAvailable);

            // When offline, the user is always sent back to the main page, whatever page was
            // showing.
            if(isAvailable == false)
            {
                ApplicationUtility.NavigateToMainPage();
            }
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Network state may have changed while the app was in the background, so it is
            // refreshed before any restore.
            RefreshIsNetworkAvailable();

            try
            {
                var state = Microsoft.Phone.Shell.PhoneApplicationService.Current.State;

                // Indexing the state dictionary throws when the key is absent, as after a fresh
                // start; the catch below turns that into a return to the main page.
                string resumeValue = state[ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION] as string;

                // Each resume action restores the story list first, in the same order
                // Application_Deactivated wrote it.
                if (resumeValue == ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION_STORY)
                {
                    StoryListViewModelSerializer storyListSerializer = new StoryListViewModelSerializer();
                    storyListSerializer.Deserialize();

                    StoryViewModelSerializer storySerializer = new StoryViewModelSerializer();
                    storySerializer.Deserialize();
                }
                else if (resumeValue == ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION_PROGRAM)
                {
                    StoryListViewModelSerializer storyListSerializer = new StoryListViewModelSerializer();
                    storyListSerializer.Deserialize();

                    ProgramViewModelSerializer programSerializer = new ProgramViewModelSerializer();
                    programSerializer.Deserialize();
                }
                else if (resumeValue == ViewModelSerializerBase.SERIALIZATION_KEY_RESUME_ACTION_HOURLY_NEWS)
                {
                    StoryListViewModelSerializer storyListSerializer = new StoryListViewModelSerializer();
                    storyListSerializer.Deserialize();
                }
                else
                {
                    // An unrecognized or null resume action falls back to the main page.
                    ApplicationUtility.NavigateToMainPage();
                }
            }
            catch (Exception)
            {
                // Any failure while restoring, such as missing or malformed XML, drops the user on
                // the main page rather than showing partial state.
                ApplicationUtility.NavigateToMainPage();
            }
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            try
            {
                // Old keys are cleared first so a page that saves nothing leaves no stale resume
                // action behind.
                ViewModelSerializerBase.ClearState();

                // The story page is checked first; only one branch runs, so the checks must stay
                // mutually exclusive.
                if (IsDisplayingStory() == true)
                {
                    StoryListViewModelSerializer storyListSerializer = new StoryListViewModelSerializer();
                    storyListSerializer.Serialize();

                    StoryViewModelSerializer storySerializer = new StoryViewModelSerializer();
                    storySerializer.Serialize();

                    // The resume action is written last, so it is present only if every
                    // serialization before it succeeded.
                    ViewModelSerializerBase.SetResumeActionToStory();
                }
                else if (IsDisplayingProgram() == true)
                {
                    StoryListViewModelSerializer storyListSerializer = new StoryListViewModelSerializer();
                    storyListSerializer.Serialize();

                    ProgramViewModelSerializer programSerializer = new ProgramViewModelSerializer();
                    programSerializer.Serialize();

                    ViewModelSerializerBase.SetResumeActionToProgram();
                }
                else if (IsDisplayingHourlyNews() == true)
                {
                    StoryListViewModelSerializer storyListSerializer = new StoryListViewModelSerializer();
                    storyListSerializer.Serialize();

                    ViewModelSerializerBase.SetResumeActionToHourlyNews();
                }
            }
            catch (Exception)
            {
            }
        }

        private bool IsDisplayingProgram()
        {
            // These checks match by substring of the current page source, so the page file names
            // must stay exactly as written.
            return ApplicationUtility.DoesCurrentRootVisualSourceContain("StoryListPage.xaml");
        }

        private bool IsDisplayingHourlyNews()
        {
            return ApplicationUtility.DoesCurrentRootVisualSourceContain("HourlyNewsPage.xaml");
        }

        private bool IsDisplayingStory()
        {
            return ApplicationUtility.DoesCurrentRootVisualSourceContain("StoryDetailsPage.xaml");
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
            else
            {
                // Outside the debugger, only the exception message is shown; the exception is not
                // marked handled here.
                MessageBox.Show(e.ExceptionObject.Message);
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // The guard keeps the frame and its handlers from being created and attached twice.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new TransitionFrame();
            // RootVisual is set only after the first navigation, so the splash screen stays until
            // content can render.
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
