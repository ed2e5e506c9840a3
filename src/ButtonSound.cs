/*
 * Exposes the shared button sound as a public method that UI events can call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
    public void PlayButtonSound()
    {
        SoundsCtrl.instance.PlayButtonSound();
    }
}
