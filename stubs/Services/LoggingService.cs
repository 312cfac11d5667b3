// Stand-in for the back end's logging service: keeps each entry it gets, in order, and writes it
// to the console.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Insurer.Analytics.Services
{
    [ServiceContract(Name = "ILoggingService", Namespace = "http://tempuri.org/")]
    public interface ILoggingService
    {
        [OperationContract]
        void CreateLogEntry(LogEntry entry);
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public class LogEntry
    {
        [DataMember]
        public string Level { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string StackTrace { get; set; }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class LoggingService : ILoggingService
    {
        private readonly List<LogEntry> _entries = new List<LogEntry>();

        public IList<LogEntry> Entries
        {
            get { lock (_entries) return _entries.ToArray(); }
        }

        public void CreateLogEntry(LogEntry entry)
        {
            lock (_entries)
                _entries.Add(entry);
            Console.WriteLine("[{0}] {1}{2}", entry.Level, entry.Message, entry.StackTrace == null ? null : Environment.NewLine + entry.StackTrace);
        }
    }
}
