using System;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Xna.Framework;

namespace Dordaren.Npr.Phone
{
    #region Description

    /// <summary>
    /// This class uses the timer on the main thread to ensure that
    /// FrameworkDispatcher.Update is called periodically.
    /// </summary>
    /// <remarks>
    /// When using XNA framework content and XNA timing events with
    /// Silverlight, it is necessary to call
    /// Microsoft.Xna.Framework.FrameworkDispatcher.Update() each frame
    /// to update XNA events and states.
    /// </remarks>
    #endregion Description

    public class XnaFrameworkDispatcherService : IApplicationService
    {
        /// <summary>
        /// A timer used to periodically fire events on the main thread
        /// </summary>
        DispatcherTimer timer;

        /// <summary>
        /// Initializes a new instance of the XnaFrameworkDispatcherService
        /// class.
        /// </summary>       
        public XnaFrameworkDispatcherService()
        {
            // Creates the DispatcherTimer
            timer = new DispatcherTimer();

            // Sets the time between timer ticks to 333333 ticks
            // Ticks property specifies interval of 100 nanoseconds
            timer.Interval = TimeSpan.FromTicks(333333);

            // Assigns OnTimerTick to the timer event handler
            timer.Tick += OnTimerTick;

            // Initializes the state of FrameworkDispatcher
            FrameworkDispatcher.Update();
        }

        /// <summary>
        /// Starts the timer when the service is started.
        /// </summary>
        /// <param name="context">A reference to the application
        /// service context.</param>
        void IApplicationService.StartService(ApplicationServiceContext context)
        {
            // Ticks run only while the service is started, so XNA events are pumped only between
            // StartService and StopService.
            timer.Start();
        }

        /// <summary>
        /// Stops the timer when the service is stopped.
        /// </summary>
        void IApplicationService.StopService()
        {
            timer.Stop();
        }

        /// <summary>
        /// This method is called periodically to update
        /// FrameworkDispatcher, which keeps XNA's event model alive.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        private void OnTimerTick(object sender, EventArgs e)
        {
            FrameworkDispatcher.Update();
        }
    }
}
