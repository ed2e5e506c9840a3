/*
 * Populate activates the title panel and shows the given name, passed through
 * GF.instance.AddSpaces, in the text field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class TitleAreaCtrl : MonoBehaviour 
{
    public TMP_Text txt_title;

    void Awake ()
    {
    }

    void Start ()
    {
        
    }

    void Update ()
    {
        
    }

    public void Populate(string _name)
    {
        gameObject.SetActive(true);
        txt_title.text = GF.instance.AddSpaces(_name);
    }
}
