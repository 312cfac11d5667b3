namespace Infragistics.Controls.Lists
{
    using System;
    using System.Windows;

    /// <summary>
    /// Arguments for when a tile drag operation starts.
    /// </summary>
    public class TileDragStartedEventArgs : EventArgs
    {
        private readonly UIElement _dragElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="TileDragStartedEventArgs"/> class.
        /// </summary>
        /// <param name="element">The dragged element.</param>
        public TileDragStartedEventArgs(UIElement element)
        {
            this._dragElement = element;
        }

        /// <summary>
        /// Gets the element being dragged.
        /// </summary>
        public UIElement DragElement
        {
            get { return this._dragElement; }
        }

    }
}
