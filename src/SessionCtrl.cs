/*
 * Persists the game's DataCtrl with BinaryFormatter to a file under the persistent data path and
 * reconciles it with a copy downloaded from the cloud. LoadData replaces GameCtrl.instance.data
 * with the file's contents; when the file is missing or unreadable it calls DataNotLoaded and
 * writes a fresh file instead. CloudDataLoaded either adopts the cloud copy, offers the
 * replace-data panel, or pushes the local copy to the server. KeepCloudData installs the cloud
 * copy, saves it locally and on the server, and then reloads scene 0 after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SessionCtrl : MonoBehaviour
{
    private static int key = 129;

    public bool    devMode = false;
    private string dataFilePath = "";

    private DataCtrl cloudData;
    
    void Init()
    {
        // The path is built on the first call and reused afterwards.
        if (dataFilePath != "") return;
        
        dataFilePath = System.IO.Path.Combine(Application.persistentDataPath, "bssassets.wms");
    }
    
    void Start()
    {
    }

    void Update()
    {

    }

    public void CloudDataLoaded(byte[] bytes)
    {
        BinaryFormatter bf = new BinaryFormatter();
        bf.Binder = new SaveDataBinder();
        Stream stream = new MemoryStream(bytes);

        cloudData = (DataCtrl)bf.Deserialize(stream);
        stream.Close();

        // A forced load always adopts the cloud copy. Otherwise the player is asked whenever the
        // cloud copy has more timeElapsed, say 250 against a local 100, or comes from a different
        // guid2. A local copy with the same guid2 that is at least as far along, say 300 against
        // 250, is only pushed to the server when auto-save is on.
        if (cloudData.forceDataLoadFromServer)
        {
            // The flag is cleared before KeepCloudData saves cloudData, so the stored copies do
            // not force another cloud load.
            cloudData.forceDataLoadFromServer = false;
            
            KeepCloudData();
        }
        else
        {
            if (GameCtrl.instance.data.timeElapsed < cloudData.timeElapsed)
            {
                GameCtrl.instance.replaceDataPanelCtrl.Show(GameCtrl.instance.data, cloudData);
                GameCtrl.instance.settingsPanelCtrl.Hide();
            }
            else if (GameCtrl.instance.data.deviceInfo.guid2 == cloudData.deviceInfo.guid2)
            {
                if (GameCtrl.instance.autoSaveDataOnServer)
                {
                    GameCtrl.instance.serverCtrl.SaveOnServer("normal");
                }
            }
            else
            {
                GameCtrl.instance.replaceDataPanelCtrl.Show(GameCtrl.instance.data, cloudData);
                GameCtrl.instance.settingsPanelCtrl.Hide();
            }
        }
    }
    
    /// <summary>
    /// XORs each character with key. Applying the same XOR twice restores the input, so
    /// EncryptDecrypt(EncryptDecrypt(s)) equals s and one method serves both directions.
    /// </summary>
    public static string EncryptDecrypt(string textToEncrypt)
    {
        StringBuilder inSb  = new StringBuilder(textToEncrypt);
        StringBuilder outSb = new StringBuilder(textToEncrypt.Length);
        char c;
        for (int i = 0; i < textToEncrypt.Length; i++)
        {
            c = inSb[i];
            c = (char)(c ^ key);
            outSb.Append(c);
        }

        return outSb.ToString();
    }

    public void LoadData()
    {
        Init();
        
        if (System.IO.File.Exists(dataFilePath))
        {
            DataCtrl             data;
            BinaryFormatter     bf = new BinaryFormatter();
            System.IO.FileStream fs = System.IO.File.Open(dataFilePath, System.IO.FileMode.Open);

            try
            {
                data = (DataCtrl)bf.Deserialize(fs);

                // A saved file without miniGames keeps the in-memory miniGames instead of leaving
                // them null.
                if (data.miniGames == null)
                {
                    data.miniGames = GameCtrl.instance.data.miniGames;
                }
                
                GameCtrl.instance.data = data;
                fs.Close();

                GameCtrl.instance.data.DataLoaded();
                
                StartCoroutine(DealAfterLocalDataLoaded());
            }
            catch
            {
                fs.Close();

                Debug.Log("Saved file is corrupted!");

                // DataNotLoaded resets the in-memory data. Because the corrupted file still
                // exists, SaveData overwrites it only once all tutorials have ended. The server
                // report follows one second later.
                GameCtrl.instance.data.DataNotLoaded();
                SaveData();

                StartCoroutine(CorruptedCoroutine());
            }
        }
        else
        {
            GameCtrl.instance.data.DataNotLoaded();
            SaveData();
        }
    }
    
    IEnumerator CorruptedCoroutine()
    {
        yield return new WaitForSeconds(1f);
        
        GameCtrl.instance.serverCtrl.RecordOnServer("corrupted");
    }

    IEnumerator DealAfterLocalDataLoaded()
    {
        yield return new WaitForSeconds(0.5f);
        
        // Above level 2 the player is logged into game services, and into Facebook if they were
        // logged in before. Below that, the data is only auto-saved to the server.
        if (GameCtrl.instance.data.GetLevelByStars().level > 2)
        {
            GameServicesCtrl.instance.Login();
                
            if (GameCtrl.instance.data.playerSettings.isLoggedFB)
            {
                FacebookCtrl.instance.Login();
            }
        }
        else
        {
            if (GameCtrl.instance.autoSaveDataOnServer)
            {
                GameCtrl.instance.serverCtrl.SaveOnServer("normal");
            }
        }
    }
    
    public void SaveData()
    {
        // Nothing is written while visitMode is set.
        if (GameCtrl.instance.visitCtrl.visitMode) return;
        
        Init();

        // The file is written only when none exists yet or all tutorials have ended.
        // FileMode.Create truncates any earlier contents, and each write is also pushed to the
        // server as "normal".
        if (!System.IO.File.Exists(dataFilePath) || GameCtrl.instance.tutorialCtrl.EndOfAllTutorials())
        {
            BinaryFormatter     bf = new BinaryFormatter();
            System.IO.FileStream fs = new System.IO.FileStream(dataFilePath, System.IO.FileMode.Create);

            bf.Serialize(fs, GameCtrl.instance.data);
            fs.Close();

            GameCtrl.instance.serverCtrl.SaveOnServer("normal");
        }
    }
    
    public void KeepCloudData()
    {
        GameCtrl.instance.messagePanelCtrl.Show("Loading data from cloud, please wait...");
        
        // The local guid2 is carried over to the adopted data, so this device keeps its identity
        // for the same-device check in CloudDataLoaded. The "force" server save runs even when
        // SaveData skips the local write.
        string lastGuid2 = GameCtrl.instance.data.deviceInfo.guid2;
        
        if (cloudData.miniGames == null)
        {
            cloudData.miniGames = GameCtrl.instance.data.miniGames;
        }
        GameCtrl.instance.data = cloudData;
        GameCtrl.instance.data.deviceInfo.guid2 = lastGuid2;
        
        // save the downloaded data locally
        SaveData();
        // save it on server again
        GameCtrl.instance.serverCtrl.SaveOnServer("force");
        
        StartCoroutine(RestartGame());
    }

	IEnumerator RestartGame()
    {
        yield return new WaitForSeconds(2);
        
        // Moving mainGame into the active scene means the single-mode LoadScene(0) unloads it with
        // that scene instead of it surviving the reload.
        SceneManager.MoveGameObjectToScene(ReplaceDataPanelCtrl.instance.mainGame, SceneManager.GetActiveScene());
        SceneManager.LoadScene(0);
    }
}
