// Stand-in of the Windows Phone runtime's System.Windows, which no registry serves: only the
// members that the compiled code calls.
using System.Collections.Generic;

namespace System.Windows
{
    public class Application
    {
        /// <summary>
        /// Resources holds the phone's theme resource, set to the dark theme.
        /// </summary>
        public Application()
        {
            Resources = new Dictionary<object, object>();
            Resources["PhoneLightThemeVisibility"] = Visibility.Collapsed;
            Current = this;
        }

        public static Application Current { get; private set; }

        public Dictionary<object, object> Resources { get; private set; }

        public UIElement RootVisual { get; set; }
    }

    public class UIElement
    {
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public static class MessageBox
    {
        /// <summary>
        /// The phone shows the message in a box; here it goes to standard output.
        /// </summary>
        public static void Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
        }
    }

    public class Deployment
    {
        private static readonly Deployment s_Current = new Deployment();

        public static Deployment Current
        {
            get { return s_Current; }
        }

        private readonly Threading.Dispatcher m_Dispatcher = new Threading.Dispatcher();

        public Threading.Dispatcher Dispatcher
        {
            get { return m_Dispatcher; }
        }
    }

    public interface IApplicationService
    {
        void StartService(ApplicationServiceContext context);
        void StopService();
    }

    public class ApplicationServiceContext
    {
    }
}
