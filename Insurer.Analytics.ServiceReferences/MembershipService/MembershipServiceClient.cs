namespace Insurer.Analytics.ServiceReferences.MembershipService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class UserDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RoleDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class RoleDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GroupDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class GroupDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MembershipService.IMembershipService")]
    public interface IMembershipService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMembershipService/GetUserByClaims", ReplyAction="http://tempuri.org/IMembershipService/GetUserByClaimsResponse")]
        System.IAsyncResult BeginGetUserByClaims(string name, string givenName, string email, System.Collections.ObjectModel.ObservableCollection<string> roles, System.AsyncCallback callback, object asyncState);
        
        UserDto EndGetUserByClaims(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMembershipService/GetAllUsers", ReplyAction="http://tempuri.org/IMembershipService/GetAllUsersResponse")]
        System.IAsyncResult BeginGetAllUsers(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<UserDto> EndGetAllUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMembershipService/GetRoles", ReplyAction="http://tempuri.org/IMembershipService/GetRolesResponse")]
        System.IAsyncResult BeginGetRoles(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<RoleDto> EndGetRoles(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMembershipService/GetGroups", ReplyAction="http://tempuri.org/IMembershipService/GetGroupsResponse")]
        System.IAsyncResult BeginGetGroups(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<GroupDto> EndGetGroups(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IAsyncMembershipService {
        
        event System.EventHandler<Insurer.Analytics.ServiceReferences.MembershipService.GetUserByClaimsCompletedEventArgs> GetUserByClaimsCompleted;
        
        void GetUserByClaimsAsync(string name, string givenName, string email, System.Collections.ObjectModel.ObservableCollection<string> roles);
        
        event System.EventHandler<Insurer.Analytics.ServiceReferences.MembershipService.GetAllUsersCompletedEventArgs> GetAllUsersCompleted;
        
        void GetAllUsersAsync();
        
        event System.EventHandler<Insurer.Analytics.ServiceReferences.MembershipService.GetRolesCompletedEventArgs> GetRolesCompleted;
        
        void GetRolesAsync();
        
        event System.EventHandler<Insurer.Analytics.ServiceReferences.MembershipService.GetGroupsCompletedEventArgs> GetGroupsCompleted;
        
        void GetGroupsAsync();
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetUserByClaimsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetUserByClaimsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UserDto Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((UserDto)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetAllUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetAllUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<UserDto> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<UserDto>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetRolesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetRolesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<RoleDto> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<RoleDto>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<GroupDto> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<GroupDto>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MembershipServiceClient : System.ServiceModel.ClientBase<IMembershipService>, Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService, Insurer.Analytics.ServiceReferences.MembershipService.IAsyncMembershipService {
        
        private System.ServiceModel.ClientBase<IMembershipService>.BeginOperationDelegate onBeginGetUserByClaimsDelegate;
        
        private System.ServiceModel.ClientBase<IMembershipService>.EndOperationDelegate onEndGetUserByClaimsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserByClaimsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMembershipService>.BeginOperationDelegate onBeginGetAllUsersDelegate;
        
        private System.ServiceModel.ClientBase<IMembershipService>.EndOperationDelegate onEndGetAllUsersDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMembershipService>.BeginOperationDelegate onBeginGetRolesDelegate;
        
        private System.ServiceModel.ClientBase<IMembershipService>.EndOperationDelegate onEndGetRolesDelegate;
        
        private System.Threading.SendOrPostCallback onGetRolesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IMembershipService>.BeginOperationDelegate onBeginGetGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IMembershipService>.EndOperationDelegate onEndGetGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetGroupsCompletedDelegate;
        
        public event System.EventHandler<Insurer.Analytics.ServiceReferences.MembershipService.GetUserByClaimsCompletedEventArgs> GetUserByClaimsCompleted;
        
        public event System.EventHandler<Insurer.Analytics.ServiceReferences.MembershipService.GetAllUsersCompletedEventArgs> GetAllUsersCompleted;
        
        public event System.EventHandler<Insurer.Analytics.ServiceReferences.MembershipService.GetRolesCompletedEventArgs> GetRolesCompleted;
        
        public event System.EventHandler<Insurer.Analytics.ServiceReferences.MembershipService.GetGroupsCompletedEventArgs> GetGroupsCompleted;
        
        public MembershipServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService.BeginGetUserByClaims(string name, string givenName, string email, System.Collections.ObjectModel.ObservableCollection<string> roles, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserByClaims(name, givenName, email, roles, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UserDto Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService.EndGetUserByClaims(System.IAsyncResult result) {
            return base.Channel.EndGetUserByClaims(result);
        }
        
        private System.IAsyncResult OnBeginGetUserByClaims(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string name = ((string)(inValues[0]));
            string givenName = ((string)(inValues[1]));
            string email = ((string)(inValues[2]));
            System.Collections.ObjectModel.ObservableCollection<string> roles = ((System.Collections.ObjectModel.ObservableCollection<string>)(inValues[3]));
            return ((Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService)(this)).BeginGetUserByClaims(name, givenName, email, roles, callback, asyncState);
        }
        
        private object[] OnEndGetUserByClaims(System.IAsyncResult result) {
            UserDto retVal = ((Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService)(this)).EndGetUserByClaims(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserByClaimsCompleted(object state) {
            if ((this.GetUserByClaimsCompleted != null)) {
                System.ServiceModel.ClientBase<IMembershipService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMembershipService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserByClaimsCompleted(this, new Insurer.Analytics.ServiceReferences.MembershipService.GetUserByClaimsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserByClaimsAsync(string name, string givenName, string email, System.Collections.ObjectModel.ObservableCollection<string> roles) {
            this.GetUserByClaimsAsync(name, givenName, email, roles, null);
        }
        
        public void GetUserByClaimsAsync(string name, string givenName, string email, System.Collections.ObjectModel.ObservableCollection<string> roles, object userState) {
            if ((this.onBeginGetUserByClaimsDelegate == null)) {
                this.onBeginGetUserByClaimsDelegate = new System.ServiceModel.ClientBase<IMembershipService>.BeginOperationDelegate(this.OnBeginGetUserByClaims);
            }
            if ((this.onEndGetUserByClaimsDelegate == null)) {
                this.onEndGetUserByClaimsDelegate = new System.ServiceModel.ClientBase<IMembershipService>.EndOperationDelegate(this.OnEndGetUserByClaims);
            }
            if ((this.onGetUserByClaimsCompletedDelegate == null)) {
                this.onGetUserByClaimsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserByClaimsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserByClaimsDelegate, new object[] {
                        name,
                        givenName,
                        email,
                        roles}, this.onEndGetUserByClaimsDelegate, this.onGetUserByClaimsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService.BeginGetAllUsers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllUsers(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<UserDto> Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService.EndGetAllUsers(System.IAsyncResult result) {
            return base.Channel.EndGetAllUsers(result);
        }
        
        private System.IAsyncResult OnBeginGetAllUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService)(this)).BeginGetAllUsers(callback, asyncState);
        }
        
        private object[] OnEndGetAllUsers(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<UserDto> retVal = ((Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService)(this)).EndGetAllUsers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAllUsersCompleted(object state) {
            if ((this.GetAllUsersCompleted != null)) {
                System.ServiceModel.ClientBase<IMembershipService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMembershipService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllUsersCompleted(this, new Insurer.Analytics.ServiceReferences.MembershipService.GetAllUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllUsersAsync() {
            this.GetAllUsersAsync(null);
        }
        
        public void GetAllUsersAsync(object userState) {
            if ((this.onBeginGetAllUsersDelegate == null)) {
                this.onBeginGetAllUsersDelegate = new System.ServiceModel.ClientBase<IMembershipService>.BeginOperationDelegate(this.OnBeginGetAllUsers);
            }
            if ((this.onEndGetAllUsersDelegate == null)) {
                this.onEndGetAllUsersDelegate = new System.ServiceModel.ClientBase<IMembershipService>.EndOperationDelegate(this.OnEndGetAllUsers);
            }
            if ((this.onGetAllUsersCompletedDelegate == null)) {
                this.onGetAllUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllUsersCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllUsersDelegate, null, this.onEndGetAllUsersDelegate, this.onGetAllUsersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService.BeginGetRoles(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRoles(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<RoleDto> Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService.EndGetRoles(System.IAsyncResult result) {
            return base.Channel.EndGetRoles(result);
        }
        
        private System.IAsyncResult OnBeginGetRoles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService)(this)).BeginGetRoles(callback, asyncState);
        }
        
        private object[] OnEndGetRoles(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<RoleDto> retVal = ((Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService)(this)).EndGetRoles(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRolesCompleted(object state) {
            if ((this.GetRolesCompleted != null)) {
                System.ServiceModel.ClientBase<IMembershipService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMembershipService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRolesCompleted(this, new Insurer.Analytics.ServiceReferences.MembershipService.GetRolesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRolesAsync() {
            this.GetRolesAsync(null);
        }
        
        public void GetRolesAsync(object userState) {
            if ((this.onBeginGetRolesDelegate == null)) {
                this.onBeginGetRolesDelegate = new System.ServiceModel.ClientBase<IMembershipService>.BeginOperationDelegate(this.OnBeginGetRoles);
            }
            if ((this.onEndGetRolesDelegate == null)) {
                this.onEndGetRolesDelegate = new System.ServiceModel.ClientBase<IMembershipService>.EndOperationDelegate(this.OnEndGetRoles);
            }
            if ((this.onGetRolesCompletedDelegate == null)) {
                this.onGetRolesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRolesCompleted);
            }
            base.InvokeAsync(this.onBeginGetRolesDelegate, null, this.onEndGetRolesDelegate, this.onGetRolesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService.BeginGetGroups(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGroups(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<GroupDto> Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService.EndGetGroups(System.IAsyncResult result) {
            return base.Channel.EndGetGroups(result);
        }
        
        private System.IAsyncResult OnBeginGetGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService)(this)).BeginGetGroups(callback, asyncState);
        }
        
        private object[] OnEndGetGroups(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<GroupDto> retVal = ((Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService)(this)).EndGetGroups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGroupsCompleted(object state) {
            if ((this.GetGroupsCompleted != null)) {
                System.ServiceModel.ClientBase<IMembershipService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IMembershipService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGroupsCompleted(this, new Insurer.Analytics.ServiceReferences.MembershipService.GetGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGroupsAsync() {
            this.GetGroupsAsync(null);
        }
        
        public void GetGroupsAsync(object userState) {
            if ((this.onBeginGetGroupsDelegate == null)) {
                this.onBeginGetGroupsDelegate = new System.ServiceModel.ClientBase<IMembershipService>.BeginOperationDelegate(this.OnBeginGetGroups);
            }
            if ((this.onEndGetGroupsDelegate == null)) {
                this.onEndGetGroupsDelegate = new System.ServiceModel.ClientBase<IMembershipService>.EndOperationDelegate(this.OnEndGetGroups);
            }
            if ((this.onGetGroupsCompletedDelegate == null)) {
                this.onGetGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetGroupsDelegate, null, this.onEndGetGroupsDelegate, this.onGetGroupsCompletedDelegate, userState);
        }
        
        protected override Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService CreateChannel() {
            return new MembershipServiceClientChannel(this);
        }
        
        private class MembershipServiceClientChannel : System.ServiceModel.ClientBase<IMembershipService>.ChannelBase<IMembershipService>, Insurer.Analytics.ServiceReferences.MembershipService.IMembershipService {
            
            public MembershipServiceClientChannel(System.ServiceModel.ClientBase<IMembershipService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetUserByClaims(string name, string givenName, string email, System.Collections.ObjectModel.ObservableCollection<string> roles, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = name;
                _args[1] = givenName;
                _args[2] = email;
                _args[3] = roles;
                System.IAsyncResult _result = base.BeginInvoke("GetUserByClaims", _args, callback, asyncState);
                return _result;
            }
            
            public UserDto EndGetUserByClaims(System.IAsyncResult result) {
                object[] _args = new object[0];
                UserDto _result = ((UserDto)(base.EndInvoke("GetUserByClaims", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetAllUsers(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetAllUsers", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<UserDto> EndGetAllUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<UserDto> _result = ((System.Collections.ObjectModel.ObservableCollection<UserDto>)(base.EndInvoke("GetAllUsers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetRoles(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetRoles", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<RoleDto> EndGetRoles(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<RoleDto> _result = ((System.Collections.ObjectModel.ObservableCollection<RoleDto>)(base.EndInvoke("GetRoles", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetGroups(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetGroups", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<GroupDto> EndGetGroups(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<GroupDto> _result = ((System.Collections.ObjectModel.ObservableCollection<GroupDto>)(base.EndInvoke("GetGroups", _args, result)));
                return _result;
            }
        }
    }
}
