/*
 * Builds the timeline for one of five dance routes and gives it to the callers that run playback
 * and skill selection. On Start, curRouteIndex picks one Init method. That method sets the route's
 * frame count and camera and UI positions, then fills an End note, the DanceAnim, ScaleTime and
 * PlayAnim notes, and the ordered skill slots. Every timing is stored as a fraction of that
 * route's totalFrame. Each PlayAnim note carries a danceMoveIndex that is the position of a slot
 * in selectSkillsList, and in all five routes that slot's moveGroup equals the moveGroup of the
 * notes with its index. SetSelectSkillToRoute writes a chosen skill's animation names into those
 * notes in place, GetRouteEventsByIndex returns fresh copies instead, and ShowOrHidePath draws a
 * sampled curve through the children of pathParentTrans.
 */
using System.Collections.Generic;
using UnityEngine;
using Game;
using ZenmeNia;
using System.Linq;
/// <summary>
/// The route data is filled once, in Start. Every accessor below reads whichever route was chosen
/// then. Calls made before Start see only the field initializers: empty note lists, a totalFrame of
/// 100, and whatever selectSkillsList already holds.
/// </summary>
public class DanceRouteManager : TabTale.GameView
{
    /// <summary>
    /// 舞蹈动作数量初始化
    /// </summary>
    public List<ReleateSelectSkillItem> selectSkillsList;
    /// <summary>
    /// Counts the skill slots of the chosen route. That is 8 for routes 0 to 3 and 10 for route 4,
    /// one per danceMoveIndex used by that route's PlayAnim notes.
    /// </summary>
    public int totalMoveNum { get { return selectSkillsList.Count; } }

    /// <summary>
    /// This is the one End note of the route, and each Init method replaces it with a new object.
    /// Its startPercent is a frame divided by the route length; in route 0 that is 420 / 967 ≈
    /// 0.434.
    /// </summary>
    public RouteEventNote preEndNote;

    /// <summary>
    /// Holds the PlayAnim notes in timeline order, and each Init method replaces the list. Notes
    /// that share a danceMoveIndex belong to one skill slot. Every Banister slot has exactly two
    /// back-to-back notes, the second starting on the frame where the first ends (134→192, then
    /// 192→222 in route 0). Every other slot has a single note.
    /// </summary>
    public List<RouteEventNote> animEventNote = new List<RouteEventNote>();
    /// <summary>
    /// Holds the ScaleTime notes, which stop time with timeScale 0 at a point on the route. In
    /// these notes endPercent holds the same number as totalTime, 0.3 or 0.5, not a frame fraction.
    /// A danceMoveIndex of 2 always comes with 0.5 and a timeStay of 0, while indexes 0 and 1 come
    /// with 0.3 and a timeStay of 4.
    /// </summary>
    public List<RouteEventNote> timeEventNote = new List<RouteEventNote>();
    /// <summary>
    /// Holds the DanceAnim notes. Unlike the other two lists, no Init method reassigns this one:
    /// they only append, so any entries already in it stay in front of the new ones. Only routes 0
    /// to 2 give their last entry a named state ("arena_dance04").
    /// </summary>
    public List<RouteEventNote> danceEventNote = new List<RouteEventNote>();
    /// <summary>
    /// All five routes set the same camPos and camEulr values; only startUiPos and endUiPos differ
    /// from route to route.
    /// </summary>
    public Vector3 camPos { get; set; }
    public Vector3 camEulr { get; set; }
    public Vector3 startUiPos { get; set; }
    public Vector3 endUiPos { get; set; }
    /// <summary>
    /// Start reads this once to choose the route. Values 0 to 4 each run one Init method; any other
    /// value falls to the empty default case, so every list, note and position keeps its initial
    /// state.
    /// </summary>
    public int curRouteIndex;
    /// <summary>
    /// Nothing in this class reads either controller. OnUnRegister sets both to null.
    /// </summary>
    public RuntimeAnimatorController curRouteAnim;
    public RuntimeAnimatorController curCamAnim;
    /// <summary>
    /// ShowOrHidePath reads this transform's children in sibling order and uses their world
    /// positions as the control points of the drawn curve.
    /// </summary>
    public Transform pathParentTrans;
    /// <summary>
    /// Inside this class the array is touched only in OnUnRegister, which empties each slot but
    /// keeps the array itself.
    /// </summary>
    public GameObject[] bulletPointParents;

    #region 动画播放关键帧
    /// <summary>
    /// Each Init method overwrites this default before computing any fraction. Every startPercent
    /// and endPercent is a frame number divided by this value, and totalTime multiplies the
    /// fraction back by it.
    /// </summary>
    private float totalFrame = 100;
    /// <summary>
    /// Every route sets 30 here. Each PlayAnim note's totalTime divides its span in frames by this
    /// value to get seconds.
    /// </summary>
    private float frameRate = 30;
    #endregion
    protected override void OnRegister()
    {
        base.OnRegister();
    }

