using System;

namespace Ice.Core
{
    public class UserException : Exception
    {
        /// <summary>
        /// Constructs a new instance of <see cref="UserException"/>
        /// </summary>
        /// <param name="message">The message for the exception.</param>
        public UserException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructs a new instance of <see cref="UserException"/>
        /// </summary>
        /// <param name="message">The message for the exception.</param>
        /// <param name="innerException">Other exception that caused this exception</param>
        public UserException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
