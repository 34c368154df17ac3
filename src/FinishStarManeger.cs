/*
 * Runs the end-of-scene reward for the current role. Start picks the skill bar that the scene
 * feeds, raises that skill level and the general star count, and saves the result before any
 * animation plays. The calls in Start must stay in order, because each step reads fields set by
 * the earlier ones: the bars show the old values first, curLevel and lastLevel are read, the
 * difficulty factor is set, then the gain is applied and written back. PlayEffect then flies the
 * stars into their panels and tweens the bars to the new values. If the level's integer part rose
 * and the first-level-up key is not yet recorded, it shows a tip and waits for a guide talk. Last,
 * it marks style missions done, dispatches the finished signal and destroys rootParent.
 */
using System.Collections;
using System.Collections.Generic;
using Game;
using ZenmeNia;
using TabTale;
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.UI;

public class FinishStarManeger : GameView
{
    /// <summary>
    /// When false, the general star count is not shown, raised or animated, and only the skill star
    /// flies.
    /// </summary>
    public bool needFlyStar = true;

    /// <summary>
    /// Close destroys this object; Start falls back to this view's own GameObject.
    /// </summary>
    public GameObject rootParent;

    public Image flySkillStar;
    public Image flyStar;

    /// <summary>
    /// Init picks one of the three skill targets as EndPosition by scene; StarEndPos is where
    /// flyStar lands.
    /// </summary>
    public Transform StyleEndPos;
    public Transform FitnessEndPos;
    public Transform DanceEndPos;
    public Transform StarEndPos;

    /// <summary>
    /// Each fill shows the fractional part of its skill level, and the matching text shows the
    /// integer part.
    /// </summary>
    public Image styleFillImage;
    public Image fitnessFillImage;
    public Image danceFillImage;

    public Text styleLvText;
    public Text fitnessLvText;
    public Text danceLvText;

    /// <summary>
    /// maxProgress and minProgress bound the per-finish level gain before the difficulty factor is
    /// applied.
    /// </summary>
    private float maxProgress = 0.5f;

    private float minProgress = 0.15f;

    /// <summary>
    /// Stays 1 when GymHardLevel is outside 0 to 3, because the default case leaves it unchanged.
    /// </summary>
    private float difficultyFactor = 1;


	[Inject]
	public GameGlobalData gameData
	{
		get;
		set;
	}

	#region first level up
	[Inject]
	public ProcessBarFinishedSignal m_FinishedSingal
	{
		get;
		set;
	}

	[Inject]
	public GameRecordStateModel recordStateModel
	{
		get;
		set;
	}

	[Inject]
	public TallenorStoreControl storeCtrl
	{
		get;
		set;
	}

	/// <summary>
	/// Once this key is recorded, the first-level-up tip and guide talk are never shown again.
	/// </summary>
	private string DBKey = "firstlevelup";
	private bool isFirstLevelup = true;
	#endregion


    private Transform EndPosition;

    private GameRoleDB roleDB;

    private Image curFillImage;
    private Text curText;

    /// <summary>
    /// Levels are floats: the integer part is the shown level and the fraction is the bar fill.
    /// lastLevel keeps the value from before the gain so CheckLevelUp can compare floors.
    /// </summary>
    private float curLevel;
    private float lastLevel;

    private float addProgress;
    /// <summary>
    /// Seconds the bar tween takes: twice the gain before the difficulty factor. The level-up path
    /// spends part of it on filling the old bar.
    /// </summary>
    private float levelDuration;

    private int curStar;

    [SerializeField]
    private Transform skillPanelParent;
    [SerializeField]
    private Transform starPanelParent;

    //star count text
    [SerializeField]
    private Text m_StarText;

    //star count fill
    [SerializeField]
    private Image m_StarFillImage;

    [SerializeField]
    private GameObject m_FirstLevelupTip;

