/*
 * Plays the shared button click sound on this object each time the object is clicked.
 */
using ZenmeNia;
using Game;
using TabTale;
using UnityEngine.EventSystems;

public class CommonPlaySoundButton : GameView, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        TallenorAudio.PlayOnTarget(gameObject, TallenorAudioID.Button_Click_01, false);
    }
}
