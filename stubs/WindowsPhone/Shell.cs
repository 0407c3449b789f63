// Stand-in of the Windows Phone runtime's Microsoft.Phone.Shell, which no registry serves: only
// the members that the compiled code calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        /// <summary>
        /// The phone keeps State while the application is in the background.
        /// </summary>
        public PhoneApplicationService()
        {
            State = new Dictionary<string, object>();
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IDictionary<string, object> State { get; private set; }
    }

    public interface IApplicationBar
    {
        bool IsVisible { get; set; }
        IList Buttons { get; }
    }

    public class ApplicationBar : IApplicationBar
    {
        public ApplicationBar()
        {
            IsVisible = true;
            Buttons = new ArrayList();
        }

        public bool IsVisible { get; set; }
        public IList Buttons { get; private set; }
    }

    public class ApplicationBarIconButton
    {
        public event EventHandler Click;
        public Uri IconUri { get; set; }
        public string Text { get; set; }
    }
}
