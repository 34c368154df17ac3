/*
 * The constructor registers a product identifier string for each store ID. GetSlot reports which
 * IDs make up a bundle: it builds a new dictionary on each call, in which Dancepack maps to
 * Allmoves and Dancetime.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;
using ZenmeNia;

namespace Game
{
    public class StoreConfigData : TallenorStoreConfigData
    {
        public StoreConfigData()
            : base()
        {

            AddItem(TallenorStoreID.FullVersion, "com.zenmenia.skategirl.fullversion");
            AddItem(TallenorStoreID.SPA, "com.zenmenia.skategirl.spa");
            AddItem(TallenorStoreID.Doctor, "com.zenmenia.skategirl.doctor");
            AddItem(TallenorStoreID.Photobooth, "com.zenmenia.skategirl.photobooth");
            AddItem(TallenorStoreID.Allmoves, "com.zenmenia.skategirl.alltricks");
            AddItem(TallenorStoreID.Dancetime, "com.zenmenia.skategirl.extratime");
            AddItem(TallenorStoreID.Dancepack, "com.zenmenia.skategirl.ultimatepack");
            AddItem(TallenorStoreID.AllItems, "com.zenmenia.skategirl.allitems");
            AddItem(TallenorStoreID.NoAds, "com.zenmenia.skategirl.noads");

        }

        /// <summary>
        /// Only Dancepack has an entry, so any other ID, such as SPA, is missing from the result.
        /// Reading it through the indexer throws KeyNotFoundException; TryGetValue or ContainsKey
        /// avoid that.
        /// </summary>
        public override Dictionary<TallenorStoreID, List<TallenorStoreID>> GetSlot()
        {
            Dictionary<TallenorStoreID, List<TallenorStoreID>> tempList = new Dictionary<TallenorStoreID, List<TallenorStoreID>>();
            
            List<TallenorStoreID> tempA = new List<TallenorStoreID>();
            tempA.Add(TallenorStoreID.Allmoves);
            tempA.Add(TallenorStoreID.Dancetime);
            tempList.Add(TallenorStoreID.Dancepack, tempA);

            return tempList;
        }
    }
}
