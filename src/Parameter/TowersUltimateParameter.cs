/*
 * The ultimate upgrades' extra values, one class per tower and branch that has any, kept by
 * (tower id, branch). A tower model casts its entry to its own class.
 */
using System.Collections.Generic;

namespace Parameter
{
    /// <summary>
    /// Empty, so it only types the dictionary's values; a caller must cast an entry to its concrete
    /// class to read any field.
    /// </summary>
    public class TowersUltimateParameterBase
    {
    }

    /// <summary>
    /// Subclasses without fields still give a distinct type for the caller's cast, but an instance
    /// carries nothing beyond that type.
    /// </summary>
    public class TowersUltimateParameter_1_0 : TowersUltimateParameterBase { }

    public class TowersUltimateParameter_1_1 : TowersUltimateParameterBase
    {
        public int cooldownTime;
        public int activationTime;
    }

    public class TowersUltimateParameter_2_0 : TowersUltimateParameterBase { }
    public class TowersUltimateParameter_2_1 : TowersUltimateParameterBase { }
    public class TowersUltimateParameter_3_0 : TowersUltimateParameterBase { }
    public class TowersUltimateParameter_3_1 : TowersUltimateParameterBase { }
    public class TowersUltimateParameter_4_0 : TowersUltimateParameterBase { }

    public class TowersUltimateParameter_4_1 : TowersUltimateParameterBase
    {
        public int slowChancePercentage;
        public int slowSpeedPercentage;
        public int slowActivationTime;
        public bool isClearBuff;
    }

    public class TowersUltimateParameter_5_0 : TowersUltimateParameterBase
    {
        public int burningDamg;
        public int burningTime;
    }

    public class TowersUltimateParameter_7_1 : TowersUltimateParameterBase
    {
        public int burningDamg;
        public int burningTime;
    }

    public class TowersUltimateParameter_14_1 : TowersUltimateParameterBase
    {
        public int burningDamg;
        public int burningTime;
    }

    public class TowersUltimateParameter : Singleton<TowersUltimateParameter>
    {
        /// <summary>
        /// The key is a KeyValuePair of tower id and branch. Two pairs built from the same two ints
        /// compare equal, so a pair rebuilt at lookup finds the stored entry.
        /// </summary>
        private readonly Dictionary<KeyValuePair<int, int>, TowersUltimateParameterBase> parameters = new Dictionary<KeyValuePair<int, int>, TowersUltimateParameterBase>();

        public void SetTowersUltimateParameter(int towerId, int branch, TowersUltimateParameterBase data)
        {
            // The indexer replaces an earlier entry for the same pair rather than throwing. It
            // also stores data as given, so a stored null later reads the same as no entry.
            parameters[new KeyValuePair<int, int>(towerId, branch)] = data;
        }

        /// <summary>Null for a tower and branch whose ultimate has no extra values.</summary>
        public TowersUltimateParameterBase GetTowersUltimateParameter(int towerId, int branch)
        {
            TowersUltimateParameterBase data;
            // For example, after SetTowersUltimateParameter(4, 1, x),
            // GetTowersUltimateParameter(4, 1) gives x and (4, 0) gives null. The result is the
            // base type, so a cast to the wrong subclass with "as" yields null.
            return parameters.TryGetValue(new KeyValuePair<int, int>(towerId, branch), out data) ? data : null;
        }
    }
}
