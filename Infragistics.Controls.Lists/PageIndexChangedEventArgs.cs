namespace Infragistics.Controls.Lists
{
    using System;

    /// <summary>
    /// Arguments for when a tile view page index has changed.
    /// </summary>
    public class PageIndexChangedEventArgs : EventArgs
    {
        private readonly int _newPageIndex;
        private readonly int _oldPageIndex;

        /// <summary>
        /// The new page index.
        /// </summary>
        public int NewPageIndex
        {
            get { return this._newPageIndex; }
        }

        /// <summary>
        /// The old page index.
        /// </summary>
        public int OldPageIndex
        {
            get { return this._oldPageIndex; }
        }

        /// <summary>
        /// Creates an instance of the PageIndexChangedEventArgs object.
        /// </summary>
        /// <param name="oldPageIndex">The old page index.</param>
        /// <param name="newPageIndex">The new page index.</param>
        public PageIndexChangedEventArgs(int oldPageIndex, int newPageIndex)
        {
            this._newPageIndex = newPageIndex;
            this._oldPageIndex = oldPageIndex;
        }
    }
}
