/*
 * Declares a disposable logging contract with five severity levels, Debug through Fatal, each
 * taking either a message alone or a message with an exception.
 */
using System;

namespace Insurer.Analytics.Infrastructure.Logging
{
    public interface ILoggingService : IDisposable
    {
        void Debug(string message);

        void Info(string message);

        void Warn(string message);

        void Error(string message);

        void Fatal(string message);

        void Debug(string message, Exception ex);

        void Info(string message, Exception ex);

        void Warn(string message, Exception ex);

        void Error(string message, Exception ex);

        void Fatal(string message, Exception ex);
    }
}
