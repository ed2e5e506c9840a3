/*
 * Shows the video reward countdown. DoUpdate reads the time left from the current GameCtrl data,
 * hides the icon when it reaches zero, and otherwise shows it with the formatted time.
 */
using UnityEngine;

public class TopIconVideoRewardCtrl : MonoBehaviour
{
    public static TopIconVideoRewardCtrl instance;

    public TMPro.TMP_Text txt_time;

    int time = 3;
    private DataCtrl data;
    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start ()
    {
    }

    void Update ()
    {
    }

    void SetData()
    {
        // Re-read on each call so that a replaced GameCtrl.instance.data object is picked up.
        if (data == null || data != GameCtrl.instance.data)
            data = GameCtrl.instance.data;
    }

    void Init()
    {
        SetData();
    }

    public void DoUpdate()
    {
        Init();

        time = data.videoReward.timeLeft;

        if (time == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        txt_time.text = GF.instance.FormatTime(time);
    }
}
