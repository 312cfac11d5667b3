/*
 * Orders tile panes ascending by InitialIndex, for sorting APIs that take an IComparer.
 */
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using Infragistics.Controls.Interactions;
using Infragistics.Controls.Interactions.Primitives;
using Infragistics.Controls.Lists.Primitives;
using System.Windows.Automation.Peers;

namespace Infragistics
{
    internal class TilesOrderComparer : IComparer<Controls.Lists.TilePane>
    {
        public int Compare(Controls.Lists.TilePane x, Controls.Lists.TilePane y)
        {
            // Subtraction gives a negative, zero or positive result, so indexes 2 and 5 return -3.
            return x.InitialIndex - y.InitialIndex;
        }
    }
}
