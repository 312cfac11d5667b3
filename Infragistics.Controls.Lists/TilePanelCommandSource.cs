/*
 * Turns the CommandType value into a new command object on each ResolveCommand call, mapping the
 * two minimized-strip scroll values to their command classes.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Infragistics.Controls.Lists
{
    public class TilePanelCommandSource : CommandSource
    {
        #region Properties

        /// <summary>
        /// Gets/Sets command type to exec
        /// </summary>
        public TilePanelCommand CommandType { get; set; }

        #endregion Properties

        /// <summary>
        /// Return command to exec
        /// </summary>
        /// <returns>new command</returns>
        protected override ICommand ResolveCommand()
        {
            switch (CommandType)
            {
                case TilePanelCommand.ScrollDownMinimized:
                    return new Infragistics.Controls.Lists.Primitives.ScrollDownMinimizedCommand();
                case TilePanelCommand.ScrollUpMinimized:
                    return new Infragistics.Controls.Lists.Primitives.ScrollUpMinimizedCommand();
            }
            // Any other CommandType value resolves to null, so no command is created for it.
            return null;
        }
    }
}
