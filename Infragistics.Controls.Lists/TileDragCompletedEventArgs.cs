namespace Infragistics.Controls.Lists
{
    using System;
    using System.Windows;

    /// <summary>
    /// Arguments for when a tile drag operation completes.
    /// </summary>
    public class TileDragCompletedEventArgs : EventArgs
    {
        private readonly UIElement _dragElement;
        private readonly UIElement _targetElement;
        private readonly bool _isCanceled;

        /// <summary>
        /// Initializes a new instance of the <see cref="TileDragCompletedEventArgs"/> class.
        /// </summary>
        /// <param name="element">The dragged element.</param>
        /// <param name="targetElement">The target element.</param>
        /// <param name="isCanceled">If <see langword="true"/> the drag operation was canceled.</param>
        public TileDragCompletedEventArgs(UIElement element, UIElement targetElement, bool isCanceled)
        {
            // Canceled drags are reported through this same type with isCanceled set.
            this._dragElement = element;
            this._targetElement = targetElement;
            this._isCanceled = isCanceled;
        }

        /// <summary>
        /// Gets the element that was dragged.
        /// </summary>
        public UIElement DragElement
        {
            get { return this._dragElement; }
        }

        /// <summary>
        /// Gets the target element.
        /// </summary>
        public UIElement TargetElement
        {
            get { return this._targetElement; }
        }

        /// <summary>
        /// Gets whether the drag operation was canceled.
        /// </summary>
        public bool IsCanceled
        {
            get { return this._isCanceled; }
        }
    }
}
