// Stand-in for the composite application library's regions: named places in the shell that hold
// views, found through the RegionManager.RegionName attached property, with navigation that
// activates a region's view and reports the address it went to.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }

    public interface IRegionCollection
    {
        /// <summary>
        /// The region registered under the name, or null when there is none.
        /// </summary>
        IRegion this[string regionName] { get; }

        void Add(IRegion region);
    }

    public interface IRegion
    {
        string Name { get; }

        ObservableCollection<object> Views { get; }

        object ActiveView { get; }

        /// <summary>
        /// Adds the view; the first view added becomes the active one.
        /// </summary>
        void Add(object view);

        void Activate(object view);

        IRegionNavigationService NavigationService { get; }
    }

    public interface IRegionNavigationService
    {
        /// <summary>
        /// Activates the region's view whose type is named by the address's path (query left out)
        /// when there is one, then raises Navigated with the address.
        /// </summary>
        void RequestNavigate(Uri target);

        event EventHandler<RegionNavigationEventArgs> Navigated;
    }

    public class RegionNavigationEventArgs : EventArgs
    {
        public RegionNavigationEventArgs(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; private set; }
    }

    public class Region : IRegion
    {
        private readonly ObservableCollection<object> _views = new ObservableCollection<object>();
        private object _activeView;

        public Region(string name)
        {
            Name = name;
            NavigationService = new RegionNavigationService(this);
        }

        public string Name { get; private set; }

        public ObservableCollection<object> Views
        {
            get { return _views; }
        }

        public object ActiveView
        {
            get { return _activeView; }
        }

        public IRegionNavigationService NavigationService { get; private set; }

        public event EventHandler ActiveViewChanged;

        public void Add(object view)
        {
            _views.Add(view);
            if (_activeView == null)
                Activate(view);
        }

        public void Activate(object view)
        {
            if (!_views.Contains(view))
                throw new ArgumentException("The view is not in region " + Name + ".", "view");
            _activeView = view;
            EventHandler handler = ActiveViewChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    public class RegionNavigationService : IRegionNavigationService
    {
        private readonly IRegion _region;

        public RegionNavigationService(IRegion region)
        {
            _region = region;
        }

        public event EventHandler<RegionNavigationEventArgs> Navigated;

        public void RequestNavigate(Uri target)
        {
            string path = target.OriginalString.Split('?')[0];
            string viewName = path.Substring(path.LastIndexOf('/') + 1);
            object view = _region.Views.FirstOrDefault(v => v.GetType().Name == viewName);
            if (view != null)
                _region.Activate(view);
            EventHandler<RegionNavigationEventArgs> handler = Navigated;
            if (handler != null)
                handler(this, new RegionNavigationEventArgs(target));
        }
    }

    public static class RegionManagerExtensions
    {
        public static void AddToRegion(this IRegionManager regionManager, string regionName, object view)
        {
            GetRegion(regionManager, regionName).Add(view);
        }

        public static void RequestNavigate(this IRegionManager regionManager, string regionName, Uri source)
        {
            GetRegion(regionManager, regionName).NavigationService.RequestNavigate(source);
        }

        private static IRegion GetRegion(IRegionManager regionManager, string regionName)
        {
            IRegion region = regionManager.Regions[regionName];
            if (region == null)
                throw new ArgumentException("No region is named " + regionName + ".", "regionName");
            return region;
        }
    }

    /// <summary>
    /// Holds the regions by name. An element marked with the RegionName attached property becomes
    /// a region of the region manager attached (RegionManager attached property) to it or to an
    /// element above it, once UpdateRegions finds that manager: the content control shows the
    /// region's active view.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        private readonly RegionCollection _regions = new RegionCollection();

        public IRegionCollection Regions
        {
            get { return _regions; }
        }

        private class RegionCollection : IRegionCollection
        {
            private readonly Dictionary<string, IRegion> _regions = new Dictionary<string, IRegion>();

            public IRegion this[string regionName]
            {
                get
                {
                    IRegion region;
                    return _regions.TryGetValue(regionName, out region) ? region : null;
                }
            }

            public void Add(IRegion region)
            {
                if (_regions.ContainsKey(region.Name))
                    throw new ArgumentException("A region named " + region.Name + " is already registered.", "region");
                _regions.Add(region.Name, region);
            }
        }

        #region Attached properties

        /// <summary>
        /// Elements marked with a region name whose region manager has not been found yet.
        /// </summary>
        private static readonly List<DependencyObject> PendingHosts = new List<DependencyObject>();

        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        public static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PendingHosts.Add(d);
        }

        /// <summary>
        /// Registers every marked element whose region manager can now be found.
        /// </summary>
        public static void UpdateRegions()
        {
            foreach (DependencyObject host in PendingHosts.ToList())
            {
                IRegionManager regionManager = FindRegionManager(host);
                if (regionManager == null)
                    continue;
                PendingHosts.Remove(host);
                var region = new Region(GetRegionName(host));
                Adapt(host, region);
                regionManager.Regions.Add(region);
            }
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            while (element != null)
            {
                IRegionManager regionManager = GetRegionManager(element);
                if (regionManager != null)
                    return regionManager;
                element = LogicalTreeHelper.GetParent(element) ?? (element is Visual ? VisualTreeHelper.GetParent(element) : null);
            }
            return null;
        }

        /// <summary>
        /// The shell's region hosts are content controls, which show the region's active view.
        /// </summary>
        private static void Adapt(DependencyObject host, Region region)
        {
            ContentControl contentControl = host as ContentControl;
            if (contentControl == null)
                throw new InvalidOperationException("Region " + region.Name + " is on a " + host.GetType().Name + ", which cannot hold views.");
            region.ActiveViewChanged += (sender, e) => contentControl.Content = region.ActiveView;
        }

        #endregion
    }
}
