/*
 * On click, opens the terms-of-use page in a web view on Android; on any other platform the click
 * does nothing.
 */
using ZenmeNia;
using UnityEngine;

using Game;

public class TermsOfUseButton : TallenorUINormalButton
{
    private static string m_TermsOfUseURL =  "https://terms.example/terms_of_use_none_multiview.html";
    protected override void OnClick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            EtceteraAndroid.showWebView(m_TermsOfUseURL);
            return;
        }
    }
}
