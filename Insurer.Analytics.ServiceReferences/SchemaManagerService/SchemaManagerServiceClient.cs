namespace Insurer.Analytics.ServiceReferences.SchemaManagerService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SchemaManagerServiceClient : System.ServiceModel.ClientBase<ISchemaManagerService>, ISchemaManagerService, Insurer.Analytics.ServiceReferences.SchemaManagerService.IAsyncSchemaManagerService {
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate onBeginGetRegisteredServersDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate onEndGetRegisteredServersDelegate;
        
        private System.Threading.SendOrPostCallback onGetRegisteredServersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate onBeginRegisterServerDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate onEndRegisterServerDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterServerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate onBeginRefreshSchemaDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate onEndRefreshSchemaDelegate;
        
        private System.Threading.SendOrPostCallback onRefreshSchemaCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate onBeginGetSchemaDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate onEndGetSchemaDelegate;
        
        private System.Threading.SendOrPostCallback onGetSchemaCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate onBeginExecuteCommandDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate onEndExecuteCommandDelegate;
        
        private System.Threading.SendOrPostCallback onExecuteCommandCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate onBeginLoadLevelMembersDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate onEndLoadLevelMembersDelegate;
        
        private System.Threading.SendOrPostCallback onLoadLevelMembersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate onBeginLoadMemberMembersDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate onEndLoadMemberMembersDelegate;
        
        private System.Threading.SendOrPostCallback onLoadMemberMembersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate onBeginLoadFilterMemberMembersDelegate;
        
        private System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate onEndLoadFilterMemberMembersDelegate;
        
        private System.Threading.SendOrPostCallback onLoadFilterMemberMembersCompletedDelegate;

        private System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;

        private System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate onBeginCloseDelegate;

        private System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate onEndCloseDelegate;

        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;

        public event System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.GetRegisteredServersCompletedEventArgs> GetRegisteredServersCompleted;

        public event System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.RegisterServerCompletedEventArgs> RegisterServerCompleted;

        public event System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.RefreshSchemaCompletedEventArgs> RefreshSchemaCompleted;

        public event System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.GetSchemaCompletedEventArgs> GetSchemaCompleted;

        public event System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.ExecuteCommandCompletedEventArgs> ExecuteCommandCompleted;

        public event System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.LoadLevelMembersCompletedEventArgs> LoadLevelMembersCompleted;

        public event System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.LoadMemberMembersCompletedEventArgs> LoadMemberMembersCompleted;

        public event System.EventHandler<Insurer.Analytics.ServiceReferences.SchemaManagerService.LoadFilterMemberMembersCompletedEventArgs> LoadFilterMemberMembersCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;

        public SchemaManagerServiceClient() {
        }
        
        public SchemaManagerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SchemaManagerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SchemaManagerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SchemaManagerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = ((System.ServiceModel.Channels.IChannel)(base.InnerChannel)).GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = ((System.ServiceModel.Channels.IChannel)(base.InnerChannel)).GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
                }
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.BeginGetRegisteredServers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRegisteredServers(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<ServerRegistrationDto> Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.EndGetRegisteredServers(System.IAsyncResult result) {
            return base.Channel.EndGetRegisteredServers(result);
        }
        
        private System.IAsyncResult OnBeginGetRegisteredServers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).BeginGetRegisteredServers(callback, asyncState);
        }
        
        private object[] OnEndGetRegisteredServers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<ServerRegistrationDto> retVal = ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).EndGetRegisteredServers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRegisteredServersCompleted(object state) {
            if ((this.GetRegisteredServersCompleted != null)) {
                System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRegisteredServersCompleted(this, new Insurer.Analytics.ServiceReferences.SchemaManagerService.GetRegisteredServersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRegisteredServersAsync() {
            this.GetRegisteredServersAsync(null);
        }
        
        public void GetRegisteredServersAsync(object userState) {
            if ((this.onBeginGetRegisteredServersDelegate == null)) {
                this.onBeginGetRegisteredServersDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate(this.OnBeginGetRegisteredServers);
            }
            if ((this.onEndGetRegisteredServersDelegate == null)) {
                this.onEndGetRegisteredServersDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate(this.OnEndGetRegisteredServers);
            }
            if ((this.onGetRegisteredServersCompletedDelegate == null)) {
                this.onGetRegisteredServersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRegisteredServersCompleted);
            }
            base.InvokeAsync(this.onBeginGetRegisteredServersDelegate, null, this.onEndGetRegisteredServersDelegate, this.onGetRegisteredServersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.BeginRegisterServer(ServerRegistrationDto serverToRegister, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterServer(serverToRegister, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ServerRegistrationDto Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.EndRegisterServer(System.IAsyncResult result) {
            return base.Channel.EndRegisterServer(result);
        }
        
        private System.IAsyncResult OnBeginRegisterServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ServerRegistrationDto serverToRegister = ((ServerRegistrationDto)(inValues[0]));
            return ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).BeginRegisterServer(serverToRegister, callback, asyncState);
        }
        
        private object[] OnEndRegisterServer(System.IAsyncResult result) {
            ServerRegistrationDto retVal = ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).EndRegisterServer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterServerCompleted(object state) {
            if ((this.RegisterServerCompleted != null)) {
                System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterServerCompleted(this, new Insurer.Analytics.ServiceReferences.SchemaManagerService.RegisterServerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterServerAsync(ServerRegistrationDto serverToRegister) {
            this.RegisterServerAsync(serverToRegister, null);
        }
        
        public void RegisterServerAsync(ServerRegistrationDto serverToRegister, object userState) {
            if ((this.onBeginRegisterServerDelegate == null)) {
                this.onBeginRegisterServerDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate(this.OnBeginRegisterServer);
            }
            if ((this.onEndRegisterServerDelegate == null)) {
                this.onEndRegisterServerDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate(this.OnEndRegisterServer);
            }
            if ((this.onRegisterServerCompletedDelegate == null)) {
                this.onRegisterServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterServerCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterServerDelegate, new object[] {
                        serverToRegister}, this.onEndRegisterServerDelegate, this.onRegisterServerCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.BeginRefreshSchema(ServerRegistrationDto serverToRefresh, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRefreshSchema(serverToRefresh, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<SchemaRefreshEventDto> Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.EndRefreshSchema(System.IAsyncResult result) {
            return base.Channel.EndRefreshSchema(result);
        }
        
        private System.IAsyncResult OnBeginRefreshSchema(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ServerRegistrationDto serverToRefresh = ((ServerRegistrationDto)(inValues[0]));
            return ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).BeginRefreshSchema(serverToRefresh, callback, asyncState);
        }
        
        private object[] OnEndRefreshSchema(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<SchemaRefreshEventDto> retVal = ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).EndRefreshSchema(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRefreshSchemaCompleted(object state) {
            if ((this.RefreshSchemaCompleted != null)) {
                System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs)(state));
                this.RefreshSchemaCompleted(this, new Insurer.Analytics.ServiceReferences.SchemaManagerService.RefreshSchemaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RefreshSchemaAsync(ServerRegistrationDto serverToRefresh) {
            this.RefreshSchemaAsync(serverToRefresh, null);
        }
        
        public void RefreshSchemaAsync(ServerRegistrationDto serverToRefresh, object userState) {
            if ((this.onBeginRefreshSchemaDelegate == null)) {
                this.onBeginRefreshSchemaDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate(this.OnBeginRefreshSchema);
            }
            if ((this.onEndRefreshSchemaDelegate == null)) {
                this.onEndRefreshSchemaDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate(this.OnEndRefreshSchema);
            }
            if ((this.onRefreshSchemaCompletedDelegate == null)) {
                this.onRefreshSchemaCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRefreshSchemaCompleted);
            }
            base.InvokeAsync(this.onBeginRefreshSchemaDelegate, new object[] {
                        serverToRefresh}, this.onEndRefreshSchemaDelegate, this.onRefreshSchemaCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.BeginGetSchema(ServerRegistrationDto serverToView, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSchema(serverToView, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<CubeDto> Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.EndGetSchema(System.IAsyncResult result) {
            return base.Channel.EndGetSchema(result);
        }
        
        private System.IAsyncResult OnBeginGetSchema(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ServerRegistrationDto serverToView = ((ServerRegistrationDto)(inValues[0]));
            return ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).BeginGetSchema(serverToView, callback, asyncState);
        }
        
        private object[] OnEndGetSchema(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<CubeDto> retVal = ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).EndGetSchema(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSchemaCompleted(object state) {
            if ((this.GetSchemaCompleted != null)) {
                System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSchemaCompleted(this, new Insurer.Analytics.ServiceReferences.SchemaManagerService.GetSchemaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSchemaAsync(ServerRegistrationDto serverToView) {
            this.GetSchemaAsync(serverToView, null);
        }
        
        public void GetSchemaAsync(ServerRegistrationDto serverToView, object userState) {
            if ((this.onBeginGetSchemaDelegate == null)) {
                this.onBeginGetSchemaDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate(this.OnBeginGetSchema);
            }
            if ((this.onEndGetSchemaDelegate == null)) {
                this.onEndGetSchemaDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate(this.OnEndGetSchema);
            }
            if ((this.onGetSchemaCompletedDelegate == null)) {
                this.onGetSchemaCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSchemaCompleted);
            }
            base.InvokeAsync(this.onBeginGetSchemaDelegate, new object[] {
                        serverToView}, this.onEndGetSchemaDelegate, this.onGetSchemaCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.BeginExecuteCommand(ServerRegistrationDto serverToView, string commandText, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExecuteCommand(serverToView, commandText, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GridDataDto Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.EndExecuteCommand(System.IAsyncResult result) {
            return base.Channel.EndExecuteCommand(result);
        }
        
        private System.IAsyncResult OnBeginExecuteCommand(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ServerRegistrationDto serverToView = ((ServerRegistrationDto)(inValues[0]));
            string commandText = ((string)(inValues[1]));
            return ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).BeginExecuteCommand(serverToView, commandText, callback, asyncState);
        }
        
        private object[] OnEndExecuteCommand(System.IAsyncResult result) {
            GridDataDto retVal = ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).EndExecuteCommand(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExecuteCommandCompleted(object state) {
            if ((this.ExecuteCommandCompleted != null)) {
                System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExecuteCommandCompleted(this, new Insurer.Analytics.ServiceReferences.SchemaManagerService.ExecuteCommandCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExecuteCommandAsync(ServerRegistrationDto serverToView, string commandText) {
            this.ExecuteCommandAsync(serverToView, commandText, null);
        }
        
        public void ExecuteCommandAsync(ServerRegistrationDto serverToView, string commandText, object userState) {
            if ((this.onBeginExecuteCommandDelegate == null)) {
                this.onBeginExecuteCommandDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate(this.OnBeginExecuteCommand);
            }
            if ((this.onEndExecuteCommandDelegate == null)) {
                this.onEndExecuteCommandDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate(this.OnEndExecuteCommand);
            }
            if ((this.onExecuteCommandCompletedDelegate == null)) {
                this.onExecuteCommandCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExecuteCommandCompleted);
            }
            base.InvokeAsync(this.onBeginExecuteCommandDelegate, new object[] {
                        serverToView,
                        commandText}, this.onEndExecuteCommandDelegate, this.onExecuteCommandCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.BeginLoadLevelMembers(ServerRegistrationDto serverToView, CubeDto cube, string levelUniqueName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadLevelMembers(serverToView, cube, levelUniqueName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<MemberDto> Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.EndLoadLevelMembers(System.IAsyncResult result) {
            return base.Channel.EndLoadLevelMembers(result);
        }
        
        private System.IAsyncResult OnBeginLoadLevelMembers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ServerRegistrationDto serverToView = ((ServerRegistrationDto)(inValues[0]));
            CubeDto cube = ((CubeDto)(inValues[1]));
            string levelUniqueName = ((string)(inValues[2]));
            return ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).BeginLoadLevelMembers(serverToView, cube, levelUniqueName, callback, asyncState);
        }
        
        private object[] OnEndLoadLevelMembers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<MemberDto> retVal = ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).EndLoadLevelMembers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoadLevelMembersCompleted(object state) {
            if ((this.LoadLevelMembersCompleted != null)) {
                System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadLevelMembersCompleted(this, new Insurer.Analytics.ServiceReferences.SchemaManagerService.LoadLevelMembersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadLevelMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string levelUniqueName) {
            this.LoadLevelMembersAsync(serverToView, cube, levelUniqueName, null);
        }
        
        public void LoadLevelMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string levelUniqueName, object userState) {
            if ((this.onBeginLoadLevelMembersDelegate == null)) {
                this.onBeginLoadLevelMembersDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate(this.OnBeginLoadLevelMembers);
            }
            if ((this.onEndLoadLevelMembersDelegate == null)) {
                this.onEndLoadLevelMembersDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate(this.OnEndLoadLevelMembers);
            }
            if ((this.onLoadLevelMembersCompletedDelegate == null)) {
                this.onLoadLevelMembersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadLevelMembersCompleted);
            }
            base.InvokeAsync(this.onBeginLoadLevelMembersDelegate, new object[] {
                        serverToView,
                        cube,
                        levelUniqueName}, this.onEndLoadLevelMembersDelegate, this.onLoadLevelMembersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.BeginLoadMemberMembers(ServerRegistrationDto serverToView, CubeDto cube, string memberUniqueName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadMemberMembers(serverToView, cube, memberUniqueName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<MemberDto> Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.EndLoadMemberMembers(System.IAsyncResult result) {
            return base.Channel.EndLoadMemberMembers(result);
        }
        
        private System.IAsyncResult OnBeginLoadMemberMembers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ServerRegistrationDto serverToView = ((ServerRegistrationDto)(inValues[0]));
            CubeDto cube = ((CubeDto)(inValues[1]));
            string memberUniqueName = ((string)(inValues[2]));
            return ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).BeginLoadMemberMembers(serverToView, cube, memberUniqueName, callback, asyncState);
        }
        
        private object[] OnEndLoadMemberMembers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<MemberDto> retVal = ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).EndLoadMemberMembers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoadMemberMembersCompleted(object state) {
            if ((this.LoadMemberMembersCompleted != null)) {
                System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadMemberMembersCompleted(this, new Insurer.Analytics.ServiceReferences.SchemaManagerService.LoadMemberMembersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadMemberMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string memberUniqueName) {
            this.LoadMemberMembersAsync(serverToView, cube, memberUniqueName, null);
        }
        
        public void LoadMemberMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string memberUniqueName, object userState) {
            if ((this.onBeginLoadMemberMembersDelegate == null)) {
                this.onBeginLoadMemberMembersDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate(this.OnBeginLoadMemberMembers);
            }
            if ((this.onEndLoadMemberMembersDelegate == null)) {
                this.onEndLoadMemberMembersDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate(this.OnEndLoadMemberMembers);
            }
            if ((this.onLoadMemberMembersCompletedDelegate == null)) {
                this.onLoadMemberMembersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadMemberMembersCompleted);
            }
            base.InvokeAsync(this.onBeginLoadMemberMembersDelegate, new object[] {
                        serverToView,
                        cube,
                        memberUniqueName}, this.onEndLoadMemberMembersDelegate, this.onLoadMemberMembersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.BeginLoadFilterMemberMembers(ServerRegistrationDto serverToView, CubeDto cube, string parentMemberUniqueName, int levelNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadFilterMemberMembers(serverToView, cube, parentMemberUniqueName, levelNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<MemberDto> Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService.EndLoadFilterMemberMembers(System.IAsyncResult result) {
            return base.Channel.EndLoadFilterMemberMembers(result);
        }
        
        private System.IAsyncResult OnBeginLoadFilterMemberMembers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ServerRegistrationDto serverToView = ((ServerRegistrationDto)(inValues[0]));
            CubeDto cube = ((CubeDto)(inValues[1]));
            string parentMemberUniqueName = ((string)(inValues[2]));
            int levelNumber = ((int)(inValues[3]));
            return ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).BeginLoadFilterMemberMembers(serverToView, cube, parentMemberUniqueName, levelNumber, callback, asyncState);
        }
        
        private object[] OnEndLoadFilterMemberMembers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<MemberDto> retVal = ((Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService)(this)).EndLoadFilterMemberMembers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoadFilterMemberMembersCompleted(object state) {
            if ((this.LoadFilterMemberMembersCompleted != null)) {
                System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadFilterMemberMembersCompleted(this, new Insurer.Analytics.ServiceReferences.SchemaManagerService.LoadFilterMemberMembersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadFilterMemberMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string parentMemberUniqueName, int levelNumber) {
            this.LoadFilterMemberMembersAsync(serverToView, cube, parentMemberUniqueName, levelNumber, null);
        }
        
        public void LoadFilterMemberMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string parentMemberUniqueName, int levelNumber, object userState) {
            if ((this.onBeginLoadFilterMemberMembersDelegate == null)) {
                this.onBeginLoadFilterMemberMembersDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate(this.OnBeginLoadFilterMemberMembers);
            }
            if ((this.onEndLoadFilterMemberMembersDelegate == null)) {
                this.onEndLoadFilterMemberMembersDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate(this.OnEndLoadFilterMemberMembers);
            }
            if ((this.onLoadFilterMemberMembersCompletedDelegate == null)) {
                this.onLoadFilterMemberMembersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadFilterMemberMembersCompleted);
            }
            base.InvokeAsync(this.onBeginLoadFilterMemberMembersDelegate, new object[] {
                        serverToView,
                        cube,
                        parentMemberUniqueName,
                        levelNumber}, this.onEndLoadFilterMemberMembersDelegate, this.onLoadFilterMemberMembersCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ISchemaManagerService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<ISchemaManagerService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override Insurer.Analytics.ServiceReferences.SchemaManagerService.ISchemaManagerService CreateChannel() {
            return new SchemaManagerServiceClientChannel(this);
        }
        
        private class SchemaManagerServiceClientChannel : System.ServiceModel.ClientBase<ISchemaManagerService>.ChannelBase<ISchemaManagerService>, ISchemaManagerService {
            public SchemaManagerServiceClientChannel(System.ServiceModel.ClientBase<ISchemaManagerService> client) : 
                    base(client) {
            }
            public System.IAsyncResult BeginGetRegisteredServers(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetRegisteredServers", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<ServerRegistrationDto> EndGetRegisteredServers(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<ServerRegistrationDto> _result = ((System.Collections.ObjectModel.ObservableCollection<ServerRegistrationDto>)(base.EndInvoke("GetRegisteredServers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRegisterServer(ServerRegistrationDto serverToRegister, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = serverToRegister;
                System.IAsyncResult _result = base.BeginInvoke("RegisterServer", _args, callback, asyncState);
                return _result;
            }
            
            public ServerRegistrationDto EndRegisterServer(System.IAsyncResult result) {
                object[] _args = new object[0];
                ServerRegistrationDto _result = ((ServerRegistrationDto)(base.EndInvoke("RegisterServer", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRefreshSchema(ServerRegistrationDto serverToRefresh, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = serverToRefresh;
                System.IAsyncResult _result = base.BeginInvoke("RefreshSchema", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<SchemaRefreshEventDto> EndRefreshSchema(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<SchemaRefreshEventDto> _result = ((System.Collections.ObjectModel.ObservableCollection<SchemaRefreshEventDto>)(base.EndInvoke("RefreshSchema", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetSchema(ServerRegistrationDto serverToView, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = serverToView;
                System.IAsyncResult _result = base.BeginInvoke("GetSchema", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<CubeDto> EndGetSchema(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<CubeDto> _result = ((System.Collections.ObjectModel.ObservableCollection<CubeDto>)(base.EndInvoke("GetSchema", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginExecuteCommand(ServerRegistrationDto serverToView, string commandText, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = serverToView;
                _args[1] = commandText;
                System.IAsyncResult _result = base.BeginInvoke("ExecuteCommand", _args, callback, asyncState);
                return _result;
            }
            
            public GridDataDto EndExecuteCommand(System.IAsyncResult result) {
                object[] _args = new object[0];
                GridDataDto _result = ((GridDataDto)(base.EndInvoke("ExecuteCommand", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLoadLevelMembers(ServerRegistrationDto serverToView, CubeDto cube, string levelUniqueName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = serverToView;
                _args[1] = cube;
                _args[2] = levelUniqueName;
                System.IAsyncResult _result = base.BeginInvoke("LoadLevelMembers", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<MemberDto> EndLoadLevelMembers(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<MemberDto> _result = ((System.Collections.ObjectModel.ObservableCollection<MemberDto>)(base.EndInvoke("LoadLevelMembers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLoadMemberMembers(ServerRegistrationDto serverToView, CubeDto cube, string memberUniqueName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = serverToView;
                _args[1] = cube;
                _args[2] = memberUniqueName;
                System.IAsyncResult _result = base.BeginInvoke("LoadMemberMembers", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<MemberDto> EndLoadMemberMembers(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<MemberDto> _result = ((System.Collections.ObjectModel.ObservableCollection<MemberDto>)(base.EndInvoke("LoadMemberMembers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLoadFilterMemberMembers(ServerRegistrationDto serverToView, CubeDto cube, string parentMemberUniqueName, int levelNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = serverToView;
                _args[1] = cube;
                _args[2] = parentMemberUniqueName;
                _args[3] = levelNumber;
                System.IAsyncResult _result = base.BeginInvoke("LoadFilterMemberMembers", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<MemberDto> EndLoadFilterMemberMembers(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<MemberDto> _result = ((System.Collections.ObjectModel.ObservableCollection<MemberDto>)(base.EndInvoke("LoadFilterMemberMembers", _args, result)));
                return _result;
            }
        }
    }
}
