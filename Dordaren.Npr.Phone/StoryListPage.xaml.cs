/*
 * Lists the stories of the program ViewModelLocator holds as CurrentProgram and opens
 * StoryDetailsPage for the chosen one. Navigating to the page binds the shared story list view
 * model and reloads it only when its Id differs from the current program's. It also subscribes to
 * the list's selection changes, and leaving the page unsubscribes. A selection change and a tap
 * release on an item both navigate, but only while an item is selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Dordaren.Npr.Presentation.Interfaces;
using Dordaren.Npr.Presentation;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight;

namespace Dordaren.Npr.Phone
{
    public partial class StoryListPage : PhoneApplicationPage
    {
        private ApplicationBarBindingHelper m_ApplicationBarHelper;
        private IStoryListViewModel m_ViewModel;

        public StoryListPage()
        {
            InitializeComponent();
        }

        public ApplicationBarBindingHelper ApplicationBarHelper
        {
            get { return m_ApplicationBarHelper; }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Also set on Loaded, with no design mode check, so the page has a DataContext even
            // when OnNavigatedTo skips its work.
            m_ViewModel = ViewModelLocator.Instance.StoryListInstance;

            this.DataContext = m_ViewModel;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            if (ViewModelBase.IsInDesignModeStatic == false)
            {
                if (ViewModelLocator.Instance.CurrentProgram != null)
                {
                    m_ViewModel = ViewModelLocator.Instance.StoryListInstance;

                    this.DataContext = m_ViewModel;

                    if (ViewModelLocator.Instance.CurrentProgram != null)
                    {
                        // Returning from the details page for the same program keeps the loaded
                        // list; only a different program makes Load run with the new Id.
                        if (ViewModelLocator.Instance.CurrentProgram.Id != 
                            m_ViewModel.Id)
                        {
                            m_ViewModel.Load(ViewModelLocator.Instance.CurrentProgram.Id);
                        }
                    }
                    
                    // Remove then add keeps one subscription however often the page is visited.
                    m_ViewModel.OnSelectionChanged -=
                        new System.EventHandler(viewModel_OnSelectionChanged);
                    m_ViewModel.OnSelectionChanged +=
                        new System.EventHandler(viewModel_OnSelectionChanged);
                }
            }
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            // A page that was left must not navigate when the shared list's selection changes;
            // OnNavigatedTo subscribes again on return.
            if (m_ViewModel != null)
            {
                m_ViewModel.OnSelectionChanged -=
                    new System.EventHandler(viewModel_OnSelectionChanged);
            }
        }

        private void CheckApplicationBarHelper()
        {
            if (m_ApplicationBarHelper == null)
            {
                m_ApplicationBarHelper = new ApplicationBarBindingHelper(
                    this.ApplicationBar,
                    ViewModelLocator.Instance.AllPrograms.MediaPlayback);
            }
        }

        private void NavigateToStory()
        {
            // m_ViewModel is null until Loaded or OnNavigatedTo sets it, and with nothing selected
            // there is no navigation, so clearing the selection stays on this page.
            if (m_ViewModel != null)
            {
                if (m_ViewModel.SelectedItem != null)
                {
                    NavigationService.Navigate(
                        new Uri("/StoryDetailsPage.xaml",
                        UriKind.Relative));
                }
            }
        }

        private void viewModel_OnSelectionChanged(object sender, EventArgs e)
        {
            NavigateToStory();
        }

        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void StackPanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Navigates on release without needing a selection change, so tapping the story that
            // is already selected opens it again.
            this.NavigateToStory();
        }
    }
}
