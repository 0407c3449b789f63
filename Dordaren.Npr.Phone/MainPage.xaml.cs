/*
 * Lists all programs on the start page and opens a program's page when one is selected. The shared
 * all-programs view model is bound on Loaded and fetched only while its list is empty, and its
 * OnSelectionChanged event is handled only while the page is loaded. Selection drives navigation:
 * the hourly news feed goes to its own page and every other program to the story list page.
 * Tapping an already selected program navigates again, and hyperlinks open through the web browser
 * task.
 */
using System;
using Dordaren.Npr.Presentation.Interfaces;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dordaren.Npr.Presentation;

using System.Windows.Navigation;

namespace Dordaren.Npr.Phone
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region Constructor
        // Constructor
        public MainPage()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
            this.Unloaded += new RoutedEventHandler(MainPage_Unloaded);
            PopulateVersionNumber();
        }
        #endregion

        private void PopulateVersionNumber()
        {
            // The version label is a fixed string set once at construction, not read from the
            // assembly.
            m_textVersion.Text = "v1.5.0";
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
           
        }
        /// <summary>
        /// Creates the helper on the first call only; until then ApplicationBarHelper returns null.
        /// </summary>
        private void CheckApplicationBarHelper()
        {
            if (m_ApplicationBarHelper == null)
            {
                m_ApplicationBarHelper = new ApplicationBarBindingHelper(
                    ApplicationBar,
                    ViewModelLocator.Instance.AllPrograms.MediaPlayback);
            }
        }
        private void MainListBox_SelectionChanged(object sender,
            SelectionChangedEventArgs e)
        {
            // SelectedIndex -1 means no selection, which includes the reset below, so the reset
            // doesn't navigate twice: tapping the third item navigates to
            // StoryListPage.xaml?selectedItem=2, then sets -1 and returns here.
            if (MainListBox.SelectedIndex == -1)
                return;

            NavigationService.Navigate(new Uri("/StoryListPage.xaml?selectedItem=" + MainListBox.SelectedIndex, UriKind.Relative));

            // Reset selected index to -1 (no selection)
            MainListBox.SelectedIndex = -1;
        }

        private ApplicationBarBindingHelper m_ApplicationBarHelper;

        public ApplicationBarBindingHelper ApplicationBarHelper
        {
            get
            {
                return m_ApplicationBarHelper;
            }
        }

        private IAllProgramsViewModel m_ViewModel;

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            m_ViewModel = Presentation.ViewModelLocator.Instance.AllPrograms;

            DataContext = m_ViewModel;
            // Fetching only when the list is empty keeps a return to this page from reloading
            // programs already held.
            if (m_ViewModel.Programs.Count == 0)
            {
                m_ViewModel.Load();
            }

            // Loaded can fire on each return to the page, so removing before adding keeps a single
            // handler.
            m_ViewModel.OnSelectionChanged -=
                new EventHandler(viewModel_OnSelectionChanged);
            m_ViewModel.OnSelectionChanged += 
                new EventHandler(viewModel_OnSelectionChanged);
        }

        private void MainPage_Unloaded(object sender, RoutedEventArgs e)
        {
            // A page off the screen, such as one left in the back stack, must not navigate when
            // the shared list's selection changes; Loaded subscribes again on return.
            if (m_ViewModel != null)
            {
                m_ViewModel.OnSelectionChanged -=
                    new EventHandler(viewModel_OnSelectionChanged);
            }
        }

        void viewModel_OnSelectionChanged(object sender, EventArgs e)
        {
            NavigateToProgram();
        }

        private void NavigateToProgram()
        {
            if (m_ViewModel != null &&
                m_ViewModel.SelectedItem != null)
            {
                // This id marks the hourly news feed, which has its own page; any other program
                // opens the story list, and with no selection nothing happens.
                if (m_ViewModel.SelectedItem.Id == "RSS_FEED.NPR_HOURLY_NEWS")
                {
                    // navigate to hourly news page

                    this.NavigationService.Navigate(
                         new Uri("/HourlyNewsPage.xaml", UriKind.Relative));

                }
                else
                {
                    // navigate to story list page

                    this.NavigationService.Navigate(
                         new Uri("/StoryListPage.xaml", UriKind.Relative));
                }
            }
        }

        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            
        }

        /// <summary>
        /// Tapping the program that is already selected leaves the selection unchanged, so this
        /// handler navigates for that case; the panel's program must be the very instance held in
        /// SelectedItem.
        /// </summary>
        private void StackPanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StackPanel thePanel = sender as StackPanel;

            if (thePanel != null)
            {
                IProgramViewModel theProgram = thePanel.DataContext as IProgramViewModel;


                if (theProgram != null &&
                    m_ViewModel != null &&
                    m_ViewModel.SelectedItem != null &&
                    m_ViewModel.SelectedItem == theProgram)
                {
                    NavigateToProgram();
                }
            }
        }

        private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            HyperlinkButton button = sender as HyperlinkButton;

            if (button != null)
            {
                WebBrowserTask task = new WebBrowserTask();

                // The link target comes from the button's Tag; a Tag that isn't a string leaves
                // URL null.
                task.URL = button.Tag as string;
                task.Show();
            }
        }
    }
}
