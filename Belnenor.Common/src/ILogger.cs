using System;
using System.Runtime.CompilerServices;

namespace Belnenor.Common
{
    /// <summary>
    /// The app's log. The compiler fills in the caller's method, file and line; a second string
    /// passed by a caller takes the place of the method name.
    /// </summary>
    public interface ILogger
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);
        void Error(string message, Exception ex, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);
        void Error(Exception ex, [CallerMemberName]string memberName = "", [CallerFilePath]string sourceFilePath = "", [CallerLineNumber]int sourceLineNumber = 0);
    }
}
