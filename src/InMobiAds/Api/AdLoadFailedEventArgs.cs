/*
 * Event data for a failed ad load, carrying the error text.
 */
using System;

namespace InMobiAds.Api
{
    public class AdLoadFailedEventArgs : EventArgs
    {
        public string Error { get; set; }
    }
}
