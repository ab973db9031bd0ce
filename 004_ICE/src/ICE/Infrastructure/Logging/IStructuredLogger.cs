/*
 * Message-template logger with seven levels, where Verbose and Trace are separate members. Each
 * level has four overloads: template only, template with property values, and each of those with a
 * leading exception.
 */
using System;


namespace ICE.Infrastructure.Logging
{
    public interface IStructuredLogger
    {
        /// <summary>
        /// Because a template-only overload exists beside the params form, a call with no values
        /// binds here rather than to the params overload.
        /// </summary>
        void Info(string messageTemplate);
        void Info(string messageTemplate, params object[] propertyValues);
        /// <summary>
        /// Exception overloads put the exception first, matching the current ILogger overloads
        /// rather than its obsolete ones.
        /// </summary>
        void Info(Exception exception, string messageTemplate);
        void Info(Exception exception, string messageTemplate, params object[] propertyValues);

        void Debug(string messageTemplate);
        void Debug(Exception exception, string messageTemplate);
        void Debug(string messageTemplate, params object[] propertyValues);
        void Debug(Exception exception, string messageTemplate, params object[] propertyValues);

        void Error(string messageTemplate);
        void Error(Exception exception, string messageTemplate);
        void Error(string messageTemplate, params object[] propertyValues);
        void Error(Exception exception, string messageTemplate, params object[] propertyValues);

        void Fatal(string messageTemplate);
        void Fatal(string messageTemplate, params object[] propertyValues);
        void Fatal(Exception exception, string messageTemplate);
        void Fatal(Exception exception, string messageTemplate, params object[] propertyValues);

        /// <summary>
        /// Verbose and Trace are distinct members, so an implementation must decide how each one is
        /// emitted.
        /// </summary>
        void Verbose(string messageTemplate);
        void Verbose(string messageTemplate, params object[] propertyValues);
        void Verbose(Exception exception, string messageTemplate);
        void Verbose(Exception exception, string messageTemplate, params object[] propertyValues);

        void Trace(string messageTemplate);
        void Trace(string messageTemplate, params object[] propertyValues);
        void Trace(Exception exception, string messageTemplate);
        void Trace(Exception exception, string messageTemplate, params object[] propertyValues);

        /// <summary>
        /// Warn declares its exception overload before the params form, unlike Info, but
        /// declaration order has no effect on overload resolution.
        /// </summary>
        void Warn(string messageTemplate);
        void Warn(Exception exception, string messageTemplate);
        void Warn(string messageTemplate, params object[] propertyValues);
        void Warn(Exception exception, string messageTemplate, params object[] propertyValues);
    }
}
