using System;
using System.Windows;
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// Carries the start and end points of one drag, in the grid's coordinates.
    /// </summary>
    public class ZoomRangeEventArgs : EventArgs
    {
        /// <summary>
        /// 开始点
        /// 结束点
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public ZoomRangeEventArgs(Point start, Point end)
        {
            // The points are kept as given, so Start may lie to the right of or below End.
            this.Start = start;
            this.End = end;
        }

        /// <summary>
        /// 开始点
        /// </summary>
        public Point Start { get; private set; }
        /// <summary>
        /// 结束点
        /// </summary>
        public Point End { get; private set; }
    }
}
