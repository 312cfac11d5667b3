/*
 * Adapts generic commands to a TilePanel. The base class checks whether the parameter is a
 * TilePanel and, if so, hands it to a subclass's query or action; otherwise it defers to
 * CommandBase. The two concrete commands scroll the minimized tiles down or up by a step count
 * read from the command source's Parameter.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Infragistics.Controls.Interactions.Primitives;
using Infragistics.Controls.Lists.Primitives;

namespace Infragistics.Controls.Lists.Primitives
{
    public abstract class TilePanelCommandBase : CommandBase
    {
        #region Methods

        /// <summary>
        /// Execute specialized command
        /// </summary>
        /// <param name="tilePanel"></param>
        protected abstract void ExecuteCommand(Infragistics.Controls.Lists.Primitives.TilePanel tilePanel);

        /// <summary>
        /// Query of specialized command
        /// </summary>
        /// <param name="tilePanel"></param>
        /// <returns></returns>
        protected abstract bool CanExecuteCommand(Infragistics.Controls.Lists.Primitives.TilePanel tilePanel);

        #endregion Methods

        #region Overrides

        /// <summary>
        /// TilePanelCommandBase can exec query
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            var tilePanel = parameter as Infragistics.Controls.Lists.Primitives.TilePanel;
            // A parameter of any other type, or null, falls through to the base class answer
            // instead of the specialized query.
            return tilePanel != null 
                ? this.CanExecuteCommand(tilePanel) 
                : base.CanExecute(parameter);
        }

        /// <summary>
        /// TilePanelCommandBase exec 
        /// </summary>
        /// <param name="parameter"></param>
        public override void Execute(object parameter)
        {
            var tilePanel = parameter as Infragistics.Controls.Lists.Primitives.TilePanel;
            if (tilePanel != null)
            {
                this.ExecuteCommand(tilePanel);
                // Handled is set only after the specialized command has run, yet base.Execute
                // below still runs in both branches.
                this.CommandSource.Handled = true;
            }
            base.Execute(parameter);
        }

        /// <summary>
        /// Parse parameter value as commands page step
        /// </summary>
        protected int ParameterStepPage
        {
            get
            {
                // A missing, unparsable or negative parameter gives 1, while zero passes through
                // unchanged: "3" gives 3, "-2" gives 1, "abc" gives 1.
                var pageStep = 1;
                if (this.CommandSource.Parameter != null &&
                    !Int32.TryParse(this.CommandSource.Parameter.ToString(), out pageStep))
                {
                    pageStep = 1;
                }
                if (pageStep < 0)
                {
                    pageStep = 1;
                }
                return pageStep;
            }
        }
        #endregion Overrides
    }

    public class ScrollDownMinimizedCommand : TilePanelCommandBase
    {
        protected override void ExecuteCommand(Primitives.TilePanel tilePanel)
        {
            tilePanel.ScrollDownMinimized(this.ParameterStepPage);
        }

        protected override bool CanExecuteCommand(Primitives.TilePanel tilePanel)
        {
            // Availability is checked with a single step of 1, whatever page step Execute will
            // use.
            return (tilePanel != null) && tilePanel.CanScrollMinimizedTiles(1);
        }
    }

    public class ScrollUpMinimizedCommand : TilePanelCommandBase
    {
        protected override void ExecuteCommand(Primitives.TilePanel tilePanel)
        {
            // The step is negated, so a parameter of 2 passes -2 for an upward scroll.
            tilePanel.ScrollUpMinimized(-this.ParameterStepPage);
        }

        protected override bool CanExecuteCommand(Primitives.TilePanel tilePanel)
        {
            // This is queried with -1, matching the negative sign this command passes to
            // ScrollUpMinimized.
            return (tilePanel != null) && tilePanel.CanScrollMinimizedTiles(-1);
        }
    }
}