    protected override void Start()
    {
        base.Start();

        if (rootParent == null)
        {
            rootParent = gameObject;
        }

		// Every later step reads and writes this role record.
		roleDB = gameData.roleInfos (gameData.curRole);

        Init();

        CheckLevelStatus();

        GetCurLevel();

        InitDifficultyFactor();

        SetAddProcess();
        SetCurLevel();

		/// first levelup
		if (recordStateModel.HasKey(DBKey)) {
			this.isFirstLevelup = false;
		} 
		StartCoroutine (PlayEffect());
    }

    private void Init()
    {
        // Clinic shares the fitness target, sprite and bar with GYM.
        switch (gameData.CurSceneID)
        {
            case TallenorSceneID.Dressup:
            case TallenorSceneID.Makeup:
            case TallenorSceneID.NailSalon:
            case TallenorSceneID.Spa:
            case TallenorSceneID.Hairsalon:
                EndPosition = StyleEndPos;
                TallenorSprite.SetSprite(flySkillStar, "skills_dressup", false);
                curFillImage = styleFillImage;
                curText = styleLvText;
                break;
            case TallenorSceneID.GYM:
                EndPosition = FitnessEndPos;
                TallenorSprite.SetSprite(flySkillStar, "skills_training", false);
                curFillImage = fitnessFillImage;
                curText = fitnessLvText;
                break;
            case TallenorSceneID.Dance:
                EndPosition = DanceEndPos;
                TallenorSprite.SetSprite(flySkillStar, "skills_arena", false);
                curFillImage = danceFillImage;
                curText = danceLvText;
                break;
            case TallenorSceneID.Clinic:
                EndPosition = FitnessEndPos;
                TallenorSprite.SetSprite(flySkillStar, "skills_training", false);
                curFillImage = fitnessFillImage;
                curText = fitnessLvText;
                break;
        }
    }

    private void CheckLevelStatus()
    {
        // Example: stylelevel 2.35 gives the label "LV.2" and a fill of about 0.35.
        float lv = Mathf.Floor(roleDB.stylelevel);
        float process = roleDB.stylelevel - lv;
        styleFillImage.fillAmount = process;
        styleLvText.text = "LV." + lv.ToString();

        lv = Mathf.Floor(roleDB.fitnesslevel);
        process = roleDB.fitnesslevel - lv;
        fitnessLvText.text = "LV." + lv.ToString();
        fitnessFillImage.fillAmount = process;

        lv = Mathf.Floor(roleDB.dancelevel);
        process = roleDB.dancelevel - lv;
        danceLvText.text = "LV." + lv.ToString();
        danceFillImage.fillAmount = process;

        ///star
        if (needFlyStar) {
            // Buying Dancepack makes the display start at the maximum star count.
            curStar = roleDB.curStarNum;
            if (storeCtrl.IsPurchased (TallenorStoreID.Dancepack)) {
                curStar = gameData.getMaxStar;
            }
            m_StarText.text = string.Format ("{0}/{1}", curStar, gameData.getMaxStar);
            // Multiplying by 1.0f forces float division, so 2 of 3 gives about 0.667 rather than
            // 0.
            m_StarFillImage.fillAmount = (curStar * 1.0f / gameData.getMaxStar);
        }
    }

    private void GetCurLevel()
    {
        // This scene-to-skill mapping must match SetCurLevel, or the gain would be read from one
        // skill and written to another.
        switch (gameData.CurSceneID)
        {
            case TallenorSceneID.Dressup:
            case TallenorSceneID.Makeup:
            case TallenorSceneID.NailSalon:
            case TallenorSceneID.Spa:
            case TallenorSceneID.Hairsalon:
                curLevel = roleDB.stylelevel;
                break;
            case TallenorSceneID.GYM:
            case TallenorSceneID.Clinic:
                curLevel = roleDB.fitnesslevel;
                break;
            case TallenorSceneID.Dance:
                curLevel = roleDB.dancelevel;
                break;
        }
        lastLevel = curLevel;
    }

