/*
 * Writes messages to Android logcat under one fixed tag and, for errors, also reports them to the
 * insights service with the caller's member, file and line attached as string properties. Info and
 * Warn only reach logcat. Each Error overload wraps its work in try/catch, so a failure while
 * logging or reporting is written to logcat and never thrown back to the caller. The two overloads
 * that take an exception ignore a null exception or a WebException and write nothing anywhere.
 */
using System;
using Android.Util;
using Belnenor.Common;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Belnenor.Android.General
{
    /// <summary>
    /// Writes to logcat under the tag "Belnenor" and forwards errors to the insights service. The
    /// compiler fills in the caller's method, file and line.
    /// </summary>
    class AndroidLogger : ILogger
    {
        private readonly IInsightsServices insightsServices;
        private readonly string tag = "Belnenor";

        public AndroidLogger(IInsightsServices insightsServices)
        {
            this.insightsServices = insightsServices;
        }

        public void Info(string message)
        {
            Log.Info(tag, message);
        }

        public void Warn(string message)
        {
            Log.Warn(tag, message);
        }

        public void Error(string message, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
        {
            try
            {
                Log.Error(tag, message);
                // The plain message is wrapped in a new Exception so the service receives an
                // exception object, and the same text is also sent under the "Message" key.
                this.insightsServices.TrackError(new Exception(message),
                    new Dictionary<string, string> {
                        { "Method", memberName },
                        { "File Name", sourceFilePath },
                        {"Line Number", sourceLineNumber.ToString()},
                        {"Message", message },
                    }
                    );
            }
            catch (Exception e)
            {
                // Swallowing here keeps a failing insights call from crashing the code that was
                // only trying to log.
                Log.Error(tag, "Error logging failed - " + e.ToString());
            }
        }

        public void Error(string message, Exception ex, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
        {
            try
            {
                // A null exception or any WebException skips both logcat and the insights service,
                // so network errors are never recorded through this overload.
                if (ex != null && !(ex is System.Net.WebException))
                {
                    // Message and exception text are joined with no separator.
                    Log.Error(tag, "Error: " + message + ex.ToString());
                    this.insightsServices.TrackError(ex,
                        new Dictionary<string, string> {
                    { "Method", memberName },
                    { "File Name", sourceFilePath },
                    {"Line Number", sourceLineNumber.ToString()},
                    {"Message", message },
                        }
                        );
                }
            }
            catch (Exception e)
            {
                Log.Error(tag, "Error logging failed - " + e.ToString());
            }
        }

        public void Error(Exception ex, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0)
        {
            try
            {
                if (ex != null && !(ex is System.Net.WebException))
                {
                    Log.Error(tag, ex.ToString());
                    // Unlike the other overloads, no "Message" property is sent, only the caller
                    // details.
                    this.insightsServices.TrackError(ex,
                        new Dictionary<string, string> {
                        { "Method", memberName },
                        { "File Name", sourceFilePath },
                        { "Line Number", sourceLineNumber.ToString()}
                        }
                    );
                }
            }
            catch (Exception e)
            {
                Log.Error(tag, "Error logging failed - " + e.ToString());
            }
        }
    }
}
