/*
 * Keeps a text label showing the current role's coin count, filling it once on Start and again
 * each time GameCoinsUpdate fires. Every update reads the value fresh from the injected global
 * data.
 */
using ZenmeNia;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace Game
{
    public class GameMapCoinsCtrl : GameView
    {
        [SerializeField]
        private Text m_CoinsText;

        [Inject]
        public GameGlobalData globalData { get; set; }

        protected override void AddListeners()
        {
            base.AddListeners();
            TallenorSignals.GameCoinsUpdate.AddListener(UpdateCoinText);
        }

        protected override void RemoveListeners()
        {
            TallenorSignals.GameCoinsUpdate.RemoveListener(UpdateCoinText);

            base.RemoveListeners();
        }

        protected override void Start()
        {
            base.Start();
            UpdateCoinText();
        }

        private void UpdateCoinText()
        {
            m_CoinsText.text = globalData.curRoleInfos.coins.ToString();
        }
    }
}