    private void SetCurLevel()
    {
        switch (gameData.CurSceneID)
        {
            case TallenorSceneID.Dressup:
            case TallenorSceneID.Makeup:
            case TallenorSceneID.NailSalon:
            case TallenorSceneID.Spa:
            case TallenorSceneID.Hairsalon:
                roleDB.stylelevel = curLevel;
                break;
            case TallenorSceneID.GYM:
            case TallenorSceneID.Clinic:
                roleDB.fitnesslevel = curLevel;
                break;
            case TallenorSceneID.Dance:
                roleDB.dancelevel = curLevel;
                break;
        }
        // This also saves curStarNum, because SetAddProcess runs earlier in Start.
        SaveSkillValue();
    }

    private void SetAddProcess()
    {
		float lv = Mathf.Floor (curLevel);
		// Example: at level 3, effect = 0.5 - 2 * 0.05 = 0.4; at normal difficulty curLevel rises
		// by 0.4 and the bar animates for 0.8 s. From level 8 the clamp keeps the gain at 0.15
		// and the animation at 0.3 s.
		float effect = Mathf.Clamp(maxProgress - (lv - 1) * 0.05f, minProgress, maxProgress);
        // Difficulty scales only the gain, not levelDuration. At level 3 on hard (1.5) the gain is
        // 0.6, but the bar still animates for 0.8 s.
        curLevel += effect * difficultyFactor;
        levelDuration = effect * 2;
		// When the count is already at the maximum, the clamp leaves curStar equal to laststar, so
		// the events below are not logged again.
		int laststar = curStar;
        ///star
        if (needFlyStar) {
            curStar++;
            if (curStar > gameData.getMaxStar) {
                curStar = gameData.getMaxStar;
            }
            roleDB.curStarNum = curStar;
			// This is called on every finish, even when the clamp kept the count unchanged.
			roleDB.AddSceneStar (gameData.CurSceneID);
            // Only for players without Dancepack, with a maximum of 3 stars and a real increase.
            // For example, going from 1 to 2 logs "2_of_3", and reaching 3 also logs the unlock
            // event.
            if (!TallenorStoreControl.Instance.IsPurchased(TallenorStoreID.Dancepack) && gameData.getMaxStar == 3 && laststar != curStar) {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add("Progress",string.Format("{0}_of_{1}",curStar,gameData.getMaxStar));
                TallenorFlurry.LogEvent("Main_Scene_Unlock_Progress",dic);
                if (curStar == gameData.getMaxStar) {
                    TallenorFlurry.LogEvent ("Main_Scene_Unlocked");
                }
            }
        }
    }

    private void InitDifficultyFactor()
    {
        switch(gameData.GymHardLevel)
        {
            case 1:
                difficultyFactor = 0.5f;
                break;
            case 2:
                difficultyFactor = 1;
                break;
            case 3:
                difficultyFactor = 1.5f;
                break;
            case 0:
            	difficultyFactor = 1;
            	break;
            default:
            	break;
        }
    }

