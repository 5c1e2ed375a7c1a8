/*
 * Event arguments carrying an operation's outcome: success, cancellation, retry request, an error,
 * and title, message and source text. Succeeded and Error have no setters, so only code in this
 * assembly can set them through the internal fields.
 */
namespace App.ConsoleHost
{
    using System;

    internal class OperationCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// These two flags are static, so they are shared by every instance and default to true.
        /// </summary>
        internal static bool enableLogging = true;
        internal static bool showNotifications = true;

        internal bool succeeded;
        internal bool cancelled;
        internal bool requiresRetry;
        internal Exception error;

        public string Title;

        public string Message;

        public string Source;

        public bool Succeeded
        {
            get { return this.succeeded; }
        }

        public bool Cancelled
        {
            get { return this.cancelled; }
            set { this.cancelled = value; }
        }

        public bool RequiresRetry
        {
            get { return this.requiresRetry; }
            set { this.requiresRetry = value; }
        }

        public Exception Error
        {
            get { return this.error; }
        }

        /// <summary>
        /// Although this is an instance property, it writes the static field, so setting it on one
        /// instance changes the value for all instances.
        /// </summary>
        public bool EnableLogging
        {
            get { return enableLogging; }
            set { enableLogging = value; }
        }

        public bool ShowNotifications
        {
            get { return showNotifications; }
            set { showNotifications = value; }
        }
    }
}
