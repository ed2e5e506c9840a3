/*
 * Forwards clicks on this UI element to the tutorial's background-click handler, skipping them
 * when no tutorial exists or it has ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonForTutorialCtrl : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        if (TutorialCtrl.instance == null)
            return;

        if (TutorialCtrl.instance.EndOfTutorial())
            return;

        TutorialCtrl.instance.BGClicked();
    }
}
