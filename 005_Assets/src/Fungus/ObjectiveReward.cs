/*
 * Serializable reward amounts for an objective: coins, shovels, lightning, boom and mega-boom. The
 * amounts are stored as int fields and are editable in the inspector. They round-trip through a
 * string-keyed dictionary.
 */
namespace Fungus
{
    using System.Collections.Generic;
    using Assets.scripts.Common;
    using Common;
    using UnityEngine;

    [System.Serializable]
    public class ObjectiveReward : IDataSerializable
    {
        [Header("Награда монетами")]
        public int coins;

        [Header("Награда лопатами")]
        public int shovels;

        [Header("Награда молниями")]
        public int lightning;

        [Header("Награда бум")]
        public int boom;

        [Header("Награда мега-бум")]
        public int megaboom;

        public void DeSerialize(Dictionary<string, object> dic)
        {
            // Each key matches the name written by Serialize. A missing key falls back to the
            // value 0 passed here.
            coins = Common.ParseUtils.Parse<int>("coins", dic, 0);
            shovels = Common.ParseUtils.Parse<int>("shovels", dic, 0);
            lightning = Common.ParseUtils.Parse<int>("lightning", dic, 0);
            boom = Common.ParseUtils.Parse<int>("boom", dic, 0);
            megaboom = Common.ParseUtils.Parse<int>("megaboom", dic, 0);
        }

        public Dictionary<string, object> Serialize()
        {
            // Values are stored as boxed ints under fixed lowercase keys, which DeSerialize reads
            // back.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("coins", coins);
            dic.Add("shovels", shovels);
            dic.Add("lightning", lightning);
            dic.Add("boom", boom);
            dic.Add("megaboom", megaboom);

            return dic;
        }
    }
}
