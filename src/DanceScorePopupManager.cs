/*
 * Runs the results popup shown after a dance. It works out the three sub-scores, the fan gain and
 * the gold for the round, saves the role's new fans and rank, and waits for the recorded video to
 * be ready. It then fills each score bar into a running total and launches stars, the grade and
 * role animation, and flying hearts and coins. The coroutines share state through fields: the cur*
 * fields pick the bar ShowScoreEffect fills, tempTotalScore accumulates the total, and counters
 * track the hearts and coins in flight. Gold is credited per landed coin; the last landed heart
 * calls HidePopup, which destroys the object.
 */
using UnityEngine;
using TabTale;
using System.Collections;
using System;
using Game;
using ZenmeNia;
using UnityEngine.UI;
using System.Collections.Generic;

public class DanceScorePopupManager : GameView, IBackButtonListener
{
	/// <summary>
	/// Local y range of the total-score label. ShowScoreEffect maps bar fill 0..1 onto it, and the
	/// 230-unit span between these two matches pDis.
	/// </summary>
	private const float totalScoreUiPosMin=-205;
	private const float totalScoreUiPosMax=25;
	public GameObject scaleParent;
	public Image styleBar;
	public Text styleScoreText;
	public GameObject styleFlyIcon;
	
	public Image fitnessBar;
	public Text fitnessScoreText;
	public GameObject fitnessFlyIcon;
	
	public Image danceBar;
	public Text danceScoreText;
	public GameObject danceFlyIcon;
	
	public Image totalScoreBar;
	public Text totalScoreText;
	/// <summary>
	/// Running sum of the sub-scores already added to the total bar. Each ShowScoreEffect call adds
	/// one sub-score, so it equals totalScore after the third call.
	/// </summary>
	private float tempTotalScore;
	
	private float totalFansGained;
	//總分數
	private float totalScore;
	
	public GameObject particleParent;
	public GameObject coinUiParent;
	public GameObject flyCoinsParent;
	
	public GameObject fansIconParent;
	public GameObject flyHeartParent;
	public Text fansText;
	/// <summary>
	/// Fan count before this round, kept so the fans label can count up from it once the first
	/// heart lands.
	/// </summary>
	private int fromFans;
	
	public RawImage videoImage;
	public GameObject scoreCamera;
	public GameObject lightEffect;
	public GameObject[] gradeUis;
	
	public GameObject[] starUis;
	public ParticleSystem addScoreParticle;
	public GameObject rotateStarEffect;
	
	public AnimationCurve scoreCurve;
	/// <summary>
	/// Zero-based index of this dance. Values 0 to 4 take entries from the PlayerFTUE tables
	/// instead of the live scores and formulas.
	/// </summary>
	private int curDanceEndNum;
	
	/// <summary>
	/// Target of the next ShowScoreEffect call. ShowPopup reassigns these four fields before each
	/// call, so the calls must run one after another and never overlap.
	/// </summary>
	private Image curScoreBar;
	private float curScoreValue;
	private Text curScoreText;
	private GameObject curFlyIcon;
	[Inject]
	public IBackButtonService backService { get; set; }
	
	[Inject] 
	public TallenorPopupClosedSignal popupCloseSignal{ get; set; }
	
	[Inject] 
	public TallenorUIButtonClickSignal uiButtonClickSignal{ get; set; }
	
	[Inject] 
	public GameGLDControl gldControl{ get; set; }
	
	[Inject] 
	public GameGlobalData globalData{ get; set; }

	[Inject] 
	public GoldUpdateSignal goldUpdateSignal{ get; set; }

	[Inject]
	public GameVideoRecordModel videoStateModel { get; set; }

	[Inject]
	public GameDanceData danceData { get; set; }

	[Inject]
	public TallenorRoleControl roleControl { get; set; }

	[Inject]
	public GameRecordStateModel recordStateModel { get; set; }
	
	/// <summary>
	/// Registers for back presses and UI button clicks; OnUnRegister removes both.
	/// </summary>
	protected override void OnRegister()
	{
		base.OnRegister ();
		SubscribeToBackButtonEvent ();
		uiButtonClickSignal.AddListener (OnUIButtonClick);
	}
	
