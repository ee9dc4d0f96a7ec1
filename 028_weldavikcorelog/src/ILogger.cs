/*
 * Logging contract with five severity levels. Each level has an enabled check and a write method,
 * and Warn, Error and Fatal also take an exception. A last hook sends output to UDP network
 * targets.
 */
using System;
using System.Collections.Generic;

namespace weldavik.core.log
{
    public interface ILogger
    {
        #region Debug

        bool IsDebugEnabled { get; }

        void Debug(string text);

        #endregion Debug

        #region Information

        bool IsInfoEnabled { get; }

        void Info(string text);

        #endregion Information

        #region Warnings

        bool IsWarnEnabled { get; }

        void Warn(string text);

        void Warn(string text, System.Exception exception);

        #endregion Warnings

        #region Errors

        bool IsErrorEnabled { get; }

        void Error(string text);

        void Error(string text, System.Exception exception);

        #endregion Errors

        #region Fatal

        bool IsFatalEnabled { get; }

        void Fatal(string text);

        void Fatal(string text, System.Exception exception);

        #endregion Fatal

        /// <summary>
        /// The implementation replaces earlier UDP targets with one target for each address in the
        /// list.
        /// </summary>
        void SetupUdpLogger(List<string> serverIpList);
    }
}
