/*
 * Signals a failed authorization and carries no message of its own.
 */
using System;

namespace Belnenor.Common
{
    public class NotAuthorizedException : Exception
    {
        public NotAuthorizedException()
        {
        }
    }
}