	/// <summary>
	/// Drops UI references, detaches listeners, then unloads unused assets and forces a garbage
	/// collection. The video texture is cleared before videoImage is nulled, because the field is
	/// needed to reach it.
	/// </summary>
	protected override void OnUnRegister()
	{
		// Gold of coins not landed yet when the popup closes is credited now.
		if (uncreditedGold > 0) {
			gldControl.RoleProfileUnit.IncreaseMainRoleCurrency (uncreditedGold, true, string.Empty);
			goldUpdateSignal.Dispatch (uncreditedGold, false);
		}
		scaleParent=null;
		styleBar=null;
		styleScoreText=null;
		styleFlyIcon=null;
		fitnessBar=null;
		fitnessScoreText=null;
		fitnessFlyIcon=null;
		
		danceBar=null;
		danceScoreText=null;
		danceFlyIcon=null;

		videoImage.texture=null;
		videoImage=null;
		
		UnSubscribeFromBackButtonEvent ();
		uiButtonClickSignal.RemoveListener (OnUIButtonClick);

		Resources.UnloadUnusedAssets ();
		GC.Collect ();
		base.OnUnRegister ();
	}
	
	protected override void Start ()
	{
		base.Start ();
		// The score camera takes the main camera's pose, and the panel starts off-screen at y 665
		// so ShowPopup can slide it in to 90.
		scoreCamera.transform.position=Camera.main.transform.position;
		scoreCamera.transform.rotation=Camera.main.transform.rotation;
		scaleParent.transform.localPosition=new Vector3(90,665,0);
		StartCoroutine (ShowPopup());
	}

	private IEnumerator ShowPopup()
	{
		lightEffect.SetActive (false);
		coinUiParent.SetActive (false);
		flyCoinsParent.SetActive (false);
		fansIconParent.SetActive (false);
		flyHeartParent.SetActive (false);
		// EnterDanceTime counts from 1. Subtracting one and clamping at zero turns it into an
		// index, so both 0 and 1 give 0.
		curDanceEndNum=Mathf.Clamp(recordStateModel.EnterDanceTime-1,0,int.MaxValue);
		float pStyleValue=curDanceEndNum<5?globalData.PlayerFTUEDUScore[curDanceEndNum]:globalData.PlayerDUScore;
		styleBar.fillAmount=0;
		styleScoreText.text=string.Format("{0:D}/100",0);
		float pFitnessValue=curDanceEndNum<5?globalData.PlayerFTUEFitnessScore[curDanceEndNum]:globalData.PlayerFitnessScore;
		fitnessBar.fillAmount=0;
		fitnessScoreText.text=string.Format("{0:D}/100",0);
		
		float pDanceValue=curDanceEndNum<5?globalData.PlayerFTUEShowScore[curDanceEndNum]:globalData.PlayerDanceScore;
		danceBar.fillAmount=0;
		danceScoreText.text=string.Format("{0:D}/100",0);
		
		// Each sub-score is out of 100, so the total is at most 300, which is why ShowScoreEffect
		// divides by 300.
		totalScore=pStyleValue+pFitnessValue+pDanceValue;
		// The round's gold (see ShowFlyCointEffect) is owed from here: each coin pays its part as
		// it lands, and OnUnRegister pays what is left when the popup closes early.
		uncreditedGold=Mathf.Max((int)totalScore*2-100,0);
		
		fansText.text=globalData.curRoleInfos.fans.ToString();
		fromFans=globalData.curRoleInfos.fans;
		// For the first five dances fans is set to a table value rather than increased. Later
		// dances add a gain scaled by the total plus ShowFactor times the dance count. For
		// example, BaseFansGain 100, total 150, ShowFactor 2 and EnterDanceTime 6 give 50 + 12 =
		// 62.
		if (curDanceEndNum < 5)
		{
			globalData.curRoleInfos.fans = globalData.PlayerFTUEFans[curDanceEndNum];
			totalFansGained=globalData.PlayerFTUEFansGained[curDanceEndNum];
		}
		else
		{
			totalFansGained=(int)(GameGlobalData.BaseFansGain * (pStyleValue + pFitnessValue + pDanceValue) / 300f) + GameGlobalData.ShowFactor * recordStateModel.EnterDanceTime;
			globalData.curRoleInfos.fans += (int)totalFansGained;
		}

		GameCenterData.Instance.SendLeaderBoard(globalData.curRoleInfos.fans);

		

		// The rank is recomputed from the updated fans before saving, so the saved role info holds
		// both the new fans and the new level.
		globalData.curRoleInfos.level = globalData.GetRoleRank (false);
		globalData.SaveRoleInfos ();
		
		totalScoreBar.fillAmount=0;
		totalScoreText.text="0";
		// Starts the total label at the bottom of its range, matching totalScoreUiPosMin at fill
		// 0.
		totalScoreText.transform.parent.localPosition=Vector3.down*205;

		#region  play video
		string pVideoJson=string.Empty;
		// Uses the most recently recorded video; with an empty list an empty string is passed on.
		if (videoStateModel.PlayerBalletVideoList.Count>0)
		{
			pVideoJson=videoStateModel.PlayerBalletVideoList[videoStateModel.PlayerBalletVideoList.Count-1];
		}
		RectTransform pVideoRect=videoImage.GetComponent<RectTransform>();
		VideoFormatData pVideoFromat=new VideoFormatData();
		pVideoFromat.showUiPopup=false;
		pVideoFromat.videoSize=new Vector2(pVideoRect.GetWidth(),pVideoRect.GetHeight());
		pVideoFromat.isLoop=true;
		pVideoFromat.needMusic=false;
		videoStateModel.curVideoFormat=pVideoFromat;

		videoStateModel.ShowVideoPopup(pVideoJson);

		bool pVideoReady=false;
		Action pReadyEvent=()=>{
			pVideoReady=true;
			videoImage.texture=videoStateModel.videoRenderTexture;
		};
		videoStateModel.videoReadySignal.AddListener(pReadyEvent);
		// Polls once per frame until the ready signal sets the flag. The listener is removed
		// afterwards so later signals no longer reach this popup.
		while(pVideoReady==false)
		{
			yield return new WaitForEndOfFrame();
		}
		TallenorLoadingControl.ShowLoadingUI();
		videoStateModel.videoReadySignal.RemoveListener(pReadyEvent);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		TallenorLoadingControl.HideLoadingUI();
		#endregion
		TallenorAudio.PlaySound("dance/score_sequence",false);
		yield return new WaitForSeconds(1.1f);
		
		// Slides the panel from its starting y of 665 down to 90 over 0.5 s, the same length as
		// the following wait.
		LeanTween.moveLocalY(scaleParent,90,0.5f).setEase(LeanTweenType.easeOutBack);
		yield return new WaitForSeconds(0.5f);

		// The bars fill in the order style, fitness, dance. Each yield waits for the whole effect
		// to finish before the shared fields are repointed.
		curScoreBar=styleBar;
		curScoreText=styleScoreText;
		curScoreValue=pStyleValue;
		curFlyIcon=styleFlyIcon;
		yield return StartCoroutine(ShowScoreEffect());

		curScoreBar=fitnessBar;
		curScoreText=fitnessScoreText;
		curScoreValue=pFitnessValue;
		curFlyIcon=fitnessFlyIcon;
		yield return StartCoroutine(ShowScoreEffect());

		curScoreBar=danceBar;
		curScoreText=danceScoreText;
		curScoreValue=pDanceValue;
		curFlyIcon=danceFlyIcon;
		yield return StartCoroutine(ShowScoreEffect());

		// With the total complete, the stars, the grade and role animation, and the coins and
		// hearts run in parallel. The hearts coroutine ends in HidePopup.
		rotateStarEffect.SetActive(true);
		yield return new WaitForEndOfFrame();
		StartCoroutine(ShowStarsEffect());
		StartCoroutine(ShowPlayerAnimEffect());
		StartCoroutine(StartCoinHeartEffect());
	}

