/*
 * Loads another player's saved game from a remote save folder and shows it in place of the current
 * data. LoadDataClicked turns the typed id into a file name, LoadFromServer starts the download
 * coroutine, and on success the coroutine saves the player's own data, sets visitMode,
 * deserializes the bytes into GameCtrl's data, refreshes the top icons and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class VisitCtrl : MonoBehaviour {

	public static VisitCtrl instance;

	public TMP_InputField txt_id;
	private string serverSaveDirectoryURL = "https://tordemex.com/BusinessMagnate/saves/";
	private string dataFilePath = "";

	public bool visitMode;

	private string fileName = "";

	private void Awake()
	{
		// Only the first instance to wake becomes the shared instance.
		if (instance == null)
			instance = this;
	}

	void Show()
	{

	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}



	public void LoadDataClicked()
	{
		// The checks are substring matches anywhere in the text, so "123" becomes "local:123" and
		// then "local:123.dat".
		if (!txt_id.text.Contains("google") && !txt_id.text.Contains("apple") && !txt_id.text.Contains("facebook") && !txt_id.text.Contains("local"))
			txt_id.text = "local:" + txt_id.text;

		if (!txt_id.text.Contains(".dat"))
			txt_id.text = txt_id.text + ".dat";

		fileName = txt_id.text;
		LoadFromServer(serverSaveDirectoryURL + fileName);
	}

	public void LoadFromServer(string _url)
	{
		StartCoroutine(LoadFromServerCoroutine(_url));
	}

	public IEnumerator LoadFromServerCoroutine(string _url)
	{
		using WWW www = new WWW(_url);
		yield return www;
		// Other errors are silent, and visitMode and data stay unchanged.
		if (www.error != null)
		{
			if (www.error.Contains("Cannot resolve destination host"))
				Debug.Log("Please check your Internet connection!");
			else if (www.error.Contains("404"))
				Debug.Log("Couldn't find saved file!");
		}
		else
		{
			Debug.Log("Downloaded data; www.isDone= " + www.isDone);
			if (www.isDone)
			{
				// The player's own progress is saved before visit mode stops saving.
				GameCtrl.instance.sessionCtrl.SaveData();
				visitMode = true;
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new SaveDataBinder();

				Stream stream = new MemoryStream(www.bytes);
				// The whole data object is replaced.
				GameCtrl.instance.data = (DataCtrl)bf.Deserialize(stream);
				stream.Close();
				TopIconsCtrl.instance.Populate();
				Hide();
			}
		}
	}
}
