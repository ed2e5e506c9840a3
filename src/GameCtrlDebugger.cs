/*
 * Debug tool that downloads a binary save by id from a server directory and deserializes it into
 * the data field. It can also serialize that data back and upload it through a form post. Both
 * paths turn the id typed into the input field into a file name in the same way. Progress and
 * errors are appended to the debug text. The upload serializes whatever data holds at that moment,
 * whether it was loaded here or assigned in the inspector.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TMPro;
using UnityEngine;

public class GameCtrlDebugger : MonoBehaviour
{
  private string uploadPath_PHP = "https://saves.example/BusinessMagnate/uploadFile.php";
  private string serverSaveDirectoryURL = "https://saves.example/BusinessMagnate/saves/";
  private string dataFilePath = "";
  private string fileName = "";

  public DataCtrl data;

  public TMP_InputField txt_id;
  public TMP_Text txt_debug;

  public void LoadDataClicked()
  {
    // An id without a provider word gets a "local:" prefix, and an id without ".dat" gets the
    // extension, e.g. 42 becomes "local:42.dat". Contains matches anywhere in the text, not only
    // at the start.
    if (!txt_id.text.Contains("google") && !txt_id.text.Contains("apple") && !txt_id.text.Contains("facebook") && !txt_id.text.Contains("local"))
      txt_id.text = "local:" + txt_id.text;
    if (!txt_id.text.Contains(".dat"))
      txt_id.text += ".dat";

    fileName = txt_id.text;
    this.LoadFromServer(serverSaveDirectoryURL + this.fileName);
    txt_debug.text = "Loading file from server...";
  }

  public void LoadFromServer(string _url)
  {
    StartCoroutine(LoadFromServerCoroutine(_url));
  }

  public IEnumerator LoadFromServerCoroutine(string _url)
  {
    WWW www = new WWW(_url);

    yield return www;

    // Errors are told apart by their message text: an unresolved host, a 404 for a missing file,
    // or anything else shown as is.
    if (www.error != null)
    {
      if (www.error.Contains("Cannot resolve destination host"))
      {
        Debug.Log("Please check your Internet connection!");
        txt_debug.text += "\nCannot resolve destination host!";
      }
      else if (www.error.Contains("404"))
      {
        txt_debug.text += "\nCouldn't find saved file!";
        Debug.Log("Couldn't find saved file!");
      }
      else
      {
        txt_debug.text += "\nError loading from server: " + www.error;
      }
    }
    else
    {
      Debug.Log("Downloaded data; www.isDone= " + www.isDone.ToString());
      txt_debug.text += "\nDownloaded data from server.";

      // Data is replaced only when the download reports it is done; otherwise the previous data
      // stays.
      if (www.isDone)
      {
        // Deserialize the downloaded data.
        BinaryFormatter bf = new BinaryFormatter();
        // Type lookup during deserialization goes through SaveDataBinder.
        bf.Binder = new SaveDataBinder();
        Stream stream = new MemoryStream(www.bytes);
        data = (DataCtrl)bf.Deserialize(stream);
        stream.Close();
      }
    }
  }

  public void SaveOnServerClicked()
  {
    txt_debug.text += "\nSaving data to server.";
    SaveOnServer();
  }

  public void SaveOnServer()
  {
    StartCoroutine(SaveOnServerCoroutine());
  }

  private IEnumerator SaveOnServerCoroutine()
  {
    BinaryFormatter bf = new BinaryFormatter();
    MemoryStream msFile = new MemoryStream();
    // Serializes the current data into memory first, so the form can carry it as raw bytes.
    bf.Serialize(msFile, data);
    byte[] FileInBytes = msFile.ToArray();
    msFile.Close();

    WWWForm dataForm = new WWWForm();
    // The same normalization is repeated so direct SaveOnServer calls build the same name; an id
    // that is already normalized passes through unchanged.
    if (!txt_id.text.Contains("google") && !txt_id.text.Contains("apple") && !txt_id.text.Contains("facebook") && !txt_id.text.Contains("local"))
      txt_id.text = "local:" + txt_id.text;
    if (!txt_id.text.Contains(".dat"))
      txt_id.text += ".dat";
    fileName = txt_id.text;
    Debug.Log("fileName = " + fileName);
    // The upload script receives the file name, the action "level_upload" and the bytes under
    // "file".
    dataForm.AddField("filename", fileName);
    dataForm.AddField("action", "level_upload");
    dataForm.AddBinaryData
      (
        "file",
        FileInBytes
      );

    WWW www = new WWW(uploadPath_PHP, dataForm);

    yield return www;

    if (www.error != null)
    {
      Debug.Log("Save on server error: " + www.error);
      txt_debug.text += "\nError saving to server: " + www.error;
    }
    else
    {
      Debug.Log("Uploaded to server");
      // On success, shows the full download URL, which LoadDataClicked would also build for the
      // same id.
      txt_debug.text += "\nUploaded data to server at:\n" + serverSaveDirectoryURL + fileName;
    }
  }
}
