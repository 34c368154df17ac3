/*
 * Animates a burst of coin objects from a box to a target while crediting the full amount to the
 * player's profile up front. InitUi must be called after creation: it stores the target and
 * amount, credits and logs the gold, and starts the flight coroutine. That coroutine splits the
 * amount across the coins, dispatches each share through GoldUpdateSignal as its coin lands, and
 * destroys the group.
 */
using ZenmeNia;
using Game;
using System.Collections;
using System.Collections.Generic;
using TabTale;
using UnityEngine;
public class DailyRewardCoinView : GameView {
    [SerializeField]
    private GameObject[] Allcoins;

    private Transform moveTarget;
    private int CoinNum;
    private int coinRemainNum;
    private Queue coinNumQueue;

    [Inject]
    public GoldUpdateSignal mGoldUpdateSignal { get; set; }

    [Inject]
    public GameGLDControl gldControl { get; set; }

    public void InitUi(Transform target,int coinNum)
    {
        moveTarget = target;
        this.CoinNum = coinNum;
        this.coinRemainNum = coinNum;
        gldControl.RoleProfileUnit.IncreaseMainRoleCurrency(coinNum, true, "daily reward");
        GameGLDRoleProfileUnit.SendGoldFlurry("Coins_Earned", "DailyBonus", gldControl.RoleProfileUnit.MainRoleProfile.Currency.Value);
        StartCoroutine(moveToTarget());
    }

    IEnumerator moveToTarget()
    {
        if (moveTarget == null)
            yield break;
        int coinCount = Allcoins.Length;
        int randomNum = 0;
        if (coinNumQueue == null)
        {
            coinNumQueue = new Queue();
        }
        // The target starts pulsing after 0.5 seconds, when the first coin lands, and keeps
        // pulsing until it is cancelled at the end.
        LeanTween.value(gameObject, 0, 1, 0.5f).onComplete=()=>
        {
            LeanTween.scale(moveTarget.gameObject, Vector3.one * 1.1f, 0.1f).setLoopPingPong();
        };
        for (int i = 0; i < coinCount; i++)
        {
            GameObject coinItem = Allcoins[i];
            if (coinItem != null)
            {
                if(i != coinCount - 1)
                {
                    // Unity's integer Random.Range excludes its upper bound. For 100 coins over 5
                    // objects, each of the first four gets 5 to 19, and the last gets 100 minus
                    // their sum.
                    randomNum = Random.Range(5, CoinNum / coinCount);
                    coinRemainNum -= randomNum;
                }
                else
                {
                    randomNum = coinRemainNum;
                }
                // Shares are queued in launch order. Every flight lasts 0.5 seconds and starts 0.1
                // seconds after the previous one, so the completion callbacks dequeue them in the
                // same order.
                coinNumQueue.Enqueue(randomNum);
                LeanTween.scale(coinItem, Vector3.one, 0.5f).setEase(LeanTweenType.easeInOutSine);
                LeanTween.move(coinItem, moveTarget.position, 0.5f).setEase(LeanTweenType.easeInSine).setDestroyOnComplete(true).onComplete=()=>
                {
                    TallenorAudio.PlaySound(TallenorAudioID.Coins_Drop, false);
                    mGoldUpdateSignal.Dispatch((int)coinNumQueue.Dequeue(), false);
                };
                yield return new WaitForSeconds(0.1f);
            }
        }
        // The 0.6-second wait covers the last 0.5-second flight before the pulse stops and the
        // group is destroyed.
        yield return new WaitForSeconds(0.6f);
        LeanTween.cancel(moveTarget.gameObject);
        LeanTween.scale(moveTarget.gameObject, Vector3.one, 0.1f);
        Destroy(gameObject);
    }
}
