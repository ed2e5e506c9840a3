/*
 * Sends event records about the player to a recording server, and loads or uploads the player's
 * save file through a server save directory. RecordOnServer drops events whose names match
 * categories switched off in recordSettings, which ServerXmlCtrl fills from downloaded settings.
 * It then posts a form of device, level, currency and ad counters. Cloud loading picks the save by
 * user id, and a not-found reply leads to an upload of the local save. Normal uploads are
 * throttled to one per 300 of data.timeElapsed, while a forced upload skips the throttle and
 * reloads the scene afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;



// record on server settings
public class RecordOnServerSettings
{
    /// <summary>
    /// Every flag starts true. global set to false stops all recording; each other flag, when
    /// false, drops the events whose name contains its substring in RecordOnServer.
    /// </summary>
    public bool global = true;
    public bool reveal_building = true;
    public bool build_building = true;
    public bool rewarded_video = true;
    public bool interstitial = true;
    public bool tutorial = true;
    public bool quests = true;
    public bool level_up = true;
    public bool collect_diamonds = true;
    public bool spend_diamonds = true;
    public bool fix_purchase = true;
    public bool initiatives = true;
    public bool mini_games = true;
    public bool collect_money = true;
    public bool clicked = true;
    public bool iaps = true;
}






public class ServerCtrl : MonoBehaviour
{

    private string uploadPath_PHP = "https://records.example/BusinessMagnate/uploadFile.php";
    private string recordURL = "https://records.example/BusinessMagnate/recordDatabase.php";
    private string serverSaveDirectoryURL = "https://records.example/BusinessMagnate/saves/";
    private string dataFilePath = "";

    public bool forceSaveOnServer;
    /// <summary>
    /// The data.timeElapsed value at the last normal save that passed the throttle. At zero, the
    /// next normal save goes through once timeElapsed passes 300.
    /// </summary>
    private int lastTimeSavedOnServer;

    // record on server settings
    public RecordOnServerSettings recordSettings = new RecordOnServerSettings();


    DataCtrl data;
    LevelChosen level;


    // Use this for initialization
    void Start()
    {

    }

    void SetData()
    {
        // Re-reads GameCtrl's data, so a replaced data object is picked up.
        if (data == null || data != GameCtrl.instance.data)
        {
            data = GameCtrl.instance.data;
        }
    }

    public void Init()
    {
        SetData();

    }




































    public void RecordOnServer(string _event)
    {
        // Nothing is recorded while visit mode is on.
        if (GameCtrl.instance.visitCtrl.visitMode)
        {
            return;
        }

        if (recordSettings.global == false)
        {
            return;
        }

        // Init refreshes data here because the coroutine reads it straight away.
        Init();

        // record on server settings
        // ================
        // building
        if (recordSettings.reveal_building == false)
        {
            if (_event.Contains("_Rev_"))
            {
                return;
            }
        }

        if (recordSettings.build_building == false)
        {
            if (_event.Contains("_Build_"))
            {
                return;
            }
        }
        // ads
        if (recordSettings.rewarded_video == false)
        {
            if (_event.Contains("rv_"))
            {
                return;
            }
        }
        if (recordSettings.interstitial == false)
        {
            if (_event.Contains("int_complete_initiative"))
            {
                return;
            }
        }
        if (recordSettings.tutorial == false)
        {
            if (_event.Contains("Tutorial_"))
            {
                return;
            }
        }
        if (recordSettings.quests == false)
        {
            if (_event.Contains("Quest_"))
            {
                return;
            }
        }
        if (recordSettings.level_up == false)
        {
            if (_event.Contains("LevelUp"))
            {
                return;
            }
        }
        if (recordSettings.collect_diamonds == false)
        {
            // This filter matches any event name containing collect_, whatever is being collected.
            if (_event.Contains("collect_"))
            {
                return;
            }
        }
        if (recordSettings.spend_diamonds == false)
        {
            if (_event.Contains("spent_"))
            {
                return;
            }
        }
        if (recordSettings.fix_purchase == false)
        {
            if (_event.Contains("FIX_S_"))
            {
                return;
            }
        }
        if (recordSettings.initiatives == false)
        {
            if (_event.Contains("initiative_"))
            {
                return;
            }
        }
        if (recordSettings.mini_games == false)
        {
            if (_event.Contains("mini_game_"))
            {
                return;
            }
        }
        if (recordSettings.collect_money == false)
        {
            if (_event.Contains("city_hall_"))
            {
                return;
            }
        }
        if (recordSettings.clicked == false)
        {
            if (_event.Contains("clicked_"))
            {
                return;
            }
        }
        if (recordSettings.iaps == false)
        {
            if (_event.Contains("BUY_"))
            {
                return;
            }
        }
        // ================


        StartCoroutine(RecordOnServerCoroutine(_event));
    }

    IEnumerator RecordOnServerCoroutine(string _event)
    {
        WWWForm form = new WWWForm();

        // Everything up to the first yield runs inside StartCoroutine, so the values posted are
        // those at the moment of the call.
        level = data.GetLevelByStars();

        form.AddField("model", data.deviceInfo.deviceModel);
        form.AddField("id", data.deviceInfo.guid);
        form.AddField("ip", "");
        form.AddField("date", "");
        form.AddField("event", _event);
        // Sent as text such as 5 (12/20): the level, then current and maximum stars.
        form.AddField("level", level.level + " (" + level.currentStars + "/" + level.maxStars + ")");

        form.AddField("population", data.population);
        // Sent as stored goods total over capacity, for example 40/100.
        form.AddField("storage", data.GetGoodsTotal() + "/" + data.goodsCapacity);
        form.AddField("diamonds", data.crystals);
        form.AddField("passports", data.passports);
        form.AddField("money", data.money);
        form.AddField("version", GameCtrl.instance.GetApplicationVersion());


        // Names and ids that are null are sent as empty strings, and the same holds for the three
        // fields below.
        if (data.playerSettings.userName == null)
        {
            form.AddField("player_name", "");
        }
        else
        {
            form.AddField("player_name", data.playerSettings.userName);
        }

        if (data.playerSettings.userId == null)
        {
            form.AddField("player_id", "");
        }
        else
        {
            form.AddField("player_id", data.playerSettings.userId);
        }

        if (data.playerSettings.userNameFB == null)
        {
            form.AddField("player_name_fb", "");
        }
        else
        {
            form.AddField("player_name_fb", data.playerSettings.userNameFB);
        }

        if (data.playerSettings.userIdFB == null)
        {
            form.AddField("player_id_fb", "");
        }
        else
        {
            form.AddField("player_id_fb", data.playerSettings.userIdFB);
        }

        form.AddField("time_elapsed", data.timeElapsed);
        form.AddField("game_timer", data.gameTimer);

        form.AddField("ads_b", data.ads_b);
        form.AddField("ads_rv", data.ads_rv);
        form.AddField("ads_int", data.ads_int);


        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Accept"] = "*/*";
        headers["Accept-Encoding"] = "gzip, deflate";
        headers["User-Agent"] = "runscope/0.1";
        // The reply is awaited but never read, and the using block disposes the request once the
        // yield has returned.
        using (WWW www = new WWW(recordURL, form.data, headers))
        {
            yield return www;
        }
    }




    public void LoadCloudDataWithDelay(float delay)
    {
        StartCoroutine(LoadCloudDataWithDelayCoroutine(delay));
    }

    IEnumerator LoadCloudDataWithDelayCoroutine(float delay)
    {
        // WaitForSeconds counts scaled time, so a time scale of zero holds the load back.
        yield return new WaitForSeconds(delay);
        LoadCloudData();
    }


    void LoadCloudData()
    {

        // Nothing is loaded without a logged-in user. The file fetched is the user id plus .dat in
        // the server save directory.
        if (GameCtrl.instance.data.playerSettings.isLogged)
        {

            LoadFromServer(serverSaveDirectoryURL + GameCtrl.instance.data.playerSettings.userId + ".dat");
        }

    }


    public void LoadCloudDataWithDelayFB(float delay)
    {
        StartCoroutine(LoadCloudDataWithDelayCoroutineFB(delay));
    }

    IEnumerator LoadCloudDataWithDelayCoroutineFB(float delay)
    {
        yield return new WaitForSeconds(delay);
        LoadCloudDataFB();
    }


    void LoadCloudDataFB()
    {

        // Same as LoadCloudData, but keyed by userIdFB and gated by isLoggedFB.
        if (GameCtrl.instance.data.playerSettings.isLoggedFB)
        {

            LoadFromServer(serverSaveDirectoryURL + GameCtrl.instance.data.playerSettings.userIdFB + ".dat");
        }
    }





    // SERVER
    public void LoadFromServer(string _url)
    {

        Init();
        StartCoroutine(LoadFromServerCoroutine(_url));
    }


    public IEnumerator LoadFromServerCoroutine(string _url)
    {
        using WWW www = new WWW(_url);
        yield return www;

        if (www.error != null)
        {

            // A failed host lookup tells the player to check the connection. A 404 means no file
            // exists under that name, so the local save is uploaded instead, still subject to the
            // normal-save throttle. Any other error is ignored.
            if (www.error.Contains("Cannot resolve destination host"))
            {
                GameCtrl.instance.messagePanelCtrl.Show("Please check your Internet connection!", 1f);

            }
            else if (www.error.Contains("404"))
            {

                SaveOnServer("normal");
            }
        }
        else
        {
            // isDone is already true after the yield, so every download without an error reaches
            // CloudDataLoaded.
            if (www.isDone)
            {

                GameCtrl.instance.sessionCtrl.CloudDataLoaded(www.bytes);

            }

        }
    }




    public void SaveOnServer(string type)
    {
        if (GameCtrl.instance.visitCtrl.visitMode)
        {
            return;
        }

        Init();

        // Only normal and force do anything; any other type string is ignored.
        if (type == "normal")
        {
            // Example: with the last save at 1000, a timeElapsed of 1250 skips the upload, while
            // 1301 uploads and stores 1301. The stamp moves before the active check, so a save
            // skipped on an inactive object also waits out the next interval.
            if (data.timeElapsed - lastTimeSavedOnServer > 300)
            {
                forceSaveOnServer = false;
                lastTimeSavedOnServer = data.timeElapsed;
                // Unity cannot start a coroutine on an inactive object.
                if (gameObject.activeInHierarchy)
                {

                    StartCoroutine(SaveOnServerCoroutine(type));
                }

            }
        }
        else if (type == "force")
        {
            // Forced saves ignore the throttle and leave the stamp as it is.
            StartCoroutine(SaveOnServerCoroutine(type));
        }

    }


    IEnumerator SaveOnServerCoroutine(string type)
    {
        // The local save is read through WWW with a file URL, and its bytes are what get posted.
        dataFilePath = Path.Combine(Application.persistentDataPath, "bssassets.wms");

        using WWW localFile = new WWW("file:///" + dataFilePath);
        yield return localFile;

        // Create a form object for uploading the save file to the server

        WWWForm form = new WWWForm();

        string fileName = "";

        // The upload is named after userIdFB first, then userId, and otherwise local: plus the
        // device guid. A device that logs in later therefore uploads under a different name.
        if (GameCtrl.instance.data.playerSettings.isLoggedFB)
        {
            fileName = GameCtrl.instance.data.playerSettings.userIdFB;
        }
        else if (GameCtrl.instance.data.playerSettings.isLogged)
        {

            fileName = GameCtrl.instance.data.playerSettings.userId;
        }
        else
        {
            fileName = "local:" + GameCtrl.instance.data.deviceInfo.guid;
        }




        form.AddField("filename", fileName + ".dat");
        form.AddField("action", "level_upload");
        form.AddBinaryData("file", localFile.bytes);
        using WWW www = new WWW(uploadPath_PHP, form);
        yield return www;

        if (www.error != null)
        {
            // Not saved on the server: the next save uploads again.
            lastTimeSavedOnServer = 0;
            GameCtrl.instance.messagePanelCtrl.Show("Please check your Internet connection!", 1f);
        }

        // After a forced upload the scene reloads one second later, whether the upload succeeded
        // or failed.
        if (type == "force")
        {
            yield return new WaitForSeconds(1.0f);
            GameCtrl.instance.ReloadScene();
        }


    }

    public void ResetLastTimeSavedOnServer()
    {
        // With the stamp at zero, the next normal save goes through as soon as timeElapsed exceeds
        // 300.
        lastTimeSavedOnServer = 0;
    }


    // record on server settings
    public void SetServerRecord(XmlNode xmlNode)
    {
        // Each flag becomes true only for the exact text true, so True or 1 switch it off. Every
        // child node must exist, because SelectSingleNode returns null for a missing one and
        // reading its InnerText then throws.
        recordSettings.global = (xmlNode.SelectSingleNode("global").InnerText == "true");
        recordSettings.reveal_building = (xmlNode.SelectSingleNode("reveal_building").InnerText == "true");
        recordSettings.build_building = (xmlNode.SelectSingleNode("build_building").InnerText == "true");
        recordSettings.rewarded_video = (xmlNode.SelectSingleNode("rewarded_video").InnerText == "true");
        recordSettings.interstitial = (xmlNode.SelectSingleNode("interstitial").InnerText == "true");
        recordSettings.tutorial = (xmlNode.SelectSingleNode("tutorial").InnerText == "true");
        recordSettings.quests = (xmlNode.SelectSingleNode("quests").InnerText == "true");
        recordSettings.level_up = (xmlNode.SelectSingleNode("level_up").InnerText == "true");
        recordSettings.collect_diamonds = (xmlNode.SelectSingleNode("collect_diamonds").InnerText == "true");
        recordSettings.spend_diamonds = (xmlNode.SelectSingleNode("spend_diamonds").InnerText == "true");
        recordSettings.fix_purchase = (xmlNode.SelectSingleNode("fix_purchase").InnerText == "true");
        recordSettings.initiatives = (xmlNode.SelectSingleNode("initiatives").InnerText == "true");
        recordSettings.mini_games = (xmlNode.SelectSingleNode("mini_games").InnerText == "true");
        recordSettings.collect_money = (xmlNode.SelectSingleNode("collect_money").InnerText == "true");
        recordSettings.clicked = (xmlNode.SelectSingleNode("clicked").InnerText == "true");
        recordSettings.iaps = (xmlNode.SelectSingleNode("iaps").InnerText == "true");
    }






}
