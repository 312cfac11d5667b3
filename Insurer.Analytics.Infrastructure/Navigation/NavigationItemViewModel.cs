/*
 * Base view model for a navigation entry whose command navigates the main region to the subclass's
 * NavigationItemUri. The constructor hooks the main region's Navigated event. Each navigation then
 * sets NavigationItemSelected, which raises change notifications for itself and CanNavigateTo and
 * re-queries the command, so the item currently shown cannot be chosen again.
 */
namespace Insurer.Analytics.Infrastructure.Navigation {
  public abstract class NavigationItemViewModel : Microsoft.Practices.Prism.ViewModel.NotificationObject, INavigationItemViewModel {
    private readonly Microsoft.Practices.Prism.Regions.IRegionManager _regionManager;
    private bool _navigationItemSelected;
    private string _navigationText;
    private string _navigationDescription;
    private string _navigationImage;
    private System.Windows.Input.ICommand _doNavigationCommand;
    public abstract System.Uri NavigationItemUri { get; }

    public NavigationItemViewModel(Microsoft.Practices.Prism.Regions.IRegionManager regionManager) {
      _regionManager = regionManager;
      Microsoft.Practices.Prism.Regions.IRegion region = regionManager.Regions[Insurer.Analytics.Infrastructure.Constants.RegionNames.MainRegion];
      // If the region has no navigation service, selection is never updated and the item stays
      // enabled.
      if (region != null && region.NavigationService != null) {
        region.NavigationService.Navigated += NavigationService_Navigated;
      }
      // CanDoNavigation is re-evaluated each time NavigationItemSelected is set.
      DoNavigationCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<string>(DoNavigation, CanDoNavigation);
    }

    private void NavigationService_Navigated(object sender, Microsoft.Practices.Prism.Regions.RegionNavigationEventArgs e) {
      // Any navigation to another URI deselects this item.
      NavigationItemSelected = e.Uri == NavigationItemUri;
    }

    /// <summary>
    /// Text, description and image raise no change notification, so bound views see only the values
    /// present when they bind.
    /// </summary>
    public string NavigationText {
      get { return _navigationText; }
      set { _navigationText = value; }
    }

    public string NavigationDescription {
      get { return _navigationDescription; }
      set { _navigationDescription = value; }
    }

    public string NavigationImage {
      get { return _navigationImage; }
      set { _navigationImage = value; }
    }

    public bool NavigationItemSelected {
      get { return _navigationItemSelected; }
      set {
        _navigationItemSelected = value;
        RaisePropertyChanged(() => NavigationItemSelected);
        RaisePropertyChanged(() => CanNavigateTo);
        (DoNavigationCommand as Microsoft.Practices.Prism.Commands.DelegateCommand<string>)?.RaiseCanExecuteChanged();
      }
    }

    public bool CanNavigateTo {
      get { return !_navigationItemSelected; }
    }

    public System.Windows.Input.ICommand DoNavigationCommand {
      get { return _doNavigationCommand; }
      set { _doNavigationCommand = value; }
    }

    /// <summary>
    /// The command parameter is ignored; the target is always this item's NavigationItemUri.
    /// </summary>
    private void DoNavigation(string parameter) {
      Microsoft.Practices.Prism.Regions.RegionManagerExtensions.RequestNavigate(_regionManager, Insurer.Analytics.Infrastructure.Constants.RegionNames.MainRegion, NavigationItemUri);
    }

    private bool CanDoNavigation(string parameter) {
      return !NavigationItemSelected;
    }
  }
}
