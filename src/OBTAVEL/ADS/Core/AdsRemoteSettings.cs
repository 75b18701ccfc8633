/*
 * Holds per-format priority lists of mediation entries and a location, and converts them into
 * index form on an AdsSettingsData. ParseAndOverwriteTo collects every entry, plus a built-in low
 * target, into one deduplicated provider table. It then rewrites each list as indices into that
 * table with the low target's index appended, the form the format managers read.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Serialization;

namespace OBTAVEL.ADS.Core
{
    [Serializable]
    public class AdsRemoteSettings
    {
        public MediationInfo[] Banner;
        public MediationInfo[] Interstitial;
        public MediationInfo[] Rewarded;

        public string Location;

        internal void ParseAndOverwriteTo(AdsSettingsData data)
        {
            HashSet<MediationInfo> provider_set = null;

            AddUniqueProviders(Banner, ref provider_set);
            AddUniqueProviders(Interstitial, ref provider_set);
            AddUniqueProviders(Rewarded, ref provider_set);

            // The low target array always has one entry, so the set exists past this point even
            // when all three lists are empty.
            var low_target = MediationInfo.CreateOBTAVELTargetLow();
            AddUniqueProviders(new[] { low_target }, ref provider_set);

            data.providers = new MediationInfo[provider_set.Count];
            provider_set.CopyTo(data.providers);

            int low_target_index = -1;
            // HashSet order is not insertion order by contract, so the low target's position is
            // searched for.
            for (int i = data.providers.Length - 1; i >= 0; i--)
            {
                if (low_target.Equals(data.providers[i]))
                {
                    low_target_index = i;
                    break;
                }
            }

            data.Banner = GenerateOrder(Banner, data.providers, low_target_index);
            data.Interstitial = GenerateOrder(Interstitial, data.providers, low_target_index);
            data.Rewarded = GenerateOrder(Rewarded, data.providers, low_target_index);

            data.Location = Location;
        }

        /// <summary>
        /// Maps each entry to its table index and appends append_index when it is above 0. If the
        /// table is A, B, L with L at index 2, the order A, B becomes 0, 1, 2. A null or empty
        /// order gives an empty array with no low target appended.
        /// </summary>
        static int[] GenerateOrder(MediationInfo[] order, MediationInfo[] providers, int append_index)
        {
            if (order == null || order.Length == 0)
            {
                return new int[0];
            }

            int order_length = order.Length;
            int[] converted_order = new int[append_index <= 0 ? order_length : order_length + 1];

            for (int i = 0; i < order_length; i++)
            {
                var info = order[i];

                for (int j = 0; j < providers.Length; j++)
                {
                    if (info.Equals(providers[j]))
                    {
                        converted_order[i] = j;
                        break;
                    }
                }
            }

            if (append_index > 0)
            {
                converted_order[order_length] = append_index;
            }

            return converted_order;
        }

        /// <summary>
        /// Creates the set lazily from the first non-empty list; if all three lists are empty,
        /// the low target's list creates it.
        /// </summary>
        static void AddUniqueProviders(MediationInfo[] source, ref HashSet<MediationInfo> result)
        {
            if (source != null && source.Length > 0)
            {
                if (result == null)
                {
                    result = new HashSet<MediationInfo>(source);
                }
                else
                {
                    for (int i = 0; i < source.Length; i++)
                    {
                        result.Add(source[i]);
                    }
                }
            }
        }
    }
}
