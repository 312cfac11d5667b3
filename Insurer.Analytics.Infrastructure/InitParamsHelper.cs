/*
 * Holds the default culture and root service URL read from the host's init parameters; both stay
 * null until Initialise runs.
 */
namespace Insurer.Analytics.Infrastructure {
  public static class InitParamsHelper {
    private static string _defaultCulture;
    private static string _rootServiceBaseUrl;

    public static void Initialise(System.Collections.Generic.IDictionary<string, string> initParams) {
      // The indexer throws KeyNotFoundException if either key is missing.
      DefaultCulture = initParams["DefaultCulture"];
      RootServiceUrl = initParams["RootServiceUrl"];
    }

    public static string DefaultCulture {
      get { return _defaultCulture; }
      private set { _defaultCulture = value; }
    }

    public static string RootServiceUrl {
      get { return _rootServiceBaseUrl; }
      private set { _rootServiceBaseUrl = value; }
    }
  }
}