	/// <summary>
	/// Fills the current bar from 0 to its value, flies its icon onto the total label, then tweens
	/// the total from the previous running sum to the new one. The label shows fans, not score: at
	/// running sum f it reads f/totalScore*totalFansGained. With a total of 180 and 60 fans gained,
	/// it reads 20 after a first score of 60.
	/// </summary>
	private IEnumerator ShowScoreEffect()
	{
		float pTempVaule=0;

		LeanTween.value(gameObject,0,curScoreValue,0.5f).setOnUpdate((float f) =>{
			curScoreBar.fillAmount=f/100;
			curScoreText.text=string.Format("{0:D}/100",Mathf.FloorToInt(f));
		});
		yield return new WaitForSeconds(0.5f);
		pTempVaule=0;

		curFlyIcon.SetActive(true);
		LeanTween.move(curFlyIcon,totalScoreText.transform.position,0.5f);
		LeanTween.scale(curFlyIcon,Vector3.zero,0.5f);

		yield return new WaitForSeconds(0.5f);
		curFlyIcon.SetActive(false);
		addScoreParticle.Play();
		pTempVaule=tempTotalScore;
		tempTotalScore+=curScoreValue;
		float pDis=230;
		LeanTween.value(gameObject,pTempVaule,tempTotalScore,0.5f).setOnUpdate((float f) =>{
			// Bar fill follows scoreCurve over 0..300, and the label's y follows the fill: fill 0
			// gives -205 and fill 1 gives 25.
			float pCurveValue=scoreCurve.Evaluate(f/300);
			totalScoreBar.fillAmount=pCurveValue;
			float pFans=f/totalScore*totalFansGained;
			totalScoreText.text=Mathf.FloorToInt(pFans).ToString();
			Vector3 pPos=totalScoreText.transform.parent.localPosition;
			pPos.y=pDis*totalScoreBar.fillAmount+totalScoreUiPosMin;
			totalScoreText.transform.parent.localPosition=pPos;
		});
		yield return new WaitForSeconds(0.5f);
		addScoreParticle.Stop();
	}
	
