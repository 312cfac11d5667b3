/*
 * Sends log entries at five levels to a remote WCF logging service. Each one-argument method
 * passes on a null exception. Each two-argument method builds a LogEntry holding the level name,
 * the message and, when an exception is given, its stack trace. It then starts an asynchronous
 * call without waiting for the result. One client is created in the constructor and shared by all
 * calls until Dispose closes or aborts it and clears the field.
 */
using System;
using System.ServiceModel;
using Insurer.Analytics.Infrastructure.WcfLoggingService;

namespace Insurer.Analytics.Infrastructure.Logging
{
    public class LoggingService : ILoggingService, IDisposable
    {
        private LoggingServiceClient _loggingService;

        public LoggingService()
        {
            // The binding configuration name and the endpoint address both come from the service
            // name through ServiceHelper.
            _loggingService = new LoggingServiceClient(ServiceHelper.GetBasicHttpBinding("LoggingService"), ServiceHelper.GetEndPointAddress("LoggingService"));
        }

        public void Debug(string message)
        {
            Debug(message, null);
        }

        public void Info(string message)
        {
            Info(message, null);
        }

        public void Warn(string message)
        {
            Warn(message, null);
        }

        public void Error(string message)
        {
            Error(message, null);
        }

        public void Fatal(string message)
        {
            Fatal(message, null);
        }

        public void Debug(string message, Exception ex)
        {
            CallLoggingService(CreateLogEntry(message, ex, "Debug"));
        }

        public void Info(string message, Exception ex)
        {
            CallLoggingService(CreateLogEntry(message, ex, "Info"));
        }

        public void Warn(string message, Exception ex)
        {
            CallLoggingService(CreateLogEntry(message, ex, "Warn"));
        }

        public void Error(string message, Exception ex)
        {
            CallLoggingService(CreateLogEntry(message, ex, "Error"));
        }

        public void Fatal(string message, Exception ex)
        {
            CallLoggingService(CreateLogEntry(message, ex, "Fatal"));
        }

        /// <summary>
        /// Exceptions raised while starting the asynchronous call are swallowed, so logging never
        /// breaks the caller. Failures reported later by the call's completion are not handled
        /// here.
        /// </summary>
        private void CallLoggingService(LogEntry entry)
        {
            try
            {
                _loggingService.CreateLogEntryAsync(entry);
            }
            catch
            {
                // fail gracefully
            }
        }

        #region Static Methods

        private static LogEntry CreateLogEntry(string message, Exception ex, string level)
        {
            var entry = new LogEntry {Level = level, Message = message};
            // Only the stack trace is taken from the exception, so callers that want its text must
            // pass it as the message.
            if (ex != null)
                entry.StackTrace = ex.StackTrace;

            return entry;
        }

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                // A second Dispose finds the field already null and returns at once.
                if (_loggingService == null)
                {
                    return;
                }

                try
                {
                    // WcfService (Silverlight)
                    if (_loggingService != null)
                    {
                        // A faulted channel cannot be closed, so it is aborted. Otherwise a
                        // graceful close is started without waiting for it to finish.
                        if (_loggingService.State != CommunicationState.Faulted)
                        {
                            _loggingService.CloseAsync();
                        }
                        else
                        {
                            _loggingService.Abort();
                        }
                    }
                }
                catch (CommunicationException)
                {
                    _loggingService.Abort();
                }
                catch (TimeoutException)
                {
                    _loggingService.Abort();
                }
                catch (Exception)
                {
                    // Unexpected exceptions still abort the channel but are rethrown. The finally
                    // block clears the field in every case.
                    _loggingService.Abort();
                    throw;
                }
                finally
                {
                    _loggingService = null;
                }
            }
        }

        #endregion
    }
}
