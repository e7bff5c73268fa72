using System;
using System.Windows;

namespace Welbetor.IA.Rcct4.UI.Concentration.Resources
{
    /// <summary>
    /// Delegate for Tracker
    /// </summary>
    /// <param name="startPoint">Starting Point</param>
    /// <param name="endPoint">Ending point</param>
    public delegate void Tracker(Point startPoint, Point endPoint);
}
