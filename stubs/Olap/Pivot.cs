// Stand-in for the OLAP model library's pieces the pivot controls share: the view-model and
// string-setting interfaces, and the licence check (every control is marked as a trial here).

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
	/// The licence check of the controls. No licence is ever found, so every control is a trial.
	/// </summary>
	public static class TrialHelper
	{
		/// <summary>
		/// Marks the control as an unlicensed trial with a watermark as its background.
		/// </summary>
		public static void SetWatermark(System.Windows.Controls.Control control)
		{
			var watermark = new System.Windows.Controls.TextBlock { Text = "Trial version", Opacity = 0.3 };
			control.Background = new System.Windows.Media.VisualBrush(watermark) { Stretch = System.Windows.Media.Stretch.None };
		}
	}
}
