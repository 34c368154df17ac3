/*
 * Declares shared enums for paint modes, lock kinds, makeup categories and layers, mini store
 * opening, test groups, platforms and render queues. It also declares interfaces for audio names,
 * lock state, rewarded-video unlocks, makeup data, store keys and timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
    public enum CCPaintMode
    {
        MixOrigin,
        NonMixOrigin,
    }

    public enum TallenorLockType
    {
        Non,
        RV,
        IAP,
        Gold,
    }

    public enum TallenorMakeupCategory
    {
        None,
        Eyebrow,
        Eyecolor,
        Eyelash,
        Eyeline,
        Eyeshadow,
        Lipgloss,
        Lipstick,
        Cheek,
        Painting,
        ForeheadPainting,
    }

    public enum TallenorMakeupPaintLayer
    {
        Head,
        Head_Layer1,
        Head_Layer2,
        Head_Layer3,
        EyeLash,
        EyeBrow,
        Eye,
        EyeLine,
    }

    public enum TallenorMakeupPaintType
    {
        ChangeTexture,
        PaintTexture,
    }

    public enum TallenorMiniStoreOpenType
    {
        AutoOpenMiniStore,
        ItemClickMiniStore,
    }

    public enum GPType
    {
        None,
        Test_A,
        Test_B,
    }

    public enum MultiPlatformType
    {
        iOS,
        GooglePlay,
        Amazon,
    }

    /// <summary>
    /// These numbers equal Unity's built-in render queue values, so they can be assigned directly
    /// to Material.renderQueue; e.g. (int)RenderQueue.Transparent is 3000.
    /// </summary>
    public enum RenderQueue
    {
        Background = 1000,
        Geometry = 2000,
        AlphaTest = 2450,
        GeometryLast = 2500,
        Transparent = 3000,
        Overlay = 4000,
    }

    public interface ITallenorAudioData
    {
        void InitAudioDatas();
        string GetAudioName(Game.TallenorAudioID audioId);
    }

    public interface ITallenorLockStateModel
    {
        /// <summary>
        /// Temporary unlocks and purchases are set and queried through separate methods for each
        /// string item ID, and ClearTempUnlockFlags resets temporary unlocks as a group.
        /// </summary>
        void TempUnlockItem(string itemId);
        bool IsTempUnlocked(string itemId);
        void ClearTempUnlockFlags();
        void PurchaseItem(string itemId);
        bool IsItemPurchased(string itemId);
    }

    public interface ITallenorLockableStateControl
    {
        string GetRVKey();
        void OnRvReleased();
    }

    public interface ITallenorMakeupData
    {
        List<TallenorMakeupCategoryData> GetCategoryList();
        TallenorMakeupCategoryData GetCategoryData(TallenorMakeupCategory pCategory);
        List<TallenorMakeupItemData> GetItemList(TallenorMakeupCategory pCategory);
        string GetMaterialProperty(TallenorMakeupPaintLayer layer);
    }

    public interface ITallenorStoreConfigData
    {
        /// <summary>
        /// GetSlot returns, for a bundle ID, the list of IDs it includes, as StoreConfigData does
        /// for Dancepack.
        /// </summary>
        string GetStoreKey(Game.TallenorStoreID ID);
        List<string> GetStoreKeyList();
        Dictionary<Game.TallenorStoreID, List<Game.TallenorStoreID>> GetSlot();
    }

    public interface ITallenorTimerData
    {
        bool IsTiming { get; }
        DateTime TargetTime { get; }
        TimeSpan IntervalTime { get; }
        bool IsTargetReached { get; }
        int FinishCount { get; }
        /// <summary>
        /// The second argument is optional and is false when omitted. C# compiles that default into
        /// each call site, so changing it has no effect on callers until they are recompiled.
        /// </summary>
        void ChangeInterval(TimeSpan pInterval, bool pIsChangeTagetTime = false);
        void ChangeNotificationText(string pNotificationText);
    }
}
