/*
 * Event data for a completed reward action, carrying the rewards as text.
 */
using System;

namespace InMobiAds.Api
{
    public class AdRewardActionCompletedEventArgs : EventArgs
    {
        public string Rewards { get; set; }
    }
}
