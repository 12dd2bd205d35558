// Stand-in for the maker's library usage statistic (global::AddIns.Templates.Statistic): the
// record of one product's feature that the licence check is given.
using System.Collections.Generic;

namespace AddIns.Templates.Statistic
{
    public enum Addin
    {
        SingleProduct,
        Collection
    }

    public class Statistic
    {
        private static readonly Dictionary<string, Statistic> instances = new Dictionary<string, Statistic>();

        /// <summary>The one record of the product kind and feature.</summary>
        public static Statistic GetInstance(Addin addin, string feature)
        {
            string key = addin + "|" + feature;
            lock (instances)
            {
                Statistic statistic;
                if (!instances.TryGetValue(key, out statistic))
                    instances.Add(key, statistic = new Statistic());
                return statistic;
            }
        }
    }
}