	private float GetFansGainedByScore(float pScore){
		// Same gain formula as the later-dance branch of ShowPopup, but without the integer
		// truncation.
		return GameGlobalData.BaseFansGain * pScore / 300f + GameGlobalData.ShowFactor * recordStateModel.EnterDanceTime;
	}
	
	/// <summary>
	/// Sends the video close signal and slides the panel back up to 665. Only after that tween ends
	/// does it destroy the object and report DanceResultPopup closed.
	/// </summary>
	private void HidePopup()
	{
		videoStateModel.triggerVideoCloseSignal.Dispatch();
		LeanTween.moveLocalY(scaleParent,665,0.4f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
			Destroy(gameObject);
			popupCloseSignal.Dispatch("DanceResultPopup");
		});
	}
	
	private IEnumerator StartCoinHeartEffect()
	{
		// Hearts and coins start one second after the stars and the grade begin.
		yield return new WaitForSeconds(1f);
		ShowFlyHeartEffect ();
		ShowFlyCointEffect ();
	}

	/// <summary>
	/// Hides every heart child, then flies 3 to 5 of them, because Random.Range's integer upper
	/// bound is exclusive; flyHeartParent needs at least five children. curTotalHeartNum counts the
	/// hearts still in flight.
	/// </summary>
	private void ShowFlyHeartEffect()
	{
		for(int i=0;i<flyHeartParent.transform.childCount;i++){
			flyHeartParent.transform.GetChild(i).gameObject.SetActive(false);
		}
		flyHeartParent.SetActive (true);
		fansIconParent.SetActive (true);
		
		LeanTween.moveLocalY(fansIconParent,235,0.3f).setEase(LeanTweenType.easeOutBack);
		curTotalHeartNum=UnityEngine.Random.Range(3,6);
		int pHeartNum=curTotalHeartNum;
		for(int i=0;i<pHeartNum;i++){
			GameObject pObj=flyHeartParent.transform.GetChild(i).gameObject;
			StartCoroutine(StartFlyHearEffect(pObj));
		}
	}

	/// <summary>
	/// Ensures only the first heart to land starts the fans count-up from fromFans to the saved
	/// value.
	/// </summary>
	private bool fansAdded=false;
	private IEnumerator StartFlyHearEffect(GameObject pHeart)
	{
		// Each heart starts at the total label's height, offset sideways by up to 80. It drops
		// after a random 0.2 to 1 s delay, then flies to the fans icon after another 1 to 1.5 s.
		pHeart.transform.position=new Vector3(pHeart.transform.position.x,totalScoreText.transform.position.y,pHeart.transform.position.z);
		pHeart.transform.localPosition+=Vector3.right*UnityEngine.Random.Range(-80f,80f);
		float pDelayTime=UnityEngine.Random.Range(0.2f,1f);
		yield return new WaitForSeconds(pDelayTime);
		pHeart.SetActive(true);
		float pTweenTime=1.7f;
		LeanTween.moveLocalY(pHeart,0,pTweenTime).setEase(LeanTweenType.easeOutBounce);
		
		yield return new WaitForSeconds(pTweenTime);
		
		Vector3 pTargetPos=fansIconParent.transform.position;
		pDelayTime=UnityEngine.Random.Range(1f,1.5f);
		pTweenTime=1f;
		LeanTween.move(pHeart,pTargetPos,pTweenTime).setDelay(pDelayTime);
		yield return new WaitForSeconds(pTweenTime+pDelayTime);
		if(!fansAdded){
			fansAdded=true;
			int pToFans=globalData.curRoleInfos.fans;
			LeanTween.value(fansIconParent,fromFans,pToFans,1f).setOnUpdate((float f) =>{
				fansText.text=Mathf.FloorToInt(f).ToString();
				
			});
			LeanTween.scale(fansText.gameObject,Vector3.one*1.15f,0.24f).setLoopPingPong().setLoopCount(2);
		}
		pHeart.SetActive(false);
		curTotalHeartNum--;
		// The last heart to land closes the popup. Coins are not waited for; the gold of any coin
		// not landed when the object is destroyed is credited in OnUnRegister.
		if(curTotalHeartNum<1){
			flyHeartParent.SetActive(false);
			
			yield return new WaitForSeconds(1f);
			LeanTween.moveLocalY(fansIconParent,450,0.5f).setEase(LeanTweenType.easeInBack);
			LeanTween.moveLocalY(coinUiParent,450,0.5f).setEase(LeanTweenType.easeInBack);
			yield return new WaitForSeconds(1f);

			HidePopup();
			
		}
	}
	
	private IEnumerator ShowPlayerAnimEffect()
	{
		GameObject pGradeUi;
		// Above 200 picks gradeUis[0], above 130 picks gradeUis[1], otherwise gradeUis[2]. The
		// same 130 threshold below decides between the win and lose animation, each dispatched
		// twice.
		if (totalScore > 200)
		{
			pGradeUi = gradeUis[0];
		}
		else if (totalScore > 130)
		{
			pGradeUi = gradeUis[1];
		}
		else
		{
			pGradeUi = gradeUis[2];
		}
		yield return new WaitForSeconds(0.5f);
		//bigCheer
		TallenorAudio.PlayOnTarget(gameObject,TallenorAudioID.Dance_BigCheer,true);
		pGradeUi.SetActive(true);
		pGradeUi.transform.localScale = Vector3.one*4;
		LeanTween.scale(pGradeUi, Vector3.one, 0.4f).setEase(LeanTweenType.easeOutBack);
		
		// Plays the first particle system found under the grade's parent.
		pGradeUi.transform.parent.GetComponentInChildren<ParticleSystem>().Play();
		
		lightEffect.SetActive(true);
		// Places the light just above the current role.
		lightEffect.transform.position=roleControl.CurRole.transform.position+Vector3.up*0.1f;
		
		if (totalScore > 130)
		{
			//playVictoryScore
			TallenorAudio.PlaySound("9.99",false);
			particleParent.GetComponentInChildren<ParticleSystem>().Play(true);
			lightEffect.transform.GetChild(0).gameObject.SetActive(true);
			lightEffect.transform.GetChild(1).gameObject.SetActive(true);
			danceData.playAnimByStateSignal.Dispatch ("arena_win01");
			yield return new WaitForSeconds (4.1f);
			danceData.playAnimByStateSignal.Dispatch ("arena_win01");
			yield return new WaitForSeconds (4.1f);
			
		}
		else
		{
			TallenorAudio.PlaySound("sound_effect/contest_not_winning",false);
			danceData.playAnimByStateSignal.Dispatch ("arena_lose01");
			yield return new WaitForSeconds (4.73f);
			danceData.playAnimByStateSignal.Dispatch ("arena_lose01");
			yield return new WaitForSeconds (4.73f);
		}
	}
	
	private void ShowFlyCointEffect()
	{
		// Splits the round's gold into coins worth 25, one more coin than the whole 25s, capped at
		// 21. With 260 gold, 260/25+1 gives 11 coins: ten pay 25 and the last pays 10, for 260 in
		// all. Negative gold gives no coins, for example -40/25+1 = 0 in integer division.
		// flyCoinsParent needs as many children as there are coins.
		for(int i=0;i<flyCoinsParent.transform.childCount;i++){
			flyCoinsParent.transform.GetChild(i).gameObject.SetActive(false);
		}
		flyCoinsParent.SetActive (true);
		int pTotalGold=(int)tempTotalScore*2-100;
		int pToValue = gldControl.RoleProfileUnit.MainRoleProfile.Currency.Value + pTotalGold;
		// Reports the balance before any coin of this round is credited.
		GameGLDRoleProfileUnit.SendGoldFlurry("Coins_Earned","dance_score_popup",gldControl.RoleProfileUnit.MainRoleProfile.Currency.Value);
		curTotalCoinNum=Mathf.Clamp(pTotalGold/25+1,0,21);

		coinUiParent.SetActive(true);
		LeanTween.moveLocalY(coinUiParent,235,0.3f).setEase(LeanTweenType.easeOutBack);
		for(int i=0;i<curTotalCoinNum;i++){
			GameObject pObj=flyCoinsParent.transform.GetChild(i).gameObject;
			int pCreaseValue = Mathf.Clamp(pTotalGold, 0, 25);
			pTotalGold -= 25;
			StartCoroutine(StartFlyCointEffect(pObj,pCreaseValue));
		}
	}
	
	/// <summary>
	/// A coin follows the same path as a heart. On landing it credits its value and lowers
	/// uncreditedGold by the same amount, so OnUnRegister does not pay it twice. The coin parent is
	/// hidden after the last coin lands.
	/// </summary>
	private IEnumerator StartFlyCointEffect(GameObject pCoin,int pCreaseValue)
	{
		pCoin.transform.position=new Vector3(pCoin.transform.position.x,totalScoreText.transform.position.y,pCoin.transform.position.z);
		pCoin.transform.localPosition+=Vector3.right*UnityEngine.Random.Range(-80f,80f);
		float pDelayTime=UnityEngine.Random.Range(0.2f,1f);
		yield return new WaitForSeconds(pDelayTime);
		pCoin.SetActive(true);
		float pTweenTime=1.7f;
		LeanTween.moveLocalY(pCoin,0,pTweenTime).setEase(LeanTweenType.easeOutBounce);

		yield return new WaitForSeconds(pTweenTime);

		pDelayTime=UnityEngine.Random.Range(1f,1.5f);
		pTweenTime=1f;
		LeanTween.move(pCoin,coinUiParent.transform.position,pTweenTime).setDelay(pDelayTime);
		yield return new WaitForSeconds(pTweenTime+pDelayTime);

		pCoin.SetActive(false);
		goldUpdateSignal.Dispatch(pCreaseValue,false);
		gldControl.RoleProfileUnit.IncreaseMainRoleCurrency (pCreaseValue, true, string.Empty);
		uncreditedGold -= pCreaseValue;
		curTotalCoinNum--;
		if(curTotalCoinNum<1){
			flyCoinsParent.SetActive(false);
		}
	}
	
	private int curTotalCoinNum;
	private int uncreditedGold;
	private int curTotalHeartNum;
	
	/// <summary>
	/// Uses the grade's 200 and 130 thresholds to give 3, 2 or 1 stars, but the first five dances
	/// take the count from PlayerFTUEStarNum. starUis needs that many entries; each star pops in
	/// from scale 3, half a second apart.
	/// </summary>
	private IEnumerator ShowStarsEffect()
	{
		yield return new WaitForSeconds(0.5f);
		int curStarNum=1;
		if (totalScore > 200)
		{
			curStarNum=3;
		}
		else if (totalScore > 130)
		{
			curStarNum=2;
		}
		else
		{
			curStarNum = 1;
		}
		curStarNum=curDanceEndNum<5?globalData.PlayerFTUEStarNum[curDanceEndNum]:curStarNum;
		for(int i=0;i<curStarNum;i++)
		{
			starUis[i].SetActive(true);
			starUis[i].transform.localScale = Vector3.one * 3;
			LeanTween.scale(starUis[i], Vector3.one,0.5f).setEase(LeanTweenType.easeOutBack);


			starUis[i].transform.parent.GetComponentInChildren<ParticleSystem>().Play();
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// While this is false, HandleBackButtonPress takes the back press without closing the popup.
	/// </summary>
	private bool handleBackEvent=false;
	
	/// <summary>
	/// The close and OK buttons both close the popup the same way; other keys are ignored.
	/// </summary>
	private void OnUIButtonClick(TallenorUINormalButton button){
		switch (button.ButtonKey) {
		case "DanceResultClose":
			HidePopup();
			break;

		case "DanceResultOK":
			HidePopup();
			break;
		}
	}
	
	public void SubscribeToBackButtonEvent()
	{
		backService.AddListener(this);
	}
	
	public void UnSubscribeFromBackButtonEvent()
	{
		backService.RemoveListener(this);
	}
	
	/// <summary>
	/// Returns true in every case, so the press counts as handled whether or not the popup closes.
	/// </summary>
	public bool HandleBackButtonPress()
	{
		if(!handleBackEvent){
			return true;
		}
		HidePopup();
		return true;
	}
}
/// <summary>
/// Plain data holder: a lock flag, a move group defaulting to Banister and a local position
/// defaulting to zero.
/// </summary>
public class ReleateSelectSkillItem{
	public bool isLock;
	public Game.DanceMoveGroup moveGroup=Game.DanceMoveGroup.Banister;
	public Vector3 localPos=Vector3.zero;
}
