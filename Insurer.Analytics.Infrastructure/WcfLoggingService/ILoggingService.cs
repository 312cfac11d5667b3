namespace Insurer.Analytics.Infrastructure.WcfLoggingService {
    using System.ServiceModel;
    
    
    /// <summary>
    /// Defines the service contract
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="WcfLoggingService.ILoggingService")]
    public interface ILoggingService {
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILoggingService/CreateLogEntry", ReplyAction="http://tempuri.org/ILoggingService/CreateLogEntryResponse")]
        System.IAsyncResult BeginCreateLogEntry(LogEntry entry, System.AsyncCallback callback, object asyncState);
        
        void EndCreateLogEntry(System.IAsyncResult result);
    }
}
