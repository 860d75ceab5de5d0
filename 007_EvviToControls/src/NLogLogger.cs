using NLog;
using System;

namespace EvviTo.Controls
{
    public class NLogLogger
    {
        private readonly Logger _innerLogger;

        /// <summary>
        /// One logger shared by callers that keep no logger of their own.
        /// </summary>
        public static NLogLogger Instance { get; } = new NLogLogger(typeof(NLogLogger));

        /// <summary>
        /// Names the logger after the class whose code creates it (e.g. its static field initializer).
        /// </summary>
        public NLogLogger() : this(new System.Diagnostics.StackFrame(1).GetMethod()?.DeclaringType ?? typeof(NLogLogger))
        {
        }

        public NLogLogger(string name)
        {
            _innerLogger = LogManager.GetLogger(name);
        }

        public NLogLogger(Type type)
        {
            // Uses type.Name, so same-named classes in different namespaces share one logger and
            // its rules. A null type throws.
            _innerLogger = LogManager.GetLogger(type.Name);
        }

        public void Error(Exception ex)
        {
            _innerLogger.Error(ex);
        }

        /// <summary>
        /// Logs the message as an error; the flag travels with the event as the "SendEmail"
        /// property, so the NLog configuration can route those errors to a mail target.
        /// </summary>
        public void LogError(string message, bool sendEmail = false)
        {
            var logEvent = new LogEventInfo(LogLevel.Error, _innerLogger.Name, message);
            logEvent.Properties["SendEmail"] = sendEmail;
            _innerLogger.Log(logEvent);
        }


        public string ErrorMsg(Exception ex)
        {
            _innerLogger.Error(ex);
            return "Error: " + GetExceptionMsg(ex);
        }

        public void DBError(Exception ex, ProgressControlModel prgBar)
        {
            if (prgBar != null)
            {
                prgBar.dbLastAction = "Error: " + GetExceptionMsg(ex);
                // Clears inProgress so the indicator stops although the operation failed.
                prgBar.inProgress = false;
            }
            _innerLogger.Error(ex);
        }

        public void APIError(Exception ex, ProgressControlModel prgBar)
        {
            if (prgBar != null)
            {
                prgBar.apiLastAction = "Error: " + GetExceptionMsg(ex);
                prgBar.inProgress = false;
            }
            _innerLogger.Error(ex);
        }

        public void Debug(string format, params object[] args)
        {
            _innerLogger.Debug(format, args);
        }

        public void Info(string format, params object[] args)
        {
            _innerLogger.Info(format, args);
        }

        public void Warn(string format, params object[] args)
        {
            _innerLogger.Warn(format, args);
        }

        private string GetExceptionMsg(Exception ex)
        {
            // Prefers the message two levels down, then one level, then the outer one. Deeper
            // inner exceptions are never reached, and empty messages fall through to the next
            // level.
            if (!string.IsNullOrEmpty(ex.InnerException?.InnerException?.Message))
            {
                return ex.InnerException?.InnerException?.Message;
            }
            else if (!string.IsNullOrEmpty(ex.InnerException?.Message))
            {
                return ex.InnerException?.Message;
            }
            else
            {
                return ex.Message;
            }
        }
    }
}
