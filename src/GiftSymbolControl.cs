/*
 * At registration, finds the "gift_symbol" child and hides it, before the base registration runs.
 */
using UnityEngine;
using TabTale;

public class GiftSymbolControl : GameView {

    GameObject giftSymbol;

    protected override void OnRegister()
    {
        InitUI();
        base.OnRegister();
    }



    void InitUI()
    {
        giftSymbol = transform.FindChild("gift_symbol").gameObject;
        giftSymbol.SetActive(false);
    }
}
