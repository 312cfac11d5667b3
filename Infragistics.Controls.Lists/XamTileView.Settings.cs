using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using Infragistics.Controls.Layouts;
using Infragistics.Controls.Primitives;
using Infragistics.Controls.Lists.Primitives;
using System.Windows.Automation.Peers;
using System.Windows.Automation;

namespace Infragistics.Controls.Lists
{
	/// <summary>
	/// Base class for settings objects in <see cref="XamTileView"/>
	/// </summary>
	public abstract class SettingsBase : Infragistics.DependencyObjectNotifier
	{
		#region Properties

		#region Internal Properties

		#region TileView

		/// <summary>
		/// Identifies the the parent <see cref="XamTileView"/>
		/// </summary>
		protected internal XamTileView TileView { get; set; }
		#endregion // TileView

		#endregion // Internal Properties 

		#endregion // Properties

		#region Constructors

		#region Constructor
		/// <summary>
		/// Creates a new instance of <see cref="SettingsBase"/>
		/// </summary>
		protected SettingsBase() : base() { }
		#endregion // Constructor

		#endregion // Constructors
	}
}