    /// <summary>
    /// Keep the waits in step with the tween durations they follow. Each yield lets the matching
    /// tween finish before the next stage starts.
    /// </summary>
    public IEnumerator PlayEffect()
    {
        if(needFlyStar)
        {
            CCAction.MoveLocalY(flyStar.gameObject, 0.0f, 2f, LeanTweenType.easeOutBounce);
            CCAction.MoveLocalX(flyStar.gameObject, 30f, 2f, LeanTweenType.linear);
            CCAction.RotateToZ(flyStar.gameObject, 180, 1, LeanTweenType.linear);
        }

        CCAction.MoveLocalY(flySkillStar.gameObject, 0.0f, 2f, LeanTweenType.easeOutBounce);
        CCAction.RotateToZ(flySkillStar.gameObject, 180, 1, LeanTweenType.linear);

        // The first rotation to 180 takes 1 s; the second half-turn to 360 starts after it.
        yield return new WaitForSeconds(1.0f);

        CCAction.RotateToZ(flyStar.gameObject, 360, 1, LeanTweenType.linear);
        CCAction.RotateToZ(flySkillStar.gameObject, 360, 1, LeanTweenType.linear);
        TallenorAudio.PlaySound(TallenorAudioID.Coins_Drop);

        yield return new WaitForSeconds(1.1f);

        ///star
        if(needFlyStar)
        {
            // The star panel is moved before the star flies to StarEndPos, and it is moved back to
            // -130 near the end.
            CCAction.MoveLocalX(starPanelParent.gameObject, 140f, 0.5f, LeanTweenType.linear);
            yield return new WaitForSeconds(0.5f);

            // Linear X with ease-in Y makes the flight curve rather than follow a straight line.
            CCAction.MoveX(flyStar.gameObject, StarEndPos.position.x, 0.8f, LeanTweenType.linear);
            CCAction.MoveY(flyStar.gameObject, StarEndPos.position.y, 0.8f, LeanTweenType.easeInQuad);
            CCAction.ScaleTo(flyStar.gameObject, Vector3.one * 0.8f, 0.8f, LeanTweenType.linear);

            yield return new WaitForSeconds(0.8f);

            TallenorLoad.InstantiateOrCreate("Particle_Star_SkillProcessBar", StarEndPos);
            flyStar.gameObject.SetActive(false);
            TallenorAudio.PlaySound(TallenorAudioID.Button_click_stars);
            // A pulse to 1.2 and back, 0.2 s each, which the 0.4 s wait below covers.
            LeanTween.scale(StarEndPos.gameObject, Vector3.one * 1.2f, 0.2f).setOnComplete(()=>{
                LeanTween.scale(StarEndPos.gameObject, Vector3.one, 0.2f);
            });

            yield return new WaitForSeconds(0.4f);

            // The text and fill change only after the star lands. The fill tweens from the old
            // fraction set in CheckLevelStatus.
            m_StarText.text = string.Format("{0}/{1}", curStar, gameData.getMaxStar);
            float ftStarProcess = curStar * 1.0f / gameData.getMaxStar;

            LeanTween.value(m_StarFillImage.gameObject, (percent) =>
            {
                // Clamped so that any tween value above 1 cannot overfill the bar.
                if (percent > 1) {
                    percent = 1;
                }
                m_StarFillImage.fillAmount = percent;
            }, m_StarFillImage.fillAmount, ftStarProcess, 0.4f);

            yield return new WaitForSeconds(0.4f);
        }
        

        /// skill star
        CCAction.MoveLocalX(skillPanelParent.gameObject, 140f, 0.2f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.2f);

        CCAction.MoveX(flySkillStar.gameObject, EndPosition.position.x, 0.8f, LeanTweenType.easeInQuad);
        CCAction.MoveY(flySkillStar.gameObject, EndPosition.position.y, 0.8f, LeanTweenType.easeInQuad);
        CCAction.ScaleTo(flySkillStar.gameObject, Vector3.one * 0.8f, 0.8f, LeanTweenType.linear);

        yield return new WaitForSeconds(0.8f);

        TallenorLoad.InstantiateOrCreate("Particle_Star_SkillProcessBar", EndPosition);
        TallenorAudio.PlaySound(TallenorAudioID.Button_click_skills);
        LeanTween.scale(EndPosition.gameObject, Vector3.one * 1.2f, 0.2f).setOnComplete(()=>{
            LeanTween.scale(EndPosition.gameObject, Vector3.one, 0.2f);
        });
        flySkillStar.gameObject.SetActive(false);

        // The gain is at most 0.75 (0.5 × 1.5), so at most one level boundary is crossed, and two
        // tween stages are enough. Example: lastLevel 2.8 at normal difficulty gains 0.45, giving
        // 3.25 and levelDuration 0.9. The bar fills 0.8 to 1 in 0.4 s, resets to 0 with "LV.3",
        // then fills to 0.25 in the remaining 0.5 s.
        if (CheckLevelUp())
        {
            float tempLastProcess = lastLevel - Mathf.Floor(lastLevel);
            float temptime = (1 - tempLastProcess) * 2;
            LeanTween.value(curFillImage.gameObject, (percent) =>
            {
                if (percent > 1) {
                    percent = 1;
                }
                curFillImage.fillAmount = percent;
            }, curFillImage.fillAmount, 1, temptime).setOnComplete(()=>{
                curFillImage.fillAmount = 0;
                levelDuration -= temptime;
                curText.text = string.Format("LV.{0}",Mathf.Floor(curLevel).ToString());
                float process = curLevel - Mathf.Floor(curLevel);
                LeanTween.value(curFillImage.gameObject, (percent) =>
                {
                    if (percent > 1) {
                        percent = 1;
                    }
                    curFillImage.fillAmount = percent;
                }, curFillImage.fillAmount, process, levelDuration);
            });
        }
        else
        {
            // With no level-up, the bar tweens directly from the old fraction to the new one.
            float tLevelProcess = curLevel - Mathf.Floor(curLevel);
            LeanTween.value(curFillImage.gameObject, (percent) =>
            {
                if (percent > 1) {
                    percent = 1;
                }
                curFillImage.fillAmount = percent;
            }, curFillImage.fillAmount, tLevelProcess, levelDuration);
        }

        // This wait reads levelDuration before the level-up callback reduces it.
        yield return new WaitForSeconds(levelDuration);

		yield return new WaitForSeconds(0.5f);
		if (this.isFirstLevelup && CheckLevelUp ()) {
			// The key is recorded before the talk plays, so the tip appears once even if the talk
			// never finishes.
			this.recordStateModel.SetData (this.DBKey, 1);
			this.isFirstLevelup = false;
			m_FirstLevelupTip.SetActive (true);
			TalkGuideControl tTalkGuideControl = TalkGuideControl.Create ();
			bool tFinished = false;
			tTalkGuideControl.onFinished = ()=> {
				tFinished = true;
			};
			tTalkGuideControl.PlayTalk ("guide_first_levelup");
			// This polls each frame until the talk's onFinished callback sets the flag.
			while (!tFinished) {
				yield return new WaitForEndOfFrame();
			}

			m_FirstLevelupTip.SetActive (false);
		}
        // Both panels move to local X -130, and the 0.5 s wait lets this 0.4 s move finish.
        CCAction.MoveLocalX(starPanelParent.gameObject, -130f, 0.4f, LeanTweenType.linear);
        CCAction.MoveLocalX(skillPanelParent.gameObject, -130f, 0.4f, LeanTweenType.linear);
        yield return new WaitForSeconds(0.5f);
		SetSceneFinishedData();

		// This is dispatched before Close destroys rootParent.
		m_FinishedSingal.Dispatch ();
		TallenorAudio.PlaySound(TallenorAudioID.Dance_CoinsBling);
		Close ();



    }

	private bool CheckLevelUp()
    {
		float lv = Mathf.Floor (curLevel);
		float lastlv = Mathf.Floor (lastLevel);
		// True only when the integer part rose, for example from 2.8 to 3.25. A rise from 2.1 to
		// 2.6 does not count.
		if (lv > lastlv) {
			return true;
		}
        return false;
    }

    private void SaveSkillValue()
    {
        gameData.SaveRoleInfos();
    }

    public void Close()
    {
        Object.Destroy(rootParent);
    }

  	private void SetSceneFinishedData()
  	{
  		// Only style scenes set this flag; GYM, Dance and Clinic leave it unchanged.
  		if (gameData.CurSceneID == TallenorSceneID.Dressup ||
			gameData.CurSceneID == TallenorSceneID.Makeup ||
			gameData.CurSceneID == TallenorSceneID.Hairsalon ||
			gameData.CurSceneID == TallenorSceneID.NailSalon ||
			gameData.CurSceneID == TallenorSceneID.Spa ) 
  		{
			gameData.DuMessionCompleted = true;
  		}
	}

}
