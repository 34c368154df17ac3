// Stand-in for TabTale's rewarded-video plugin (publisher SDK): a video is never ready unless a test sets RewardedAds.Ready (cleared by Player.Reset); a request is answered at once.
using strange.extensions.signal.impl;
using TabTale.Plugins.Ads;
using UnityEngine;

namespace TabTale.Plugins.Ads
{
    public static class RewardedAds
    {
        // Only a test's own call may set this.
        public static bool Ready { get; set; }

        static RewardedAds()
        {
            Player.OnReset += () => Ready = false;
        }
    }
}

namespace TabTale
{
    public enum GameElementType
    {
        State,
    }

    public class GameElementData
    {
        public GameElementType type;
        public string key;
        public int value;

        public GameElementData(GameElementType type, string key, int value)
        {
            this.type = type;
            this.key = key;
            this.value = value;
        }
    }

    public class UpdateRvStatusSignal : Signal
    {
    }

    public class RewardedAdResultSignal : Signal<bool, GameElementData>
    {
    }

    public class RequestRewardedAdsSignal : Signal<GameElementData>
    {
        [Inject]
        public RewardedAdResultSignal resultSignal { get; set; }

        public RequestRewardedAdsSignal()
        {
            AddListener(Show);
        }

        void Show(GameElementData data)
        {
            bool watched = RewardedAds.Ready;
            Debug.Log("RewardedAds: request " + data.key + (watched ? " watched" : " not ready"));
            resultSignal.Dispatch(watched, data);
        }
    }
}
