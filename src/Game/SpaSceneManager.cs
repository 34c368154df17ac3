/*
 * Runs the spa scene: Start blocks dragging, finds the plant panel among its children and lets
 * InitSpa hide the role, re-enable dragging and build the category list. initCharacter resets the
 * spa character and stores it in the SpaData singleton, where the drag tools read it. When
 * ProcessBarFinishedSignal fires, the next button is activated and its tween is shown.
 */
using UnityEngine;
using ZenmeNia;
using strange.extensions.implicitBind;

namespace Game
{
    public class SpaSceneManager : GameGenericSceneBase
    {
        [SerializeField]
        private SpaCharacterControl m_CharacterControl;
        [SerializeField]
        private UnityEngine.GameObject bg_Category;

        [SerializeField]
        private TallenorUITweenScaleButton m_NextButton;

        private SpaCategoryControl m_UIControl;
        private SpaPlantControl m_PlantControl;
        private GameSpaAnimationData mSpaAnimationData;

        [Inject]
        public ProcessBarFinishedSignal processFinishSignal { get; set; }


        protected override void Start()
        {
            base.Start();
            SpaData.Instance.canDrag = false;
            m_PlantControl = GetComponentInChildren<SpaPlantControl>();
            InitSpa();
        }


        protected override void AddListeners()
        {
            base.AddListeners();
            // Added after the base listeners and removed before them in RemoveListeners, keeping
            // the two in mirror order.
            processFinishSignal.AddListener(OnSceneFinished);
        }

        protected override void RemoveListeners()
        {
            processFinishSignal.RemoveListener(OnSceneFinished);
            base.RemoveListeners();
        }

        private void InitSpa()
        {
            // The role stays hidden for the whole spa session and is shown again only in PlayEnd.
            if (roleControl != null) roleControl.gameObject.SetActive(false);
            // Dragging is allowed again before InitCategory runs, so the categories are built with
            // dragging on.
            SpaData.Instance.canDrag = true;
            m_UIControl = this.GetComponentInChildren<SpaCategoryControl>();
            m_UIControl.InitCategory();
        }

        protected override void PlayEnd()
        {
            base.PlayEnd();
            if (roleControl != null) roleControl.gameObject.SetActive(true);
        }

        protected override void initCharacter()
        {
            // Rotation and position both start at zero before Init, and only then is the character
            // published to SpaData.
            m_CharacterControl.oriEulerAngles = Vector3.zero;
            m_CharacterControl.Init(Vector3.zero, "role");
            SpaData.Instance.m_CharacterControl = m_CharacterControl;
        }

        private void OnSceneFinished()
        {
            m_NextButton.gameObject.SetActive(true);
            m_NextButton.ShowTweenButton();
        }
    }
}
