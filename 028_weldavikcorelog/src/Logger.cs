/*
 * ILogger implementation that forwards each call to a log4net logger of the same name.
 * SetupUdpLogger works directly on that logger's hierarchy node. It drops appenders whose names
 * start with UdpAppender and attaches one new UDP appender per address. Each appender sends
 * message, level, logger, UTC time and user name, separated by pipes, to port 8080.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace weldavik.core.log
{
    public class Logger : ILogger
    {
        private readonly log4net.ILog m_logger;
        public Logger(string name)
        {
            m_logger = log4net.LogManager.GetLogger(name);
        }

        #region Debug

        public bool IsDebugEnabled => m_logger.IsDebugEnabled;

        public void Debug(string text)
        {
            m_logger.Debug(text);
        }

        #endregion Debug

        #region Information

        public bool IsInfoEnabled => m_logger.IsInfoEnabled;

        public void Info(string text)
        {
            m_logger.Info(text);
        }

        #endregion Information

        #region Warnings


        public bool IsWarnEnabled => m_logger.IsWarnEnabled;

        public void Warn(string text)
        {
            m_logger.Warn(text);
        }

        public void Warn(string text, System.Exception exception)
        {
            m_logger.Warn(text, exception);
        }

        #endregion Warnings

        #region Errors


        public bool IsErrorEnabled => m_logger.IsErrorEnabled;

        public void Error(string text)
        {
            m_logger.Error(text);
        }

        public void Error(string text, System.Exception exception)
        {
            m_logger.Error(text, exception);
        }

        #endregion Errors

        #region Fatal


        public bool IsFatalEnabled => m_logger.IsFatalEnabled;

        public void Fatal(string text)
        {
            m_logger.Fatal(text);
        }

        public void Fatal(string text, System.Exception exception)
        {
            m_logger.Fatal(text, exception);
        }

        #endregion Fatal

        public void SetupUdpLogger(List<string> serverIpList)
        {
            // The cast needs log4net's hierarchy repository; any other repository type throws
            // here.
            log4net.Repository.Hierarchy.Logger log = (log4net.Repository.Hierarchy.Logger)m_logger.Logger;
            
            // Removing first makes repeated calls replace the targets instead of piling up
            // duplicates.
            RemoveUdpAppenders(log);
            AddUdpAppenders(log, serverIpList);
        }

        private void RemoveUdpAppenders(log4net.Repository.Hierarchy.Logger logger)
        {
            var appenderToRemove = new List<log4net.Appender.IAppender>();

            foreach (var appender in logger.Appenders)
            {
                // Matches the name prefix set in ConfigUdpAppender, so other appenders survive; an
                // appender with a null name would throw here.
                if(appender.Name.StartsWith("UdpAppender"))
                    appenderToRemove.Add(appender);
            }

            // Removal runs after the scan, so the Appenders collection is not changed while it is
            // being enumerated.
            foreach (var item in appenderToRemove)
            {
                logger.RemoveAppender(item);
            }
        }

        private void AddUdpAppenders(log4net.Repository.Hierarchy.Logger logger, List<string> serverIpList)
        {
            // An invalid address throws from IPAddress.Parse. The loop stops there, appenders
            // added earlier stay attached, and the error is only shown in a message box.
            try
            {
                foreach(var serverIp in serverIpList)
                {
                    UdpAppender appender = ConfigUdpAppender(serverIp);
                    logger.AddAppender(appender);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private UdpAppender ConfigUdpAppender(string serverIp)
        {
            PatternLayout layout = new PatternLayout();
            // A line reads like Saved|INFO|App.Main, followed by the ISO 8601 UTC time and the
            // user name.
            layout.ConversionPattern = "%message|%level|%logger|%utcdate{ISO8601}" + "|%username";
            layout.ActivateOptions();

            // Putting the server address in the name keeps the appenders distinct and lets
            // RemoveUdpAppenders find them.
            var appender = new UdpAppender
            {
                Name = "UdpAppender" + serverIp,
                RemoteAddress = System.Net.IPAddress.Parse(serverIp),
                RemotePort = 8080,
                Layout = layout
            };

            // ActivateOptions applies the settings above before the appender is returned.
            appender.ActivateOptions();
            return appender;
        }
    }
}
