/*
 * Class attribute that stores a network name string, with the fixed method name Create as a
 * constant.
 */
using System;

namespace OBTAVEL.ADS.Core
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AdsProviderNetAttribute : Attribute
    {
        public const string method = "Create";

        public readonly string network;

        public AdsProviderNetAttribute(string network)
        {
            this.network = network;
        }
    }
}
