namespace Insurer.Analytics.Infrastructure.Prism {
  /// <summary>
  /// Module manager that the shell registers in place of Prism's default, so that modules are
  /// loaded from their XAP packages, and those packages' extension parts, by
  /// CustomXapModuleTypeLoader.
  /// </summary>
  public class CustomModuleManager : Microsoft.Practices.Prism.Modularity.ModuleManager {
    private System.Collections.Generic.IEnumerable<Microsoft.Practices.Prism.Modularity.IModuleTypeLoader> _typeLoaders;

    public CustomModuleManager(Microsoft.Practices.Prism.Modularity.IModuleCatalog moduleCatalog, Microsoft.Practices.Unity.IUnityContainer container)
      : base(moduleCatalog, container) {
    }

    public override System.Collections.Generic.IEnumerable<Microsoft.Practices.Prism.Modularity.IModuleTypeLoader> ModuleTypeLoaders {
      get {
        if (_typeLoaders == null) {
          _typeLoaders = new Microsoft.Practices.Prism.Modularity.IModuleTypeLoader[] { new CustomXapModuleTypeLoader() };
        }
        return _typeLoaders;
      }
      set { _typeLoaders = value; }
    }
  }
}
