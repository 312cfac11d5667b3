using System.Windows.Input;

using Infragistics.Collections;
using Infragistics.Controls.Lists;

namespace Infragistics.Controls.Lists.Primitives
{
	/// <summary>
	/// Base class for commands that execute on a <see cref="TilePane"/> element.
	/// </summary>
	public abstract class TilePaneCommandBase : CommandBase
	{
		#region Overrides
		/// <summary>
		/// Executes the specific command implemented by the derived class.
		/// </summary>
		/// <param name="tilePane">The <see cref="TilePane"/> instance accepted by the <see cref="ICommand.Execute(object)"/> method.</param>
		protected abstract void ExecuteCommand(TilePane tilePane);

		/// <summary>
		/// Returns a value indicating whether the specific command implemented by the derived class can be executed.
		/// </summary>
		/// <param name="tilePane">The <see cref="TilePane"/> instance accepted by the <see cref="ICommand.CanExecute(object)"/> method.</param>
		/// <returns>true if the command should be executed; otherwise, false.</returns>
		protected abstract bool CanExecuteCommand(TilePane tilePane);

		/// <summary>
		/// Defines the method to be called when the command is invoked.
		/// </summary>
		/// <param name="parameter">Data used by the <see cref="ICommand.Execute(object)"/> method.</param>
		public override void Execute(object parameter)
		{
			TilePane tilePane = parameter as TilePane;
			if (tilePane != null)
			{
				this.ExecuteCommand(tilePane);

				// The source is marked handled only when the parameter is a TilePane, so other
				// parameters continue through to the base Execute.
				this.CommandSource.Handled = true;
			}
			base.Execute(parameter);
		}

		/// <summary>
		/// Defines the method that determines whether the command can execute in its current state.
		/// </summary>
		/// <param name="parameter">Data used by the <see cref="ICommand.CanExecute(object)"/> method.</param>
		/// <returns>True if the command can be executed; otherwise, false.</returns>
		public override bool CanExecute(object parameter)
		{
			TilePane tilePane = parameter as TilePane;
			if (tilePane != null)
				return this.CanExecuteCommand(tilePane);
			return base.CanExecute(parameter);
		}
		#endregion Overrides
	}

	/// <summary>
	/// Provides functionality for <see cref="TilePane"/> maximize comand.
	/// </summary>
	public class MaximizeCommand : TilePaneCommandBase
	{
		#region Overrides

		/// <summary>
		/// Defines the method to be called when the command is invoked.
		/// </summary>
		/// <param name="tilePane">The <see cref="TilePane"/> to maximize or toggle.</param>
		protected override void ExecuteCommand(TilePane tilePane)
		{
			//The command source's parameter specifies whether the command should toggle and not merely maximize.

			TileState state;

			// The mode is read from the command source, so this command is expected to be raised
			// by a TilePaneCommandSource.
			TileStateCommandMode mode = (this.CommandSource as TilePaneCommandSource).ToggleStateModeParameter;

			if (mode == TileStateCommandMode.OneWay)
				state = TileState.Maximized;
			else
				state = tilePane.TileState == TileState.Maximized ? TileState.Normal : TileState.Maximized;

			TilePanel.SetTileState(tilePane, state);
		}

		/// <summary>
		/// Returns a value indicating whether the command can be executed on the specified <see cref="TilePane"/>.
		/// </summary>
		/// <param name="tilePane">The <see cref="TilePane"/> to check.</param>
		/// <returns>true if the command can be executed; otherwise, false.</returns>
		protected override bool CanExecuteCommand(TilePane tilePane)
		{
			if (tilePane != null)
			{
				TileStateCommandMode mode = (this.CommandSource as TilePaneCommandSource).ToggleStateModeParameter;
				
				// In OneWay mode an already maximized tile cannot run the command; Toggle mode
				// can always run it.
				return TilePanel.GetTileState(tilePane) != TileState.Maximized || mode == TileStateCommandMode.Toggle;
			}
			return false;
		}
		#endregion Overrides
	}

	/// <summary>
	/// Provides functionality for <see cref="TilePane"/> restore comand.
	/// </summary>
	public class RestoreCommand : TilePaneCommandBase
	{
		/// <summary>
		/// Defines the method to be called when the command is invoked.
		/// </summary>
		/// <param name="tilePane">The <see cref="TilePane"/> to restore.</param>
		protected override void ExecuteCommand(TilePane tilePane)
		{
			TilePanel.SetTileState(tilePane, TileState.Normal);
		}

		/// <summary>
		/// Returns a value indicating whether the command can be executed on the specified <see cref="TilePane"/>.
		/// </summary>
		/// <param name="tilePane">The <see cref="TilePane"/> to check.</param>
		/// <returns>true if the command can be executed; otherwise, false.</returns>
		protected override bool CanExecuteCommand(TilePane tilePane)
		{
			if (tilePane != null)
			{
				// Restore is offered for maximized and minimized tiles, never for one that is
				// already Normal.
				return TilePanel.GetTileState(tilePane) != TileState.Normal;
			}
			return false;
		}
	}
}
