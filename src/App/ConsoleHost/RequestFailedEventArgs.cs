/*
 * Carries an HTTP request and the exception raised for it to event handlers; Request and Error
 * read them, but the internal fields stay writable within the assembly.
 */
using System;
using System.Net;

namespace App.ConsoleHost {
    internal class RequestFailedEventArgs : EventArgs {

        internal HttpWebRequest HttpRequest;
        internal Exception Failure;

        /// <summary>
        /// Stores both arguments as given; neither is checked for null.
        /// </summary>
        internal RequestFailedEventArgs(HttpWebRequest httpRequest, Exception failure) {
            this.HttpRequest = httpRequest;
            this.Failure = failure;
        }

        public HttpWebRequest Request {
            get { return this.HttpRequest; }
        }

        public Exception Error {
            get { return this.Failure; }
        }

    }
}
