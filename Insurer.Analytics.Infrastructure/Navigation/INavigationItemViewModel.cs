/*
 * Describes a navigation entry with its text, description, image string, selection flag, read-only
 * navigability flag and navigation command.
 */
using System.Windows.Input;

namespace Insurer.Analytics.Infrastructure.Navigation
{
    public interface INavigationItemViewModel
    {
        string NavigationText { get; set; }

        string NavigationDescription { get; set; }

        string NavigationImage { get; set; }

        bool NavigationItemSelected { get; set; }

        bool CanNavigateTo { get; }

        ICommand DoNavigationCommand { get; set; }

    }
}
