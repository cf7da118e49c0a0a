using System;

namespace Belnenor.Android.General.CameraApi.EventArgs
{
    /// <summary>
    /// Carries exceptions caught in camera calls and callbacks, which are reported through events
    /// instead of being thrown.
    /// </summary>
    public class ExceptionArgs : System.EventArgs
    {

        /// <summary>
        ///     Gets the exception.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExceptionArgs" /> class.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public ExceptionArgs(Exception exception)
        {
            Exception = exception;
        }
    }
}
