/*
 * Prism module type loader that downloads a module's XAP from its Ref and loads each assembly
 * listed in the XAP manifest. It then downloads and loads the external zip packages the manifest
 * names before reporting the modules complete. Modules that share a XAP address share one
 * download, and a package listed by several XAPs is fetched once. _downloadingModules tracks XAPs
 * in flight, _downloadingParts maps each XAP to its packages, _downloadedParts holds each
 * package's state, and _downloadedUris lets later requests complete at once. Download callbacks
 * are moved to the UI dispatcher before the handlers touch this state.
 */
namespace Insurer.Analytics.Infrastructure.Prism {
  public class CustomXapModuleTypeLoader : Microsoft.Practices.Prism.Modularity.IModuleTypeLoader {
    /// <summary>
    /// XAP addresses processed without error, added before their external packages finish;
    /// LoadModuleType completes their modules immediately.
    /// </summary>
    private System.Collections.Generic.HashSet<System.Uri> _downloadedUris = new System.Collections.Generic.HashSet<System.Uri>();
    /// <summary>
    /// Modules waiting per XAP address; a key is present only while that XAP is in progress.
    /// </summary>
    private System.Collections.Generic.Dictionary<System.Uri, System.Collections.Generic.List<Microsoft.Practices.Prism.Modularity.ModuleInfo>> _downloadingModules = new System.Collections.Generic.Dictionary<System.Uri,System.Collections.Generic.List<Microsoft.Practices.Prism.Modularity.ModuleInfo>>();
	/// <summary>
	/// Packages per XAP; entries are never removed, so handlers also see completed XAPs and must
	/// skip them with IsDownloading.
	/// </summary>
	private System.Collections.Generic.Dictionary<System.Uri, System.Collections.Generic.List<System.Uri>> _downloadingParts = new System.Collections.Generic.Dictionary<System.Uri, System.Collections.Generic.List<System.Uri>>();
	/// <summary>
	/// Per package: false once its download is claimed, true once its assembly has loaded; a
	/// package that fails stays false.
	/// </summary>
	private System.Collections.Generic.Dictionary<System.Uri, bool> _downloadedParts = new System.Collections.Generic.Dictionary<System.Uri, bool>();
    public event System.EventHandler<Microsoft.Practices.Prism.Modularity.LoadModuleCompletedEventArgs> LoadModuleCompleted;
    public event System.EventHandler<Microsoft.Practices.Prism.Modularity.ModuleDownloadProgressChangedEventArgs> ModuleDownloadProgressChanged;

    /// <summary>
    /// Only checks that Ref is non-empty and parses as a URI; nothing is downloaded here.
    /// </summary>
    public bool CanLoadModuleType(Microsoft.Practices.Prism.Modularity.ModuleInfo moduleInfo) {
      if (moduleInfo == null) {
        throw new System.ArgumentNullException("moduleInfo");
      }
      System.Uri uri;
      return !string.IsNullOrEmpty(moduleInfo.Ref) && System.Uri.TryCreate(moduleInfo.Ref, System.UriKind.RelativeOrAbsolute, out uri);
    }

    /// <summary>
    /// Overridable so a subclass can supply a different downloader.
    /// </summary>
    protected virtual Microsoft.Practices.Prism.Modularity.IFileDownloader CreateDownloader() {
      return new Microsoft.Practices.Prism.Modularity.FileDownloader();
    }

    /// <summary>
    /// Returns a copy so callers can iterate and raise events outside the lock. Throws
    /// KeyNotFoundException for an address not in progress.
    /// </summary>
    private System.Collections.Generic.List<Microsoft.Practices.Prism.Modularity.ModuleInfo> GetDownloadingModules(System.Uri uri) {
      lock (_downloadingModules) {
        return new System.Collections.Generic.List<Microsoft.Practices.Prism.Modularity.ModuleInfo>(_downloadingModules[uri]);
      }
    }

