/*
 * Keeps a single loading overlay that is created collapsed and added to the busy region once, in
 * the constructor. Showing and hiding only toggle that control's visibility and caption; no views
 * are added or removed. IsBusy is set alongside the visibility, but its public setter lets callers
 * change it without touching the overlay.
 */
using Microsoft.Practices.Prism.Regions;
using Insurer.Analytics.Infrastructure.Constants;
using System.Windows.Media;
using System.Windows;
using Insurer.Analytics.Infrastructure;

namespace Insurer.Analytics.Infrastructure
{
    public class BusyService : IBusyService
    {
        protected IRegionManager RegionManager { get; set; }

        private LoadingControl _busyControl { get; set; }

        public BusyService(IRegionManager regionManager)
        {
            RegionManager = regionManager;

            _busyControl = new LoadingControl
                               {
                                   Visibility = Visibility.Collapsed,
                                   LoadingBrush = new SolidColorBrush(Color.FromArgb(255, 16, 80, 128)),
                                   Caption = string.Empty
                               };
            // The overlay is added to the region once, here, so every later ShowBusy call reuses
            // this same control.
            ShowInRegion();

        }

        public void ShowBusy()
        {
            IsBusy = true;
            _busyControl.Visibility = Visibility.Visible;
        }

        public void ShowBusy(string caption)
        {
            // The caption is set before the overlay becomes visible, so the text is already in
            // place when it appears.
            _busyControl.Caption = caption;
            ShowBusy();
        }

        public void HideBusy()
        {
            IsBusy = false;
            _busyControl.Visibility = Visibility.Collapsed;
            // Clearing the caption means a later parameterless ShowBusy does not show leftover
            // text.
            _busyControl.Caption = string.Empty;
        }

        public bool IsBusy { get; set; }

        private void ShowInRegion()
        {
            // Shows the busy overlay within the busy region.
            RegionManager.AddToRegion(RegionNames.BusyRegion, _busyControl);
        }
    }
}