    /// <summary>
    /// Drops the references to scene objects and animator controllers before the base teardown
    /// runs. The note lists and selectSkillsList are left as they are.
    /// </summary>
    protected override void OnUnRegister()
    {
        pathParentTrans = null;
        // Sets each element to null in place; the array keeps its length, so later code indexing
        // it sees null entries, not a shorter array.
        for (int i = 0; i < bulletPointParents.Length; i++)
        {
            bulletPointParents[i] = null;
        }
        curRouteAnim = null;
        curCamAnim = null;
        base.OnUnRegister();
    }
    protected override void Start()
    {
        base.Start();

        // Each case fills the data of one route. Inside every Init method totalFrame is assigned
        // first, because all the fractions computed after it divide by the value it holds at that
        // moment.
        switch (curRouteIndex)
        {
            case 0:
                InitFirstRouteEvents();
                break;
            case 1:
                InitSecondRouteEvents();
                break;
            case 2:
                InitThirdRouteEvents();
                break;
            case 3:
                InitForthRouteEvents();
                break;
            case 4:
                InitFifthRouteEvents();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 第一小关步骤
    /// </summary>
    private void InitFirstRouteEvents()
    {
        // This must be assigned before any frame / totalFrame below. With the default of 100 still
        // in place, each fraction would come out 967 / 100 = 9.67 times too large, and most would
        // exceed 1.
        totalFrame = 967;
        frameRate = 30;
        //相机座位置
        camPos = new Vector3(-26.3f, 62.1f, 68.6f);
        // Euler angles in degrees, paired with camPos; the same pair is repeated in every route.
        camEulr = new Vector3(42.91707f, 169.3358f, 0);
        //界面位置
        startUiPos = new Vector3(-223, 242, 0);
        // startUiPos and endUiPos hold z 0, like every localPos in the slot list below.
        endUiPos = new Vector3(33, 109, 0);
        // A fresh list for each call, so ScaleTime notes from an earlier Init call do not carry
        // over. danceEventNote gets no such reset.
        timeEventNote = new List<RouteEventNote>();
        //任务完成或失败
        preEndNote = new RouteEventNote();
        preEndNote.eventType = RouteEventType.End;
        // totalFrame is a float, so the integer 420 is promoted and the division gives 420 / 967 ≈
        // 0.434 instead of truncating to 0. The same holds for every fraction in this class.
        preEndNote.startPercent = 420 / totalFrame;
        //舞蹈/休闲动画
        RouteEventNote anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        // The first DanceAnim fraction is 456 / 967 ≈ 0.472, which comes after the End note at
        // 0.434 in this route.
        anim.startPercent = 456 / totalFrame;
        anim.animState = string.Empty;
        // Appended to whatever danceEventNote already holds, because this method never reassigns
        // that list.
        danceEventNote.Add(anim);
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        anim.startPercent = 913 / totalFrame;
        anim.animState = "arena_dance04";
        danceEventNote.Add(anim);

        //动画切换UI
        anim = new RouteEventNote();
        // Stops time at frame 285, which is 285 / 967 ≈ 0.295 of the route, partway through slot
        // 2's Barrier note (267 to 315).
        anim.eventType = RouteEventType.ScaleTime;
        anim.startPercent = 285 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.3f;//连击字tween时间
        anim.endPercent = 0.3f;//时间停止时间
        anim.timeStay = 4f;//显示UI时间
        // In ScaleTime notes this index follows the 0.3 / 4 and 0.5 / 0 pattern described at
        // timeEventNote; nothing in this class looks it up in selectSkillsList.
        anim.danceMoveIndex = 0;//障碍
        timeEventNote.Add(anim);
        //1拉条
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        // The second stop, at 590 / 967 ≈ 0.610, falls inside slot 4's Jump note (553 to 626).
        anim.startPercent = 590 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.3f;//连击字tween时间
        anim.endPercent = 0.3f;//时间停止时间
        anim.timeStay = 4f;//显示UI时间
        anim.danceMoveIndex = 1;//障碍
        timeEventNote.Add(anim);
        //2二段跳
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        // The last stop, at 855 / 967 ≈ 0.884, is shorter (0.5) and has a timeStay of 0, unlike
        // the two stops before it.
        anim.startPercent = 855 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.5f;//连击字tween时间
        anim.endPercent = 0.5f;//时间停止时间
        anim.timeStay = 0;//显示UI时间
        anim.danceMoveIndex = 2;//三段跳1
        timeEventNote.Add(anim);

        //其它动画

        animEventNote = new List<RouteEventNote>();
        #region 一段:跳,环,环(2),栏(3)
        //1,向前跳
        anim = new RouteEventNote();
        // Every PlayAnim note below follows this template: moveGroup, start and end fractions,
        // totalTime in seconds, an empty animState, and its slot index.
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 61 / totalFrame;
        anim.endPercent = 134 / totalFrame;
        // Multiplying by totalFrame turns the fractions back into frames and dividing by frameRate
        // turns frames into seconds: (134 − 61) / 30 = 73 / 30 ≈ 2.43 s.
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        // Left empty here. SetSelectSkillToRoute fills it later from the skill chosen for this
        // note's danceMoveIndex.
        anim.animState = string.Empty;
        // Binds this note to selectSkillsList[0], which is also a Jump slot, so the skill chosen
        // there supplies this note's animation.
        anim.danceMoveIndex = 0;//选择技能入口
        // Notes without this assignment keep whatever RouteEventNote gives sceneEffects by
        // default. GetRouteEventsByIndex does not copy this field into its results.
        anim.sceneEffects = new int[] { 0 };
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        // This is the first of slot 1's two Banister notes, and the second starts on frame 192
        // where this one ends. SetSelectSkillToRoute gives them the skill's first and second
        // animation names in this order.
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 134 / totalFrame;
        anim.endPercent = 192 / totalFrame;
        // (192 − 134) / 30 = 58 / 30 ≈ 1.93 s for the first half of the Banister pair.
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 1;
        anim.sceneEffects = new int[] { 3 };
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 192 / totalFrame;
        anim.endPercent = 222 / totalFrame;
        // The second half of a Banister pair lasts 30 frames here, so totalTime is 30 / 30 = 1 s.
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 1;
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Barrier;
        // The Barrier note starts at frame 267, 45 frames after the Banister pair ends at 222, so
        // the timeline has gaps where no PlayAnim note is active.
        anim.startPercent = 267 / totalFrame;
        anim.endPercent = 315 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 2;
        animEventNote.Add(anim);

        #endregion

        #region 二段:栏(3),栏(3),跳,转(5)
        //栏
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        // Slot 3 repeats the Banister pattern: 344 to 402, then 402 to 432 with the same
        // danceMoveIndex.
        anim.startPercent = 344 / totalFrame;
        anim.endPercent = 402 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 3;
        animEventNote.Add(anim);

        //栏
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 402 / totalFrame;
        anim.endPercent = 432 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 3;
        animEventNote.Add(anim);


        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        // This Jump note lasts 73 frames (553 to 626), the same span as every Jump note in all
        // five routes, so each takes 73 / 30 ≈ 2.43 s.
        anim.startPercent = 553 / totalFrame;
        anim.endPercent = 626 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 4;
        anim.sceneEffects = new int[] { 5 };
        animEventNote.Add(anim);


        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Step;
        // Step slots have one 50-frame note, so the note lasts 50 / 30 ≈ 1.67 s.
        anim.startPercent = 689 / totalFrame;
        anim.endPercent = 739 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 5;
        animEventNote.Add(anim);


        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 756 / totalFrame;
        anim.endPercent = 813 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 6;
        anim.sceneEffects = new int[] { 6 };
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        // It ends at frame 843, three frames after the next note (slot 7) starts at 840, so the
        // two spans overlap briefly.
        anim.startPercent = 813 / totalFrame;
        anim.endPercent = 843 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 6;
        animEventNote.Add(anim);


        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Barrier;
        // This Barrier note for slot 7 ends at frame 890, before the final DanceAnim note at 913.
        anim.startPercent = 840 / totalFrame;
        anim.endPercent = 890 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 7;
        animEventNote.Add(anim);

        #endregion

        // Slot i of this list has the same moveGroup as the notes with danceMoveIndex i above.
        // That gives eight slots, for indexes 0 to 7, and totalMoveNum returns 8.
        selectSkillsList = new List<ReleateSelectSkillItem>();
        ReleateSelectSkillItem item = null;
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        // localPos is a per-slot position with z 0; this class only stores it, and callers read it
        // through GetReleateSelectSkill.
        item.localPos = new Vector3(-351, 168, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(-424, 27, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Barrier;
        item.localPos = new Vector3(-269, 10, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(-124, 17, 0);
        // The first three slots never set isLock and keep whatever the item type defaults to. From
        // the fourth slot on it is set explicitly: false here and true for the later slots.
        item.isLock = false;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-119, -180, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Step;
        item.localPos = new Vector3(-62, -58, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(31, -6, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Barrier;
        item.localPos = new Vector3(95, 74, 0);
        item.isLock = true;
        selectSkillsList.Add(item);
    }

    /// <summary>
    /// 第二小关步骤
    /// </summary>
    private void InitSecondRouteEvents()
    {
        //总帧数
        totalFrame = 1091;
        // This route runs 1091 frames at 30 per second, about 36.4 s, so each fraction below
        // divides by 1091.
        frameRate = 30;
        //相机座位置
        camPos = new Vector3(-26.3f, 62.1f, 68.6f);
        camEulr = new Vector3(42.91707f, 169.3358f, 0);
        //界面位置
        startUiPos = new Vector3(-291.9f, 170.3f, 0);
        endUiPos = new Vector3(-241, -118.6f, 0);
        timeEventNote = new List<RouteEventNote>();
        //任务完成或失败
        preEndNote = new RouteEventNote();
        preEndNote.eventType = RouteEventType.End;
        // 620 / 1091 ≈ 0.568 of the route.
        preEndNote.startPercent = 620 / totalFrame;
        //舞蹈/休闲动画
        RouteEventNote anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        // At 310 / 1091 ≈ 0.284, this DanceAnim note comes before the End note, unlike in route 0.
        anim.startPercent = 310 / totalFrame;
        anim.animState = string.Empty;
        danceEventNote.Add(anim);
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        anim.startPercent = 1040 / totalFrame;
        anim.animState = "arena_dance04";
        danceEventNote.Add(anim);

        //停止
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        // Stops time at 550 / 1091 ≈ 0.504, inside slot 3's Jump note (520 to 593).
        anim.startPercent = 550 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.3f;//连击字tween时间
        anim.endPercent = 0.3f;//时间停止时间
        anim.timeStay = 4f;
        anim.danceMoveIndex = 0;
        timeEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        anim.startPercent = 743 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.3f;//连击字tween时间
        anim.endPercent = 0.3f;//时间停止时间
        anim.timeStay = 4f;
        anim.danceMoveIndex = 1;
        timeEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        // The third stop, at 994 / 1091 ≈ 0.911, uses the 0.5 / 0 pattern that goes with
        // danceMoveIndex 2.
        anim.startPercent = 994 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.5f;//连击字tween时间
        anim.endPercent = 0.5f;//时间停止时间
        anim.timeStay = 0;//显示UI时间
        anim.danceMoveIndex = 2;//三段跳1
        timeEventNote.Add(anim);

        #region 一段:栏(3),跳,跳
        animEventNote = new List<RouteEventNote>();
        //1,栏
        anim = new RouteEventNote();
        // In this route slot 0 is a Banister pair (97→169 and 169→199), matching the Banister at
        // selectSkillsList[0].
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 97 / totalFrame;
        anim.endPercent = 169 / totalFrame;
        // (169 − 97) / 30 = 72 / 30 = 2.4 s.
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 0;
        anim.sceneEffects = new int[] { 4 };
        animEventNote.Add(anim);

        //2,后
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 169 / totalFrame;
        anim.endPercent = 199 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 0;
        animEventNote.Add(anim);

        //3,跳
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        // Slots 1 to 3 are single Jump notes, matching the three consecutive Jump slots in
        // selectSkillsList.
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 229 / totalFrame;
        anim.endPercent = 302 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 1;
        animEventNote.Add(anim);
        #endregion

        #region 二段:跳,跳,跳,栏(3),后(4)
        //跳
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 413 / totalFrame;
        anim.endPercent = 486 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 2;
        anim.sceneEffects = new int[] { 0 };
        animEventNote.Add(anim);

        //跳
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 520 / totalFrame;
        anim.endPercent = 593 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 3;
        anim.sceneEffects = new int[] { 1 };
        animEventNote.Add(anim);

        //栏
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 634 / totalFrame;
        anim.endPercent = 703 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 4;
        animEventNote.Add(anim);
        //栏
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 703 / totalFrame;
        // The second half of this pair spans only 19 frames (703 to 722), giving 19 / 30 ≈ 0.63 s
        // instead of the 1 s used by the other second halves of this route.
        anim.endPercent = 722 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 4;
        animEventNote.Add(anim);
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Step;
        // This Step note starts at frame 723, one frame after the Banister pair for slot 4 ends.
        anim.startPercent = 723 / totalFrame;
        anim.endPercent = 773 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 5;
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 836 / totalFrame;
        anim.endPercent = 905 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 6;
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 905 / totalFrame;
        anim.endPercent = 935 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 6;
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        // Slot 7's Barrier note ends at 1029, just before the final DanceAnim note at 1040.
        anim.moveGroup = DanceMoveGroup.Barrier;
        anim.startPercent = 979 / totalFrame;
        anim.endPercent = 1029 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 7;
        animEventNote.Add(anim);

        #endregion

        // Same order as the notes above: Banister, three Jumps, Banister, Step, Banister, Barrier
        // for indexes 0 to 7.
        selectSkillsList = new List<ReleateSelectSkillItem>();
        ReleateSelectSkillItem item = null;
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(-340.1f, 0.7f, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-463.7f, -7.4f, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-369.2f, 160, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-270.3f, 254.7f, 0);
        item.isLock = false;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(-235.1f, 113.2f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Step;
        item.localPos = new Vector3(-242.7f, 26.3f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(-125.4f, -22f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Barrier;
        item.localPos = new Vector3(-267.5f, -66.7f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);
    }
    /// <summary>
    /// 第三小关步骤
    /// </summary>
    private void InitThirdRouteEvents()
    {
        //总帧数
        totalFrame = 1450;
        // This route runs 1450 frames, about 48.3 s at this rate, the second longest of the five.
        frameRate = 30;
        //相机座位置
        camPos = new Vector3(-26.3f, 62.1f, 68.6f);
        camEulr = new Vector3(42.91707f, 169.3358f, 0);
        //界面位置
        startUiPos = new Vector3(-123.3f, 26f, 0);
        endUiPos = new Vector3(27.5f, 66.5f, 0);
        timeEventNote = new List<RouteEventNote>();
        //任务完成或失败
        preEndNote = new RouteEventNote();
        preEndNote.eventType = RouteEventType.End;
        // 665 / 1450 ≈ 0.459 of the route.
        preEndNote.startPercent = 665 / totalFrame;
        //舞蹈/休闲动画
        RouteEventNote anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        // This route has three DanceAnim notes, at 165, 1180 and 1380 frames; only the last one is
        // named.
        anim.startPercent = 165 / totalFrame;
        anim.animState = string.Empty;
        danceEventNote.Add(anim);
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        anim.startPercent = 1180 / totalFrame;
        anim.animState = string.Empty;
        danceEventNote.Add(anim);
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        anim.startPercent = 1380 / totalFrame;
        anim.animState = "arena_dance04";
        danceEventNote.Add(anim);
        //停止

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        // This route has only two stops, both 0.3 s with a 4 s timeStay, and no stop with
        // danceMoveIndex 2. The first is at 320 / 1450 ≈ 0.221.
        anim.startPercent = 320 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.3f;//连击字tween时间
        anim.endPercent = 0.3f;//时间停止时间
        anim.timeStay = 4f;
        anim.danceMoveIndex = 0;
        timeEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        anim.startPercent = 952 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.3f;//连击字tween时间
        anim.endPercent = 0.3f;//时间停止时间
        anim.timeStay = 4f;
        anim.danceMoveIndex = 1;
        timeEventNote.Add(anim);

        #region 一段:栏,跳,后
        animEventNote = new List<RouteEventNote>();
        //1,栏(3)
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        // This is the first half of slot 0's Banister pair: (152 − 88) / 30 = 64 / 30 ≈ 2.13 s.
        anim.startPercent = 88 / totalFrame;
        anim.endPercent = 152 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 0;
        anim.sceneEffects = new int[] { 6 };
        animEventNote.Add(anim);

        //2,栏
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 152 / totalFrame;
        anim.endPercent = 182 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 0;
        animEventNote.Add(anim);

        //3,跳
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 281 / totalFrame;
        anim.endPercent = 354 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 1;
        anim.sceneEffects = new int[] { 5 };
        animEventNote.Add(anim);
        #endregion

        #region 二段:栏(3),后(4),栏(3),拉(6),拉(6),栏(3),
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        // Slot 2 is a single 50-frame Barrier note, about 1.67 s, matching the Barrier at
        // selectSkillsList[2].
        anim.moveGroup = DanceMoveGroup.Barrier;
        anim.startPercent = 450 / totalFrame;
        anim.endPercent = 500 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 2;
        animEventNote.Add(anim);

        //跳
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 572 / totalFrame;
        anim.endPercent = 645 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 3;
        anim.sceneEffects = new int[] { 0 };
        animEventNote.Add(anim);

        //栏
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 750 / totalFrame;
        // This first half spans 86 frames (750 to 836), so totalTime is about 2.87 s, the longest
        // first half in this route.
        anim.endPercent = 836 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 4;
        anim.sceneEffects = new int[] { 7 };
        animEventNote.Add(anim);
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 836 / totalFrame;
        anim.endPercent = 866 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 4;
        animEventNote.Add(anim);


        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        // Slots 5 and 6 are separate Jump notes that share the same scene effect value but keep
        // their own danceMoveIndex, so each takes its own skill.
        anim.startPercent = 915 / totalFrame;
        anim.endPercent = 988 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 5;
        anim.sceneEffects = new int[] { 2 };
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 1034 / totalFrame;
        anim.endPercent = 1107 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 6;
        anim.sceneEffects = new int[] { 2 };
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        // The last Banister pair (1293→1352, 1352→1382) ends just before the named DanceAnim note
        // at 1380… 1382, so their spans overlap by two frames.
        anim.startPercent = 1293 / totalFrame;
        anim.endPercent = 1352 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 7;
        animEventNote.Add(anim);
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 1352 / totalFrame;
        anim.endPercent = 1382 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 7;
        animEventNote.Add(anim);
        #endregion
        // Same order as the notes above: Banister, Jump, Barrier, Jump, Banister, Jump, Jump,
        // Banister.
        selectSkillsList = new List<ReleateSelectSkillItem>();
        ReleateSelectSkillItem item = null;
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(29.4f, -24.6f, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-78f, -195.7f, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Barrier;
        item.localPos = new Vector3(-259.8f, 0.3f, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-377.2f, 166.6f, 0);
        item.isLock = false;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(-175.4f, 87.2f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-163.9f, 216.5f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-48.1f, 213.6f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(49.6f, 171.3f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);
    }
    /// <summary>
    /// 第四小关步骤
    /// </summary>
    private void InitForthRouteEvents()
    {
        //近似结束时间
        //总帧数
        totalFrame = 1400;
        // This route runs 1400 frames, and the comment above marks that total as an approximate
        // end.
        frameRate = 30;
        //相机座位置
        camPos = new Vector3(-26.3f, 62.1f, 68.6f);
        camEulr = new Vector3(42.91707f, 169.3358f, 0);
        //界面位置
        startUiPos = new Vector3(-101.9f, 194.5f, 0);
        endUiPos = new Vector3(-172.8f, 15.4f, 0);
        timeEventNote = new List<RouteEventNote>();
        //任务完成或失败
        preEndNote = new RouteEventNote();
        preEndNote.eventType = RouteEventType.End;
        // 554 / 1400 ≈ 0.396 of the route.
        preEndNote.startPercent = 554 / totalFrame;
        //舞蹈/休闲动画
        RouteEventNote anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        // 52 / 1400 ≈ 0.037, so this DanceAnim note comes before any PlayAnim note. Neither
        // DanceAnim note in this route names a state.
        anim.startPercent = 52 / totalFrame;
        anim.animState = string.Empty;
        danceEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        anim.startPercent = 1228 / totalFrame;
        anim.animState = string.Empty;
        danceEventNote.Add(anim);



        //2,3段时间停止
        //2段
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        // The stops in this route are listed with indexes 2, 2, 0 in time order, so two of them
        // share index 2. The first is at 389 / 1400 ≈ 0.278.
        anim.startPercent = 389 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.5f;//连击字tween时间
        anim.endPercent = 0.5f;//时间停止时间
        anim.timeStay = 0;//显示UI时间
        anim.danceMoveIndex = 2;
        timeEventNote.Add(anim);


        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        anim.startPercent = 747 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.5f;//连击字tween时间
        anim.endPercent = 0.5f;//时间停止时间
        anim.timeStay = 0;//显示UI时间
        anim.danceMoveIndex = 2;
        timeEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        anim.startPercent = 828 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.3f;//连击字tween时间
        anim.endPercent = 0.3f;//时间停止时间
        anim.timeStay = 4f;//显示UI时间
        anim.danceMoveIndex = 0;
        timeEventNote.Add(anim);


        #region 一段:后(4),栏(3),后*2(4)

        animEventNote = new List<RouteEventNote>();
        //1,后*3
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        // Here slot 0 is a Barrier with one note, so which group an index holds depends on the
        // route and is taken from each route's own slot list.
        anim.moveGroup = DanceMoveGroup.Barrier;
        anim.startPercent = 149 / totalFrame;
        anim.endPercent = 199 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 0;
        animEventNote.Add(anim);


        //2,栏
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        // The Banister pair for slot 1 starts at frame 200, one frame after the Barrier note ends.
        anim.startPercent = 200 / totalFrame;
        anim.endPercent = 260 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 1;
        anim.sceneEffects = new int[] { 6 };
        animEventNote.Add(anim);

        //3,后
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 260 / totalFrame;
        anim.endPercent = 290 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 1;
        animEventNote.Add(anim);
        #endregion

        #region 二段:后(4),后(4),跳(2),跳(2),跳(2),栏(3),后(4)
        //后
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Barrier;
        // Slots 2 and 3 are both single Barrier notes (373 to 423 and 507 to 557).
        anim.startPercent = 373 / totalFrame;
        anim.endPercent = 423 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 2;
        animEventNote.Add(anim);

        //后
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Barrier;
        anim.startPercent = 507 / totalFrame;
        anim.endPercent = 557 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 3;
        animEventNote.Add(anim);
        //跳
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 719 / totalFrame;
        anim.endPercent = 792 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 4;
        anim.sceneEffects = new int[] { 2 };
        animEventNote.Add(anim);


        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 805 / totalFrame;
        anim.endPercent = 878 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 5;
        anim.sceneEffects = new int[] { 2 };
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        // Slot 6's Jump note (1009 to 1082) has no sceneEffects assignment, unlike slots 4 and 5.
        anim.startPercent = 1009 / totalFrame;
        anim.endPercent = 1082 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 6;
        animEventNote.Add(anim);

        //栏
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 1127 / totalFrame;
        anim.endPercent = 1204 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 7;
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 1204 / totalFrame;
        anim.endPercent = 1234 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 7;
        animEventNote.Add(anim);

        #endregion
        // Same order as the notes above: Barrier, Banister, Barrier, Barrier, Jump, Jump, Jump,
        // Banister.
        selectSkillsList = new List<ReleateSelectSkillItem>();
        ReleateSelectSkillItem item = null;
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Barrier;
        item.localPos = new Vector3(96.3f, 102.7f, 0);
        selectSkillsList.Add(item);
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(22.1f, -32.6f, 0);
        selectSkillsList.Add(item);
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Barrier;
        item.localPos = new Vector3(-155.8f, -50.8f, 0);
        selectSkillsList.Add(item);
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Barrier;
        item.localPos = new Vector3(-249.4f, 54.3f, 0);
        item.isLock = false;
        selectSkillsList.Add(item);
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-59.7f, 146.3f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-185.6f, 216.2f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(38f, 241.6f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(-57.8f, 49.9f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);
    }

    /// <summary>
    /// 第五小关步骤
    /// </summary>
    private void InitFifthRouteEvents()
    {
        //近似结束时间
        //总帧数，25*70 +45
        totalFrame = 1795;
        // At 1795 frames this is the longest route, about 59.8 s at 30 frames per second.
        frameRate = 30;
        //相机座位置
        camPos = new Vector3(-26.3f, 62.1f, 68.6f);
        camEulr = new Vector3(42.91707f, 169.3358f, 0);
        //界面位置
        startUiPos = new Vector3(-57, 70.09961f, 0);
        endUiPos = new Vector3(-250, 249f, 0);
        timeEventNote = new List<RouteEventNote>();
        //任务完成或失败
        preEndNote = new RouteEventNote();
        preEndNote.eventType = RouteEventType.End;
        // 845 / 1795 ≈ 0.471 of the route.
        preEndNote.startPercent = 845 / totalFrame;
        //舞蹈/休闲动画
        RouteEventNote anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        anim.startPercent = 45 / totalFrame;
        anim.animState = string.Empty;
        danceEventNote.Add(anim);
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        anim.startPercent = 665 / totalFrame;
        anim.animState = string.Empty;
        danceEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.DanceAnim;
        anim.startPercent = 1650 / totalFrame;
        anim.animState = string.Empty;
        danceEventNote.Add(anim);

        //2,3段时间停止
        //2段
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        // This route has five stops, listed with indexes 2, 0, 2, 1, 2; each one follows the 0.3 /
        // 4 or 0.5 / 0 pattern for its index. The first is at 296 / 1795 ≈ 0.165.
        anim.startPercent = 296 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.5f;//连击字tween时间
        anim.endPercent = 0.5f;//时间停止时间
        anim.timeStay = 0;//显示UI时间
        anim.danceMoveIndex = 2;
        timeEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        anim.startPercent = 578 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.3f;//连击字tween时间
        anim.endPercent = 0.3f;//时间停止时间
        anim.timeStay = 4f;//显示UI时间
        anim.danceMoveIndex = 0;
        timeEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        anim.startPercent = 797 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.5f;//连击字tween时间
        anim.endPercent = 0.5f;//时间停止时间
        anim.timeStay = 0;//显示UI时间
        anim.danceMoveIndex = 2;
        timeEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        anim.startPercent = 1208 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.3f;//连击字tween时间
        anim.endPercent = 0.3f;//时间停止时间
        anim.timeStay = 4f;//显示UI时间
        anim.danceMoveIndex = 1;
        timeEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.ScaleTime;
        anim.startPercent = 1454 / totalFrame;
        anim.timeScale = 0.0f;
        anim.totalTime = 0.5f;//连击字tween时间
        anim.endPercent = 0.5f;//时间停止时间
        anim.timeStay = 0;//显示UI时间
        anim.danceMoveIndex = 2;
        timeEventNote.Add(anim);
        #region 一段:跳,后(4),栏(3),跳

        animEventNote = new List<RouteEventNote>();
        //1,跳
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        // Slot 0 is a Jump here, and its note starts at 172 / 1795 ≈ 0.096.
        anim.startPercent = 172 / totalFrame;
        anim.endPercent = 245 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 0;
        animEventNote.Add(anim);



        //2,后
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Barrier;
        anim.startPercent = 280 / totalFrame;
        anim.endPercent = 330 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 1;
        animEventNote.Add(anim);

        //3,栏
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        // Slot 2's Banister pair is 358→418 and 418→448, the only pair in this route.
        anim.startPercent = 358 / totalFrame;
        anim.endPercent = 418 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 2;
        animEventNote.Add(anim);

        //4,栏
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Banister;
        anim.startPercent = 418 / totalFrame;
        anim.endPercent = 448 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 2;
        animEventNote.Add(anim);
        #endregion

        #region 二段:跳,后(4),后(4),跳,跳,跳,跳,跳
        //5,跳
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        // Slot 3's Jump note shares its frame numbers (553 to 626) with slot 4 of route 0, but
        // divides by 1795, so its fractions differ.
        anim.startPercent = 553 / totalFrame;
        anim.endPercent = 626 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 3;
        anim.sceneEffects = new int[] { 5 };
        animEventNote.Add(anim);


        //6,后
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Barrier;
        anim.startPercent = 786 / totalFrame;
        anim.endPercent = 836 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 4;
        animEventNote.Add(anim);

        //跳
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 896 / totalFrame;
        anim.endPercent = 969 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 5;
        animEventNote.Add(anim);

        //跳,滑
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        // From slot 5 on, every note in this route is a single Jump, matching the run of Jump
        // slots at the end of selectSkillsList.
        anim.startPercent = 1088 / totalFrame;
        anim.endPercent = 1161 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 6;
        anim.sceneEffects = new int[] { 2 };
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 1183 / totalFrame;
        anim.endPercent = 1256 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 7;
        anim.sceneEffects = new int[] { 2 };
        animEventNote.Add(anim);

        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        // Slots 8 and 9 exist only in this route, which is why its slot list and totalMoveNum
        // reach 10.
        anim.startPercent = 1432 / totalFrame;
        anim.endPercent = 1505 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 8;
        anim.sceneEffects = new int[] { 0 };
        animEventNote.Add(anim);

        //跳,拉
        anim = new RouteEventNote();
        anim.eventType = RouteEventType.PlayAnim;
        anim.moveGroup = DanceMoveGroup.Jump;
        anim.startPercent = 1554 / totalFrame;
        anim.endPercent = 1627 / totalFrame;
        anim.totalTime = (anim.endPercent - anim.startPercent) * totalFrame / frameRate;
        anim.animState = string.Empty;
        anim.danceMoveIndex = 9;
        anim.sceneEffects = new int[] { 1 };
        animEventNote.Add(anim);
        #endregion

        // There are ten slots, one for each danceMoveIndex 0 to 9: Jump, Barrier, Banister, Jump,
        // Barrier, then five Jumps.
        selectSkillsList = new List<ReleateSelectSkillItem>();
        ReleateSelectSkillItem item = null;
        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-461f, -9, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Barrier;
        item.localPos = new Vector3(-261f, -63, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Banister;
        item.localPos = new Vector3(-115f, -27, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-126f, -174, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Barrier;
        item.localPos = new Vector3(93f, 77, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(26f, 229, 0);
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-62f, 201, 0);
        // Only the last four of the ten slots set isLock; the first six keep the item type's
        // default.
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-155, 162, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-364f, 165f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);

        item = new ReleateSelectSkillItem();
        item.moveGroup = DanceMoveGroup.Jump;
        item.localPos = new Vector3(-184f, 248f, 0);
        item.isLock = true;
        selectSkillsList.Add(item);
    }

    /// <summary>
    /// 拉条事件键的起点要+20帧
    /// </summary>
    public float delayBanisterTime { get { return 20f / totalFrame; } }


    /// <summary>
    /// Writes the chosen skill's animation names into the notes of one slot, changing the objects
    /// held in animEventNote, so later readers of that list see the new animState values. For
    /// example, in route 0 pIndex 1 selects the two Banister notes (134→192 and 192→222), which
    /// receive m_TargetAnis[0] and m_TargetAnis[1].
    /// </summary>
    public void SetSelectSkillToRoute(GameSkillsData pSkillData, int pIndex)
    {
        // Where keeps the list order, so the earlier half of a Banister pair always gets the first
        // animation name. An index that no note uses gives an empty array and the method does
        // nothing.
        RouteEventNote[] routes = animEventNote.Where(item => item.danceMoveIndex == pIndex).ToArray();
        for (int i = 0; i < routes.Length; i++)
        {
            // pSkillData.m_TargetAnis must hold at least as many entries as the notes selected,
            // which means two for a Banister slot and one for any other.
            routes[i].animState = pSkillData.m_TargetAnis[i];
        }
    }
    /// <summary>
    /// Returns the slot at pIndex in the chosen route's selectSkillsList.
    /// </summary>
    public ReleateSelectSkillItem GetReleateSelectSkill(int pIndex)
    {
        // Only an index at or past Count takes the fallback below. For example, pIndex 8 in routes
        // 0 to 3 (8 slots) gets a new item.
        if (selectSkillsList.Count > pIndex)
        {
            return selectSkillsList[pIndex];
        }
        // This is a new, unconnected item, so the caller gets an object rather than null, but
        // nothing written to it reaches selectSkillsList.
        return new ReleateSelectSkillItem();
    }
    /// <summary>
    /// Builds new notes for one slot with the skill's animation names filled in, leaving
    /// animEventNote untouched; SetSelectSkillToRoute, by contrast, writes into the stored notes.
    /// Only the fields copied below are set on the new notes; sceneEffects, timeScale and timeStay
    /// are not copied.
    /// </summary>
    public List<RouteEventNote> GetRouteEventsByIndex(GameSkillsData pSkillData, int pIndex)
    {
        // The matching notes keep their timeline order, so result i pairs with m_TargetAnis[i]
        // just as in SetSelectSkillToRoute.
        List<RouteEventNote> tempRoutes = animEventNote.Where(item => item.danceMoveIndex == pIndex).ToList();
        List<RouteEventNote> newRoutes = new List<RouteEventNote>();
        for (int i = 0; i < tempRoutes.Count; i++)
        {
            RouteEventNote temp = new RouteEventNote();
            // As in SetSelectSkillToRoute, m_TargetAnis needs one entry for each matching note.
            temp.animState = pSkillData.m_TargetAnis[i];
            temp.eventType = tempRoutes[i].eventType;
            temp.moveGroup = tempRoutes[i].moveGroup;
            temp.startPercent = tempRoutes[i].startPercent;
            temp.endPercent = tempRoutes[i].endPercent;
            temp.totalTime = tempRoutes[i].totalTime;
            temp.danceMoveIndex = tempRoutes[i].danceMoveIndex;
            newRoutes.Add(temp);
        }
        return newRoutes;
    }
    private float GetPassedFrameByTime(float pTime, int pFrameRate)
    {
        float k = pFrameRate / pTime;//直线的斜率
        return pFrameRate * pTime - k * pTime * pTime;//加速度运动时的距离，如果匀速运动的话，超出的距离
    }
    /// <summary>
    /// Turns the first LineRenderer found on this object or its children on or off. When turning it
    /// on, this method also samples a curve through the path points and writes those points to it;
    /// hiding only disables the renderer.
    /// </summary>
    public void ShowOrHidePath(bool pShow)
    {
        // If no LineRenderer is found, the method returns before touching anything, whichever
        // value pShow has.
        LineRenderer line = GetComponentInChildren<LineRenderer>();
        if (line == null)
        {
            return;
        }
        // The enabled flag is set before the early returns, so a hide call changes nothing else
        // and a show call enables the line even when the path cannot be rebuilt.
        line.enabled = pShow;
        if (!pShow)
        {
            return;
        }
        // Reading childCount below needs pathParentTrans to be assigned; OnUnRegister sets it to
        // null.
        Transform pathParent = pathParentTrans;
        var controlPoints = new Vector3[pathParent.childCount];
        for (int i = 0; i < pathParent.childCount; i++)
        {
            // Each control point is the child's world position raised by offsetY along world up:
            // with offsetY 1, a child at (2, 0, 5) gives (2, 1, 5).
            controlPoints[i] = pathParent.GetChild(i).position + Vector3.up * offsetY;
        }
        // With fewer than three children the method returns here, leaving the line enabled with
        // whatever positions it already had.
        if (controlPoints == null || controlPoints.Length < 3)
            return;
        // The number of samples comes from pathPointsNum, not from the number of control points.
        Vector3[] m_PathPoints = new Vector3[pathPointsNum];
        // The parameter i / (pathPointsNum - 1) runs from 0 to 1, so the line ends on the final
        // control point.
        for (int i = 0; i < pathPointsNum; i++)
        {
            // With the default of 100 samples, i = 50 gives 50 / 99 ≈ 0.505. pathPointsNum must be
            // at least 2, because with 1 the divisor is 0 and the float division gives NaN.
            m_PathPoints[i] = TallenorBezierPath.InterpPoint(controlPoints, (float)i / (pathPointsNum - 1));
        }
        line.SetPositions(m_PathPoints);
    }
    /// <summary>
    /// The number of points sampled along the curve; only ShowOrHidePath reads it.
    /// </summary>
    public int pathPointsNum = 100;
    /// <summary>
    /// The world-space height added to every control point before sampling, so the drawn line sits
    /// above the path markers.
    /// </summary>
    public float offsetY = 1;
}
