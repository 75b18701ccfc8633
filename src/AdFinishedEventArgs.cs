/*
 * Event data holding two flags and a watched-time value for a finished ad.
 */
using System;

public class AdFinishedEventArgs:EventArgs
{
    public bool WasCallToActionClicked { get; set; }
    public bool IsCompletedView { get; set; }
    public double TimeWatched { get; set; }
}