    /// <summary>
    /// The first list recorded for a XAP is kept, so a later download of the same XAP leaves the
    /// earlier list in place.
    /// </summary>
    private void RecordPartsDownloading(System.Uri uri,System.Collections.Generic.List<System.Uri> parts) {
      lock (_downloadingParts) {
        if (!_downloadingParts.ContainsKey(uri)) {
          _downloadingParts.Add(uri, parts);
        }
      }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a package never claimed through RecordPartToDownload.
    /// </summary>
    private bool GetPartDownloaded(System.Uri partUri) {
      lock (_downloadedParts) {
        return _downloadedParts[partUri];
      }
    }

    /// <summary>
    /// Returns true only to the first caller for a package, so each package is requested once even
    /// when several XAPs list it.
    /// </summary>
    private bool RecordPartToDownload(System.Uri partUri) {
      lock (_downloadedParts) {
        if (!_downloadedParts.ContainsKey(partUri)) {
          _downloadedParts.Add(partUri, false);
          return true;
        }
        return false;
      }
    }

    /// <summary>
    /// Packages never claimed are ignored.
    /// </summary>
    private void RecordPartDownloaded(System.Uri partUri) {
      lock (_downloadedParts) {
        if (_downloadedParts.ContainsKey(partUri)) {
          _downloadedParts[partUri] = true;
        }
      }
    }

    /// <summary>
    /// Extracts AppManifest.xaml from the XAP and returns one AssemblyPart per AssemblyPart element
    /// under the first Deployment.Parts element, or an empty list if there is none.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<System.Windows.AssemblyPart> GetParts(System.IO.Stream stream) {
      System.Collections.Generic.List<System.Windows.AssemblyPart> parts = new System.Collections.Generic.List<System.Windows.AssemblyPart>();
      System.IO.StreamReader manifestReader = new System.IO.StreamReader(System.Windows.Application.GetResourceStream(new System.Windows.Resources.StreamResourceInfo(stream, null), new System.Uri("AppManifest.xaml", System.UriKind.Relative)).Stream);
      using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(manifestReader)) {
        reader.MoveToContent();
        while (reader.Read()) {
          if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "Deployment.Parts") {
            using (System.Xml.XmlReader partsReader = reader.ReadSubtree()) {
              while (partsReader.Read()) {
                if (partsReader.NodeType == System.Xml.XmlNodeType.Element && partsReader.Name == "AssemblyPart") {
                  System.Windows.AssemblyPart part = new System.Windows.AssemblyPart();
                  part.Source = partsReader.GetAttribute("Source");
                  parts.Add(part);
                }
              }
              return parts;
            }
          }
        }
      }
      return parts;
    }

    /// <summary>
    /// Performs the same manifest scan for ExtensionPart elements under Deployment.ExternalParts.
    /// Each Source becomes a URI, so a Source of Lib.zip yields a relative Uri.
    /// </summary>
    private System.Collections.Generic.List<System.Uri> GetExternalParts(System.IO.Stream stream) {
      System.Collections.Generic.List<System.Uri> parts = new System.Collections.Generic.List<System.Uri>();
      System.IO.StreamReader manifestReader = new System.IO.StreamReader(System.Windows.Application.GetResourceStream(new System.Windows.Resources.StreamResourceInfo(stream, null), new System.Uri("AppManifest.xaml", System.UriKind.Relative)).Stream);
      using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(manifestReader)) {
        reader.MoveToContent();
        while (reader.Read()) {
          if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.Name == "Deployment.ExternalParts") {
            using (System.Xml.XmlReader partsReader = reader.ReadSubtree()) {
              while (partsReader.Read()) {
                if (partsReader.NodeType == System.Xml.XmlNodeType.Element && partsReader.Name == "ExtensionPart") {
                  parts.Add(new System.Uri(partsReader.GetAttribute("Source"), System.UriKind.RelativeOrAbsolute));
                }
              }
              return parts;
            }
          }
        }
      }
      return parts;
    }

    /// <summary>
    /// Runs on the UI thread; UserState is the XAP address that was passed to DownloadAsync.
    /// </summary>
    private void HandleModuleDownloaded(Microsoft.Practices.Prism.Modularity.DownloadCompletedEventArgs e) {
      System.Uri uri = (System.Uri)e.UserState;
      System.Collections.Generic.List<Microsoft.Practices.Prism.Modularity.ModuleInfo> moduleInfos = GetDownloadingModules(uri);
      System.Exception error = e.Error;
      if (error == null) {
        try {
          System.IO.Stream stream = e.Result;
          // The same downloaded stream serves every lookup: the manifest, each assembly and the
          // external part list.
          foreach (System.Windows.AssemblyPart part in GetParts(stream)) {
            LoadAssemblyFromStream(stream, part);
          }
          System.Collections.Generic.List<System.Uri> externalParts = GetExternalParts(stream);
          // Recorded even when the list is empty, so AllPartsDownloaded finds a key for this XAP.
          RecordPartsDownloading(uri, externalParts);
          if (externalParts.Count > 0) {
            foreach (System.Uri partUri in externalParts) {
              // A package already claimed by another XAP is not requested again. This XAP then
              // waits for that download's handler, which checks every XAP.
              if (RecordPartToDownload(partUri)) {
                LoadExternalPart(moduleInfos, uri, partUri);
              }
            }
          }
          // Marks the XAP as done for future requests, even though its packages may still be
          // loading.
          RecordDownloadSuccess(uri);
        } catch (System.Exception ex) {
          error = ex;
        } finally {
          // The stream is closed whether loading succeeded or failed.
          e.Result.Close();
        }
      }
      // Its modules complete here on failure or when no package is left to load; otherwise the
      // last of its packages to load completes them.
      if (error != null || AllPartsDownloaded(uri)) {
        // Removed before the events are raised, so a handler that calls LoadModuleType again does
        // not join a finished download. After a failure the address is not in _downloadedUris, so
        // such a call starts a fresh download.
        RecordDownloadComplete(uri);
        foreach (Microsoft.Practices.Prism.Modularity.ModuleInfo moduleInfo in moduleInfos) {
          RaiseLoadModuleCompleted(moduleInfo, error);
        }
      }
    }

    /// <summary>
    /// True when every package of the XAP has loaded, and true at once for a XAP with no packages.
    /// For example, package A loaded and B pending gives false. A package that failed keeps this
    /// false.
    /// </summary>
    private bool AllPartsDownloaded(System.Uri uri) {
      foreach (System.Uri part in _downloadingParts[uri]) {
        if (!GetPartDownloaded(part)) {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Loads the assembly named after the package file with .zip replaced by .dll, so a package at
    /// .../Lib.zip must contain Lib.dll at its root.
    /// </summary>
    private void HandleExternalPartDownloaded(Microsoft.Practices.Prism.Modularity.DownloadCompletedEventArgs e) {
      System.Uri uri = (System.Uri)e.UserState;
      System.Exception error = e.Error;
      if (error == null) {
        try {
          LoadAssemblyFromStream(e.Result, new System.Windows.AssemblyPart { Source = System.IO.Path.GetFileName(uri.ToString()).Replace(".zip", ".dll") });
          RecordPartDownloaded(uri);
        } catch (System.Exception ex) {
          error = ex;
        } finally {
          e.Result.Close();
        }
      }
      // Only XAPs still waiting: on success those whose packages have now all loaded, on failure
      // those that list this package.
      foreach (System.Uri downloadingUri in _downloadingParts.Keys) {
        // IsDownloading skips XAPs that have already completed, because _downloadingParts keeps
        // their entries.
        if (IsDownloading(downloadingUri) && (error == null ? AllPartsDownloaded(downloadingUri) : _downloadingParts[downloadingUri].Contains(uri))) {
          System.Collections.Generic.List<Microsoft.Practices.Prism.Modularity.ModuleInfo> moduleInfos = GetDownloadingModules(downloadingUri);
          RecordDownloadComplete(downloadingUri);
          foreach (Microsoft.Practices.Prism.Modularity.ModuleInfo moduleInfo in moduleInfos) {
            RaiseLoadModuleCompleted(moduleInfo, error);
          }
        }
      }
    }

    /// <summary>
    /// Reports the XAP's byte counts to each module waiting on it; package downloads report no
    /// progress.
    /// </summary>
    private void HandleModuleDownloadProgressChanged(System.Net.DownloadProgressChangedEventArgs e) {
      System.Uri uri = (System.Uri)e.UserState;
      foreach (Microsoft.Practices.Prism.Modularity.ModuleInfo moduleInfo in GetDownloadingModules(uri)) {
        RaiseModuleDownloadProgressChanged(new Microsoft.Practices.Prism.Modularity.ModuleDownloadProgressChangedEventArgs(moduleInfo, e.BytesReceived, e.TotalBytesToReceive));
      }
    }

    /// <summary>
    /// Unhooks both handlers so this downloader reports nothing further here, then handles
    /// completion on the UI thread.
    /// </summary>
    private void IFileDownloader_DownloadCompleted(object sender, Microsoft.Practices.Prism.Modularity.DownloadCompletedEventArgs e) {
      Microsoft.Practices.Prism.Modularity.IFileDownloader downloader = (Microsoft.Practices.Prism.Modularity.IFileDownloader)sender;
      downloader.DownloadProgressChanged -= IFileDownloader_DownloadProgressChanged;
      downloader.DownloadCompleted -= IFileDownloader_DownloadCompleted;
      if (!System.Windows.Deployment.Current.Dispatcher.CheckAccess()) {
        System.Windows.Deployment.Current.Dispatcher.BeginInvoke(new System.Action<Microsoft.Practices.Prism.Modularity.DownloadCompletedEventArgs>(HandleModuleDownloaded), e);
      } else {
        HandleModuleDownloaded(e);
      }
    }

    private void ExternalPartDownloader_DownloadCompleted(object sender, Microsoft.Practices.Prism.Modularity.DownloadCompletedEventArgs e) {
      Microsoft.Practices.Prism.Modularity.IFileDownloader downloader = (Microsoft.Practices.Prism.Modularity.IFileDownloader)sender;
      downloader.DownloadCompleted -= ExternalPartDownloader_DownloadCompleted;
      if (!System.Windows.Deployment.Current.Dispatcher.CheckAccess()) {
        System.Windows.Deployment.Current.Dispatcher.BeginInvoke(new System.Action<Microsoft.Practices.Prism.Modularity.DownloadCompletedEventArgs>(HandleExternalPartDownloaded), e);
      } else {
        HandleExternalPartDownloaded(e);
      }
    }

    private void IFileDownloader_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e) {
      if (!System.Windows.Deployment.Current.Dispatcher.CheckAccess()) {
        System.Windows.Deployment.Current.Dispatcher.BeginInvoke(new System.Action<System.Net.DownloadProgressChangedEventArgs>(HandleModuleDownloadProgressChanged), e);
      } else {
        HandleModuleDownloadProgressChanged(e);
      }
    }

    private bool IsDownloading(System.Uri uri) {
      lock (_downloadingModules) {
        return _downloadingModules.ContainsKey(uri);
      }
    }

    private bool IsSuccessfullyDownloaded(System.Uri uri) {
      lock (_downloadedUris) {
        return _downloadedUris.Contains(uri);
      }
    }

    /// <summary>
    /// Parts whose Source contains a slash are skipped, so only entries at the package root are
    /// loaded.
    /// </summary>
    private static void LoadAssemblyFromStream(System.IO.Stream sourceStream, System.Windows.AssemblyPart assemblyPart) {
      if (assemblyPart.Source.Contains("/")) return;
      System.IO.Stream assemblyStream = System.Windows.Application.GetResourceStream(new System.Windows.Resources.StreamResourceInfo(sourceStream, null), new System.Uri(assemblyPart.Source, System.UriKind.Relative)).Stream;
      assemblyPart.Load(assemblyStream);
    }

    /// <summary>
    /// A XAP already processed completes at once, and one in progress gets this module added to its
    /// waiters. Otherwise a download starts, with the URI as both the address and the UserState.
    /// </summary>
    public void LoadModuleType(Microsoft.Practices.Prism.Modularity.ModuleInfo moduleInfo) {
      if (moduleInfo == null) {
        throw new System.ArgumentNullException("moduleInfo");
      }
      try {
        System.Uri uri = new System.Uri(moduleInfo.Ref, System.UriKind.RelativeOrAbsolute);
        if (IsSuccessfullyDownloaded(uri)) {
          RaiseLoadModuleCompleted(moduleInfo, null);
        } else {
          // Checked before RecordDownloading adds the key, so only the first module for an address
          // starts a download.
          bool needToStartDownload = !IsDownloading(uri);
          RecordDownloading(uri, moduleInfo);
          if (needToStartDownload) {
            Microsoft.Practices.Prism.Modularity.IFileDownloader downloader = CreateDownloader();
            downloader.DownloadProgressChanged += IFileDownloader_DownloadProgressChanged;
            downloader.DownloadCompleted += IFileDownloader_DownloadCompleted;
            downloader.DownloadAsync(uri, uri);
          }
        }
      } catch (System.Exception ex) {
        // Any failure, such as a Ref that does not parse, is reported as a completion with that
        // error instead of being thrown.
        RaiseLoadModuleCompleted(moduleInfo, ex);
      }
    }

    /// <summary>
    /// If the download cannot start, the error reaches this XAP's modules at once. The package
    /// stays claimed and false, so AllPartsDownloaded stays false for every XAP that lists it.
    /// </summary>
    private void LoadExternalPart(System.Collections.Generic.List<Microsoft.Practices.Prism.Modularity.ModuleInfo> moduleInfos,System.Uri downloadingUri, System.Uri partUri) {
      try {
        Microsoft.Practices.Prism.Modularity.IFileDownloader downloader = CreateDownloader();
        downloader.DownloadCompleted += ExternalPartDownloader_DownloadCompleted;
        downloader.DownloadAsync(partUri, partUri);
      } catch (System.Exception ex) {
        foreach (Microsoft.Practices.Prism.Modularity.ModuleInfo moduleInfo in moduleInfos) {
          RaiseLoadModuleCompleted(moduleInfo, ex);
        }
      }
    }

    /// <summary>
    /// Raised synchronously on the calling thread; with no subscriber the completion is dropped.
    /// </summary>
    private void RaiseLoadModuleCompleted(Microsoft.Practices.Prism.Modularity.LoadModuleCompletedEventArgs e) {
      if (LoadModuleCompleted != null) {
        LoadModuleCompleted(this, e);
      }
    }

    private void RaiseLoadModuleCompleted(Microsoft.Practices.Prism.Modularity.ModuleInfo moduleInfo, System.Exception error) {
      RaiseLoadModuleCompleted(new Microsoft.Practices.Prism.Modularity.LoadModuleCompletedEventArgs(moduleInfo, error));
    }

    private void RaiseModuleDownloadProgressChanged(Microsoft.Practices.Prism.Modularity.ModuleDownloadProgressChangedEventArgs e) {
      if (ModuleDownloadProgressChanged != null) {
        ModuleDownloadProgressChanged(this, e);
      }
    }

    /// <summary>
    /// Does nothing for an address that is not in progress.
    /// </summary>
    private void RecordDownloadComplete(System.Uri uri) {
      lock (_downloadingModules) {
        if (_downloadingModules.ContainsKey(uri)) {
          _downloadingModules.Remove(uri);
        }
      }
    }

    /// <summary>
    /// Adds the module to its XAP's waiters, creating the list on first use; a module already
    /// listed is not added twice.
    /// </summary>
    private void RecordDownloading(System.Uri uri, Microsoft.Practices.Prism.Modularity.ModuleInfo moduleInfo) {
      lock (_downloadingModules) {
        System.Collections.Generic.List<Microsoft.Practices.Prism.Modularity.ModuleInfo> moduleInfos;
        if (!_downloadingModules.TryGetValue(uri, out moduleInfos)) {
          moduleInfos = new System.Collections.Generic.List<Microsoft.Practices.Prism.Modularity.ModuleInfo>();
          _downloadingModules.Add(uri, moduleInfos);
        }
        if (!moduleInfos.Contains(moduleInfo)) {
          moduleInfos.Add(moduleInfo);
        }
      }
    }

    /// <summary>
    /// HashSet.Add ignores an address that is already present.
    /// </summary>
    private void RecordDownloadSuccess(System.Uri uri) {
      lock (_downloadedUris) {
        _downloadedUris.Add(uri);
      }
    }
  }
}
