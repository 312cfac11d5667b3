namespace Insurer.Analytics.Infrastructure.WcfLoggingService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogEntry", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class LogEntry : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Level { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StackTrace { get; set; }
    }
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LoggingServiceClient : System.ServiceModel.ClientBase<ILoggingService>, Insurer.Analytics.Infrastructure.WcfLoggingService.ILoggingService {
        
        private System.ServiceModel.ClientBase<ILoggingService>.BeginOperationDelegate onBeginCreateLogEntryDelegate;
        
        private System.ServiceModel.ClientBase<ILoggingService>.EndOperationDelegate onEndCreateLogEntryDelegate;
        
        private System.Threading.SendOrPostCallback onCreateLogEntryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ILoggingService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<ILoggingService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CreateLogEntryCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        public LoggingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.Infrastructure.WcfLoggingService.ILoggingService.BeginCreateLogEntry(LogEntry entry, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateLogEntry(entry, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Insurer.Analytics.Infrastructure.WcfLoggingService.ILoggingService.EndCreateLogEntry(System.IAsyncResult result) {
            base.Channel.EndCreateLogEntry(result);
        }
        
        private System.IAsyncResult OnBeginCreateLogEntry(object[] inValues, System.AsyncCallback callback, object asyncState) {
            LogEntry entry = ((LogEntry)(inValues[0]));
            return ((Insurer.Analytics.Infrastructure.WcfLoggingService.ILoggingService)(this)).BeginCreateLogEntry(entry, callback, asyncState);
        }
        
        private object[] OnEndCreateLogEntry(System.IAsyncResult result) {
            ((Insurer.Analytics.Infrastructure.WcfLoggingService.ILoggingService)(this)).EndCreateLogEntry(result);
            return null;
        }
        
        private void OnCreateLogEntryCompleted(object state) {
            if ((this.CreateLogEntryCompleted != null)) {
                System.ServiceModel.ClientBase<ILoggingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILoggingService>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateLogEntryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateLogEntryAsync(LogEntry entry) {
            this.CreateLogEntryAsync(entry, null);
        }
        
        public void CreateLogEntryAsync(LogEntry entry, object userState) {
            if ((this.onBeginCreateLogEntryDelegate == null)) {
                this.onBeginCreateLogEntryDelegate = new System.ServiceModel.ClientBase<ILoggingService>.BeginOperationDelegate(this.OnBeginCreateLogEntry);
            }
            if ((this.onEndCreateLogEntryDelegate == null)) {
                this.onEndCreateLogEntryDelegate = new System.ServiceModel.ClientBase<ILoggingService>.EndOperationDelegate(this.OnEndCreateLogEntry);
            }
            if ((this.onCreateLogEntryCompletedDelegate == null)) {
                this.onCreateLogEntryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateLogEntryCompleted);
            }
            base.InvokeAsync(this.onBeginCreateLogEntryDelegate, new object[] {
                        entry}, this.onEndCreateLogEntryDelegate, this.onCreateLogEntryCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<ILoggingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ILoggingService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<ILoggingService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<ILoggingService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, null);
        }
        
        protected override Insurer.Analytics.Infrastructure.WcfLoggingService.ILoggingService CreateChannel() {
            return new LoggingServiceClientChannel(this);
        }
        
        private class LoggingServiceClientChannel : System.ServiceModel.ClientBase<ILoggingService>.ChannelBase<ILoggingService>, Insurer.Analytics.Infrastructure.WcfLoggingService.ILoggingService {
            
            public LoggingServiceClientChannel(System.ServiceModel.ClientBase<ILoggingService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginCreateLogEntry(LogEntry entry, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = entry;
                System.IAsyncResult _result = base.BeginInvoke("CreateLogEntry", _args, callback, asyncState);
                return _result;
            }
            
            public void EndCreateLogEntry(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("CreateLogEntry", _args, result);
            }
        }
    }
}
