/*
 * Hides its own GameObject when an animation event calls OnAnimEnd.
 */
using UnityEngine;

public class AnimExit : MonoBehaviour
{
    public void OnAnimEnd()
    {
        this.gameObject.SetActive(false);
    }
}
