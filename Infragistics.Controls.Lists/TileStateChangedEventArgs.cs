namespace Infragistics.Controls.Lists
{
    #region Using

    using System;
    using System.Windows;

    #endregion // Using

    /// <summary>
    /// Arguments for when a TileState has changed.
    /// </summary>
    public class TileStateChangedEventArgs : EventArgs
    {
        #region Members
        private readonly UIElement _element;
        private readonly TileState _newState;
        private readonly TileState _oldState;         
        #endregion

        #region Constructor
        /// <summary>
        /// Creates an instance of the TileStateChangedEventArgs object.
        /// </summary>
        public TileStateChangedEventArgs(UIElement element, TileState oldState, TileState newState)
        {
            // Null is not rejected, so Element may be null.
            this._element = element;
            this._oldState = oldState;
            this._newState = newState;
        }
        #endregion //Constructor

        #region Properties
        /// <summary>
        /// Gets the element that was changed.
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
