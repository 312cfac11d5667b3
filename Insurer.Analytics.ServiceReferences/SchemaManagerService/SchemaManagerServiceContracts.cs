namespace Insurer.Analytics.ServiceReferences.SchemaManagerService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServerRegistrationDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class ServerRegistrationDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SchemaRefreshEventDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class SchemaRefreshEventDto : object {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CubeDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class CubeDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CatalogueName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<DimensionDto> Dimensions { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<MeasureDto> Measures { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DimensionDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class DimensionDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DimensionType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<HierarchyDto> Hierarchies { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UniqueName { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HierarchyDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class HierarchyDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AllMember { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultMember { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<LevelDto> Levels { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UniqueName { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LevelDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class LevelDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LevelNumber { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UniqueName { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MeasureDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class MeasureDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aggregator { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GroupName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UniqueName { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MemberDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class MemberDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Caption { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ChildCount { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool DrilledDown { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTotal { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LevelDepth { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LevelName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ParentSameAsPrevious { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentUniqueName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UniqueName { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GridDataDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class GridDataDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<AxisDataDto> Axes { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<CellDataDto> Cells { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AxisDataDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class AxisDataDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<PositionDataDto> Positions { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PositionDataDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class PositionDataDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.ObjectModel.ObservableCollection<MemberDto> Members { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CellDataDto", Namespace="http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public partial class CellDataDto : object {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FormattedValue { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Value { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SchemaManagerService.ISchemaManagerService")]
    public interface ISchemaManagerService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISchemaManagerService/GetRegisteredServers", ReplyAction="http://tempuri.org/ISchemaManagerService/GetRegisteredServersResponse")]
        System.IAsyncResult BeginGetRegisteredServers(System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<ServerRegistrationDto> EndGetRegisteredServers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISchemaManagerService/RegisterServer", ReplyAction="http://tempuri.org/ISchemaManagerService/RegisterServerResponse")]
        System.IAsyncResult BeginRegisterServer(ServerRegistrationDto serverToRegister, System.AsyncCallback callback, object asyncState);
        
        ServerRegistrationDto EndRegisterServer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISchemaManagerService/RefreshSchema", ReplyAction="http://tempuri.org/ISchemaManagerService/RefreshSchemaResponse")]
        System.IAsyncResult BeginRefreshSchema(ServerRegistrationDto serverToRefresh, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<SchemaRefreshEventDto> EndRefreshSchema(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISchemaManagerService/GetSchema", ReplyAction="http://tempuri.org/ISchemaManagerService/GetSchemaResponse")]
        System.IAsyncResult BeginGetSchema(ServerRegistrationDto serverToView, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<CubeDto> EndGetSchema(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISchemaManagerService/ExecuteCommand", ReplyAction="http://tempuri.org/ISchemaManagerService/ExecuteCommandResponse")]
        System.IAsyncResult BeginExecuteCommand(ServerRegistrationDto serverToView, string commandText, System.AsyncCallback callback, object asyncState);
        
        GridDataDto EndExecuteCommand(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISchemaManagerService/LoadLevelMembers", ReplyAction="http://tempuri.org/ISchemaManagerService/LoadLevelMembersResponse")]
        System.IAsyncResult BeginLoadLevelMembers(ServerRegistrationDto serverToView, CubeDto cube, string levelUniqueName, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<MemberDto> EndLoadLevelMembers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISchemaManagerService/LoadMemberMembers", ReplyAction="http://tempuri.org/ISchemaManagerService/LoadMemberMembersResponse")]
        System.IAsyncResult BeginLoadMemberMembers(ServerRegistrationDto serverToView, CubeDto cube, string memberUniqueName, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<MemberDto> EndLoadMemberMembers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ISchemaManagerService/LoadFilterMemberMembers", ReplyAction="http://tempuri.org/ISchemaManagerService/LoadFilterMemberMembersResponse")]
        System.IAsyncResult BeginLoadFilterMemberMembers(ServerRegistrationDto serverToView, CubeDto cube, string parentMemberUniqueName, int levelNumber, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<MemberDto> EndLoadFilterMemberMembers(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IAsyncSchemaManagerService {
        
        event System.EventHandler<GetRegisteredServersCompletedEventArgs> GetRegisteredServersCompleted;
        
        void GetRegisteredServersAsync();
        
        void GetRegisteredServersAsync(object userState);
        
        event System.EventHandler<RegisterServerCompletedEventArgs> RegisterServerCompleted;
        
        void RegisterServerAsync(ServerRegistrationDto serverToRegister);
        
        void RegisterServerAsync(ServerRegistrationDto serverToRegister, object userState);
        
        event System.EventHandler<RefreshSchemaCompletedEventArgs> RefreshSchemaCompleted;
        
        void RefreshSchemaAsync(ServerRegistrationDto serverToRefresh);
        
        void RefreshSchemaAsync(ServerRegistrationDto serverToRefresh, object userState);
        
        event System.EventHandler<GetSchemaCompletedEventArgs> GetSchemaCompleted;
        
        void GetSchemaAsync(ServerRegistrationDto serverToView);
        
        void GetSchemaAsync(ServerRegistrationDto serverToView, object userState);
        
        event System.EventHandler<ExecuteCommandCompletedEventArgs> ExecuteCommandCompleted;
        
        void ExecuteCommandAsync(ServerRegistrationDto serverToView, string commandText);
        
        void ExecuteCommandAsync(ServerRegistrationDto serverToView, string commandText, object userState);
        
        event System.EventHandler<LoadLevelMembersCompletedEventArgs> LoadLevelMembersCompleted;
        
        void LoadLevelMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string levelUniqueName);
        
        void LoadLevelMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string levelUniqueName, object userState);
        
        event System.EventHandler<LoadMemberMembersCompletedEventArgs> LoadMemberMembersCompleted;
        
        void LoadMemberMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string memberUniqueName);
        
        void LoadMemberMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string memberUniqueName, object userState);
        
        event System.EventHandler<LoadFilterMemberMembersCompletedEventArgs> LoadFilterMemberMembersCompleted;
        
        void LoadFilterMemberMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string parentMemberUniqueName, int levelNumber);
        
        void LoadFilterMemberMembersAsync(ServerRegistrationDto serverToView, CubeDto cube, string parentMemberUniqueName, int levelNumber, object userState);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetRegisteredServersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetRegisteredServersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<ServerRegistrationDto> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<ServerRegistrationDto>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RegisterServerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RegisterServerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ServerRegistrationDto Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((ServerRegistrationDto)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RefreshSchemaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RefreshSchemaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<SchemaRefreshEventDto> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<SchemaRefreshEventDto>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetSchemaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetSchemaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<CubeDto> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<CubeDto>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ExecuteCommandCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ExecuteCommandCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GridDataDto Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((GridDataDto)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LoadLevelMembersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public LoadLevelMembersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<MemberDto> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<MemberDto>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LoadMemberMembersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public LoadMemberMembersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<MemberDto> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<MemberDto>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LoadFilterMemberMembersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public LoadFilterMemberMembersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<MemberDto> Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<MemberDto>)(this.results[0]));
            }
        }
    }
}
