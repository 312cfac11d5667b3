namespace Infragistics.Controls.Lists
{
    using System.Windows;

    /// <summary>
    /// Arguments for when a TileState is changing.
    /// </summary>
    public class TileStateChangingEventArgs : Infragistics.CancellableEventArgs
    {
        #region Members
        private readonly UIElement _element;
        private readonly TileState _newState;
        private readonly TileState _oldState;         
        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the TileStateChangingEventArgs.
        /// </summary>
        public TileStateChangingEventArgs(UIElement element, TileState oldState, TileState newState)
        {
            this._element = element;
            this._oldState = oldState;
            this._newState = newState;
            base.Cancel = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the element that is changing.
        /// </summary>
        public UIElement Element
        {
            get { return _element; }
        }

        /// <summary>
        /// Gets the original state.
        /// </summary>
        public TileState OldState
        {
            get { return _oldState; }
        }

        /// <summary>
        /// Gets the new state.
        /// </summary>
        public TileState NewState
        {
            get { return _newState; }
        }
        #endregion


    }
}
