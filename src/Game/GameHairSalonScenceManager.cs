/*
 * Runs the hair salon scene on top of the generic scene base. Awake builds a render texture that
 * the mirror camera draws into and the RawImage shows. PlayEnd destroys the oil object, recentres
 * the role, has the role control restore hair, decorations and accessories and drop fake hair and
 * temporary objects, frees the texture, and only then calls the base. When the injected
 * progress-bar signal fires, the completion count rises and the next button appears.
 */
using System.Collections;
using ZenmeNia;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class GameHairSalonScenceManager : GameGenericSceneBase
    {
        [SerializeField]
        private HairSalonRoleControl hairRoleControl;

        [SerializeField]
        private GameRoleID m_RoleID;

        [SerializeField]
        private TallenorUITweenScaleButton m_NextButton;
        public Camera m_MirCam;
        public RawImage m_MirImage;
        private Transform mCharacterTrans;
        private CCCharacterAnimation mAnimCtrl;
        private float process;
        private Animation fakeHairAnim;
        /// <summary>
        /// Created in Awake, then released and destroyed in PlayEnd.
        /// </summary>
        private RenderTexture mirRT;
        [Inject]
        public ProcessBarFinishedSignal processFinishSignal { get; set; }
        protected override void AddListeners()
        {
            base.AddListeners();
            processFinishSignal.AddListener(OnSceneFinished);
        }

        protected override void RemoveListeners()
        {
            processFinishSignal.RemoveListener(OnSceneFinished);
            base.RemoveListeners();
        }

        protected override void Awake()
        {
            base.Awake();
            InitRenderTex();
        }

        protected override void PlayEnd()
        {
            if (HairSalonData.Instance.oil != null) Destroy(HairSalonData.Instance.oil);
            roleControl.CurRole.transform.localPosition = Vector3.zero;

            hairRoleControl.ShowRoleHair();
            hairRoleControl.DestroyFakeHair();
            hairRoleControl.ShowDeco();
            hairRoleControl.ShowAccessories();

            hairRoleControl.RemoveTempObjs();

            ReleaseTex();

            base.PlayEnd();
        }

        protected override void initCharacter()
        {
            if (m_RoleID != GameRoleID.None)
            {
                // GameRoleID.None leaves the current global role as it is; any other value
                // replaces it before the base character setup runs.
                GlobalData.curRole = m_RoleID;
            }

            base.initCharacter();

            roleControl.CurRole.gameObject.SetActive(true);
            hairRoleControl.InitCharacter();
        }

        protected override void cleanCharacter()
        {
            //重置服装
            GlobalData.ChangeHair(roleControl.CurRole);
            base.cleanCharacter();
        }

        private void OnSceneFinished()
        {
            GameCenterData.Instance.AddHairSalonCompleteTimes();

            m_NextButton.gameObject.SetActive(true);
            m_NextButton.ShowTweenButton();
        }

        private IEnumerator ShowNextButton()
        {
            // Starts at zero scale and waits 0.2 s. It then grows elastically to full size over
            // 0.8 s before the button's own scale tween starts.
            m_NextButton.transform.localScale = Vector3.zero;
            yield return new WaitForSeconds(0.2f);
            LeanTween.scale(m_NextButton.gameObject, Vector3.one, 0.8f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() =>
            {
                m_NextButton.PlayTweenScale();
            });
        }

        private void switchAnimationHandler(CCAnimationData animationD, bool autoSwitch)
        {
        }

        private void InitRenderTex()
        {
            // 512×512 with a 16-bit depth buffer; Create allocates it at once rather than on first
            // use.
            mirRT = new RenderTexture(512, 512, 16);
            mirRT.Create();
            m_MirCam.targetTexture = mirRT;
            m_MirImage.texture = mirRT;
        }

        private void ReleaseTex()
        {
            // Both users are detached before the texture is released and destroyed, so neither
            // points at a freed texture.
            m_MirCam.targetTexture = null;
            m_MirImage.texture = null;
            mirRT.Release();
            Destroy(mirRT);
        }
    }
}
