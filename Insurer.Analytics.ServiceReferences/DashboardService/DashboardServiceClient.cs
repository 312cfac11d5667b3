namespace Insurer.Analytics.ServiceReferences.DashboardService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DashboardService.IDashboardService")]
    public interface IDashboardService {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IAsyncDashboardService {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DashboardServiceClient : System.ServiceModel.ClientBase<IDashboardService>, Insurer.Analytics.ServiceReferences.DashboardService.IDashboardService, Insurer.Analytics.ServiceReferences.DashboardService.IAsyncDashboardService {
        
        public DashboardServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        protected override Insurer.Analytics.ServiceReferences.DashboardService.IDashboardService CreateChannel() {
            return new DashboardServiceClientChannel(this);
        }
        
        private class DashboardServiceClientChannel : System.ServiceModel.ClientBase<IDashboardService>.ChannelBase<IDashboardService>, Insurer.Analytics.ServiceReferences.DashboardService.IDashboardService {
            
            public DashboardServiceClientChannel(System.ServiceModel.ClientBase<IDashboardService> client) : 
                    base(client) {
            }
        }
    }
}
