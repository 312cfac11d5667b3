// Stand-in for the OLAP model library's pieces the pivot controls share: the view-model and
// string-setting interfaces, and the licence check (every control counts as unlicensed here).
using System.ComponentModel;

namespace Infragistics.Olap
{
	/// <summary>
	/// A control that shows an <see cref="IOlapViewModel"/>.
	/// </summary>
	public interface IPivotViewModel
	{
	}

	public interface IPivotStringSetting
	{
		PivotStringSettings StringSetting { get; set; }
	}

	/// <summary>
	/// The texts a pivot control shows.
	/// </summary>
	public class PivotStringSettings
	{
	}

	/// <summary>
	/// The licence check of the controls. No control is licensed here, so the check never passes.
	/// </summary>
	public static class TrialHelper
	{
		/// <summary>
		/// Checks the licence of the control; as no control is licensed, it always throws.
		/// </summary>
		public static void SetWatermark(object control)
		{
			throw new LicenseException(control.GetType(), control, "The control " + control.GetType().Name + " is not licensed.");
		}
	}
}
