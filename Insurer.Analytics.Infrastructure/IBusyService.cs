namespace Insurer.Analytics.Infrastructure
{
    public interface IBusyService
    {
        /// <summary>
        /// Show busy region with no caption displayed
        /// </summary>
        void ShowBusy();

        /// <summary>
        /// Shows the busy region with this caption until HideBusy is called.
        /// </summary>
        void ShowBusy(string caption);

        void HideBusy();

        bool IsBusy { get; set; }
    }
}
