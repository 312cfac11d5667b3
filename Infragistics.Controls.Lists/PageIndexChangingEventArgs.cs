namespace Infragistics.Controls.Lists
{
    /// <summary>
    /// Arguments for when a tile view page index is changing.
    /// </summary>
    public class PageIndexChangingEventArgs : Infragistics.CancellableEventArgs
    {
        private readonly int _newPageIndex;
        private readonly int _oldPageIndex;

        /// <summary>
        /// Creates an instance of the PageIndexChangingEventArgs.
        /// </summary>
        /// <param name="oldPageIndex">The old page index.</param>
        /// <param name="newPageIndex">The new page index.</param>
        public PageIndexChangingEventArgs(int oldPageIndex, int newPageIndex)
        {
            this._newPageIndex = newPageIndex;
            this._oldPageIndex = oldPageIndex;
            base.Cancel = false;
        }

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
    }
}
