using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class MessagePanelCtrl : MonoBehaviour
{
    /// <summary>
    /// Only the first panel to wake is stored in instance.
    /// </summary>
    public static MessagePanelCtrl instance;
    public TMP_Text txt_message;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    float hideDelay;
    string msg;
    Coroutine coroutine;

    /// <summary>
    /// Timed version: each call stops the last hide timer and starts its own in coroutine.
    /// </summary>
    public void Show (string _msg, float _hideDelay)
    {
        if (coroutine != null)
        {
            StopCoroutine (coroutine);
        }
        msg = _msg;
        hideDelay = _hideDelay;
        this.gameObject.SetActive (true);

        GameCtrl.instance.messagePanelVisible = true;

        Populate ();

        coroutine = StartCoroutine (HideCoroutine ());
    }

    /// <summary>
    /// Untimed version: the panel stays up until Hide is called; an earlier timer is stopped.
    /// </summary>
    public void Show (string _msg)
    {
        if (coroutine != null)
        {
            StopCoroutine (coroutine);
        }
        msg = _msg;
        this.gameObject.SetActive (true);
        GameCtrl.instance.messagePanelVisible = true;
        Populate ();
    }

    public void Hide ()
    {
        // Only the last stored timer is stopped. The field is not cleared afterwards.
        if (coroutine != null)
        {
            StopCoroutine (coroutine);
        }
        this.gameObject.SetActive (false);
        GameCtrl.instance.messagePanelVisible = false;
    }

    void Populate ()
    {
        txt_message.text = msg;
    }

    IEnumerator HideCoroutine ()
    {
        yield return new WaitForSeconds (hideDelay);
        Hide();
    }
}
