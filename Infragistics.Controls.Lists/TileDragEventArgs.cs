namespace Infragistics.Controls.Lists
{
    using System;
    using Infragistics.AutomationPeers;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using Infragistics.Controls.Lists.Primitives;

    /// <summary>
    /// Arguments for when a tile is dragged over a target.
    /// </summary>
    public class TileDragEventArgs : EventArgs
    {
        private readonly UIElement _dragElement;
        private readonly UIElement _targetElement;
        private readonly UIElement _previousTarget;

        /// <summary>
        /// Initializes a new instance of the <see cref="TileDragEventArgs"/> class.
        /// </summary>
        /// <param name="dragElement">The drag element.</param>
        /// <param name="targetElement">The target element.</param>
        /// <param name="previousTarget">The previous target.</param>
        public TileDragEventArgs(UIElement dragElement, UIElement targetElement, UIElement previousTarget)
        {
            // No argument is checked, so any of the three elements may be null.
            this._previousTarget = previousTarget;
            this._dragElement = dragElement;
            this._targetElement = targetElement;
        }
        
        /// <summary>
        /// Gets the element being dragged.
        /// </summary>
        public UIElement DragElement
        {
            get { return this._dragElement; }
        }

        /// <summary>
        /// Gets the current target element.
        /// </summary>
        public UIElement TargetElement
        {
            get { return this._targetElement; }
        }

        /// <summary>
        /// Gets the previous target element.
        /// </summary>
        public UIElement PreviousTarget
        {
            get { return this._previousTarget; }
        }

        /// <summary>
        /// Gets or sets whether the target should be canceled.
        /// </summary>
        public bool CancelTarget
        {
            get;
            set;
        }
    }
}
