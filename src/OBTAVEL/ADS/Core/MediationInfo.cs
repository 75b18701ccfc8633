using System;
using OBTAVEL.ADS.Core.Mediation;

namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// One entry of the mediation settings: a network, a label telling apart several entries of
    /// one network, and the network's own settings as JSON (null: the entry is never created).
    /// Two entries are equal when network and label are, whatever their settings.
    /// </summary>
    [Serializable]
    public class MediationInfo
    {
        public string net;
        public string label;
        public string settings;

        public MediationInfo()
        {
        }

        public MediationInfo(string net) : this(net, string.Empty, string.Empty)
        {
        }

        public MediationInfo(string net, string label, string settings)
        {
            this.net = net;
            this.label = label;
            this.settings = settings;
        }

        /// <summary>
        /// The network and label together, e.g. "Dummy1".
        /// </summary>
        public string identifier
        {
            get { return net + label; }
        }

        /// <summary>
        /// The house entry kept last in every order, after all the networks.
        /// </summary>
        public static MediationInfo CreateOBTAVELTargetLow()
        {
            return new MediationInfo(AdNetwork.OBTAVELTarget, "Low", string.Empty);
        }

        public override bool Equals(object obj)
        {
            return obj is MediationInfo other && other.net == net && (other.label ?? string.Empty) == (label ?? string.Empty);
        }

        public override int GetHashCode()
        {
            return (net ?? string.Empty).GetHashCode() * 31 + (label ?? string.Empty).GetHashCode();
        }
    }
}
