using System;
using System.Windows;
using System.Windows.Input;

namespace Infragistics.Controls.Lists
{
	/// <summary>
	/// Lists the commands that can be invoked by a <see cref="TilePaneCommandSource"/>.
	/// </summary>
	public class TilePaneCommandSource : CommandSource
	{
		#region Properties
		/// <summary>
		/// Gets or sets the command type for the <see cref="TilePaneCommandSource"/>.
		/// </summary>
		public TilePaneCommand CommandType
		{
			get;
			set;
		}

		internal TileStateCommandMode ToggleStateModeParameter
		{
			get;
			set;
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Gets the <see cref="ICommand"/> derived class to execute based on the <see cref="TilePaneCommandSource.CommandType"/> property.
		/// </summary>
		/// <returns>An <see cref="ICommand"/> that executes the task specified by the <see cref="TilePaneCommandSource.CommandType"/> property; returns null if <see cref="TilePaneCommandSource.CommandType"/> does not contain one of the enumeration values.</returns>
		protected override ICommand ResolveCommand()
		{
			switch (this.CommandType)
			{
				case TilePaneCommand.Maximize:
					return new Infragistics.Controls.Lists.Primitives.MaximizeCommand();
				case TilePaneCommand.Restore:
					return new Infragistics.Controls.Lists.Primitives.RestoreCommand();
				default:
					return null;
			}
		}
		#endregion Overrides

		/// <summary>
		/// Called when a property value changes.
		/// </summary>
		/// <param name="name">The name of the property that was changed.</param>
		protected override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);

			// Only a non-null Parameter is processed; clearing it afterwards raises this method
			// again with null, which then does nothing.
			if (name == "Parameter" && this.Parameter != null)
			{
				if (this.CommandType == TilePaneCommand.Maximize)
				{
					// The parameter text is parsed without regard to case as a
					// TileStateCommandMode; text that names no value makes Enum.Parse throw.
					this.ToggleStateModeParameter = (TileStateCommandMode)Enum.Parse(typeof(TileStateCommandMode), this.ParameterResolved.ToString(), true);
					this.Parameter = null;
				}
			}
		}
	}
}
