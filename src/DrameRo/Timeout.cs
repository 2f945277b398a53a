using System.Timers;

namespace DrameRo
{
    /// <summary>
    /// One-shot timer wrapper: each attach arms it once, since AutoReset is false; it does not
    /// repeat unless attached again.
    /// </summary>
    public class Timeout
    {
        /// <summary>
        /// .NET OS timer
        /// </summary>
        protected Timer timer;

        /// <summary>
        /// attached C# handler
        /// </summary>
        protected ElapsedEventHandler timer_event;

        /// <summary>
        /// C# Constructor
        /// </summary>
        public Timeout()
        {
            timer = new Timer();
            timer.AutoReset = false;
        }

        /// <summary>
        /// C# Destructor
        /// </summary>
        ~Timeout() { }

        /// <summary>
        /// attach member function to timeout or period
        /// </summary>
        /// <param name="e">pointer to member function</param>
        /// <param name="period">interval in seconds</param>
        public void attach(ElapsedEventHandler e, float period)
        {
            // Unhooks the previous handler first so a re-attach never leaves two handlers firing.
            detach();

            timer_event = e;
            // Period is in seconds and Timer.Interval is in milliseconds, so 0.5 becomes 500.
            timer.Interval = (period * 1000);
            timer.Elapsed += e;
            timer.Enabled = true;
        }

        /// <summary>
        /// detach timer interrupt
        /// </summary>
        public void detach()
        {
            timer.Elapsed -= timer_event;
        }
    }
}
