/*
 * Shows a three-row slice of the ranking around the player: the player's own row, with rivals from
 * the role's rankData, sorted by fans, on either side. At level 99 or above, m_legs and the whole
 * panel are hidden instead. At level 1 the player takes rank 1 and the two leading rivals follow
 * as ranks 2 and 3.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;
using TabTale;
using strange.extensions.mediation.impl;

namespace Game
{
	public class GameMiniRankControl : GameView
	{
	    [Inject]
	    public GameGlobalData globalData { get; set; }

        [SerializeField]
        private GameMiniRankItemView Item_001;
        [SerializeField]
        private GameMiniRankItemView Item_002;
        [SerializeField]
        private GameMiniRankItemView Item_003;

        [SerializeField]
        private GameObject m_legs;

		void Start ()
		{
            if (globalData.curRoleInfos.level >= 99)
            {
                m_legs.SetActive(false);
				gameObject.SetActive(false);
                return;
            }
		    GameRankItemData tMainRoleData = new GameRankItemData
		    {
                name = globalData.curRoleInfos.name,
                mainRole = true,
            };
            // The rivals in fan order, as the rank (level) counts them; the stored list can lose that order.
            List<GameRankItemData> tRankData = new List<GameRankItemData>(globalData.curRoleInfos.rankData);
            tRankData.Sort();

            if (globalData.curRoleInfos.level == 1)
            {
                Item_001.InitInfo(1, tMainRoleData);
                Item_002.InitInfo(2, tRankData[0]);
                Item_003.InitInfo(3, tRankData[1]);
            }
            else
            {
                // For level L, the rivals at sorted indexes L-2 and L-1 sit just above and below
                // the player. For example, level 5 shows rival index 3 as rank 4, the player as
                // rank 5, and rival index 4 as rank 6.
                var tCurIndex = globalData.curRoleInfos.level;
                Item_001.InitInfo(tCurIndex - 1, tRankData[globalData.curRoleInfos.level - 2]);
                Item_002.InitInfo(tCurIndex, tMainRoleData);
                Item_003.InitInfo(tCurIndex + 1, tRankData[globalData.curRoleInfos.level - 1]);
            }

        }
	}
}
