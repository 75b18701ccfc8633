/*
 * Event data for an ad interaction, carrying a text message.
 */
using System;

namespace InMobiAds.Api
{
    public class AdInteractionEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
