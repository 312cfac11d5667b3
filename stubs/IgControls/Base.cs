// Stand-in for base types of the control library's shared base: the change-notifying dependency
// object, cancellable event arguments, the persistence settings a control offers, the attribute
// naming an assembly's string resources, and the licence check (no licence is ever found).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics
{
	/// <summary>
	/// A dependency object that raises <see cref="PropertyChanged"/> through <see cref="OnPropertyChanged"/>.
	/// </summary>
	public abstract class DependencyObjectNotifier : DependencyObject, INotifyPropertyChanged
	{
		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises <see cref="PropertyChanged"/> for the named property.
		/// </summary>
		protected virtual void OnPropertyChanged(string name)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
	}

	/// <summary>
	/// Event arguments whose handlers can cancel the action.
	/// </summary>
	public class CancellableEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets whether the action is cancelled.
		/// </summary>
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Settings a control gives to whatever saves and restores its properties.
	/// </summary>
	public interface IProvidePropertyPersistenceSettings
	{
		/// <summary>
		/// The properties that are not saved.
		/// </summary>
		List<string> PropertiesToIgnore { get; }

		/// <summary>
		/// The properties restored before all others.
		/// </summary>
		List<string> PriorityProperties { get; }

		/// <summary>
		/// Called when restoring has finished.
		/// </summary>
		void FinishedLoadingPersistence();
	}

	/// <summary>
	/// Names the string resources of an assembly: resource base names separated by semicolons.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class StringResourceLocationAttribute : Attribute
	{
		/// <summary>
		/// Creates the attribute for the given resource base names.
		/// </summary>
		public StringResourceLocationAttribute(string location)
		{
			this.Location = location;
		}

		/// <summary>
		/// Gets the resource base names, separated by semicolons.
		/// </summary>
		public string Location { get; private set; }
	}
}

namespace Infragistics.Controls.Layouts.Primitives
{
	/// <summary>
	/// The licence check of the controls. No licence is ever found, so every control is a trial.
	/// </summary>
	public static class TrialHelper
	{
		/// <summary>
		/// Marks the panel as an unlicensed trial with a watermark behind its children.
		/// </summary>
		public static void SetWatermark(Panel panel)
		{
			TextBlock watermark = new TextBlock();
			watermark.Text = "Trial version";
			watermark.Opacity = 0.3;
			panel.Background = new VisualBrush(watermark) { Stretch = Stretch.None };
		}
	}
}
