/*
 * Loads remote game settings. Init parses a built-in copy, then downloads the settings XML and
 * uses it instead if it parses and has a settings root. Whichever copy is in use then drives
 * several things: a one-time bonus for this device, local notification setup, the server record
 * filters, and the banner and interstitial switches. From a configured player level on, it also
 * starts ad setup. XMLNode holds the settings element all these steps read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml;

using Assets.SimpleAndroidNotifications;

public class ServerXmlCtrl : MonoBehaviour {

    public static ServerXmlCtrl instance;

    /// <summary>
    /// The settings element read by every Deal method. It is replaced only when a downloaded
    /// document passes the root check.
    /// </summary>
    public XmlNode XMLNode;
    public string xmlURL = "https://settings.example/settings.xml";
    private XmlDocument XMLData;




	void Awake () {

        if (instance == null)
        {
            instance = this;
        }


    }
	
	void Start () {
	}

    public void Init()
    {
        XMLData = new XmlDocument();
        // With no resolver set, parsing does not fetch external resources that the XML refers to.
        XMLData.XmlResolver = null;



        //XML data embeded in script
        XMLData.LoadXml ("<settings>" +
               "<discountNode>" +
                  "<item value ='diamonds_25'>0</item>" +
        "          <item value ='diamonds_225'>0</item>" +
        "         <item value ='diamonds_550'>0</item>" +
        "           <item value ='diamonds_1500'>0</item>" +
        "           <item value ='diamonds_3500'>0</item>" +
        "           <item value ='storage_10'>0</item>" +
        "            <item value ='storage_35'>0</item>" +
        "            <item value ='money_25'>0</item>" +
        "            <item value ='money_100'>0</item>" +
        "            <item value ='business_10'>0</item>" +
        "          <item value ='business_35'>0</item>" +
        "            <item value ='stadium_10'>0</item>" +
        "            <item value ='stadium_35'>0</item>" +
		    "          <item value ='passports_100'>0</item>" +
			"           <item value ='passports_450'>0</item>" +	
        "        </discountNode>" +
        "        <interstitial_frequency>600</interstitial_frequency>" +
        "        <adnetwork_interstitial_android>admob:0|appodeal:100|none:0</adnetwork_interstitial_android>" +
        "        <adnetwork_rewarded_android>admob:0|appodeal:100|none:0</adnetwork_rewarded_android>" +
        "        <adnetwork_banner_android>admob:0|appodeal:100|none:0</adnetwork_banner_android>" +
        "        <adnetwork_interstitial_ios>admob:0|appodeal:100|none:0</adnetwork_interstitial_ios>" +
        "        <adnetwork_rewarded_ios>admob:0|appodeal:100|none:0</adnetwork_rewarded_ios>" +
        "        <adnetwork_banner_ios>admob:0|appodeal:100|none:0</adnetwork_banner_ios>" +
        "        <serverRecord>true</serverRecord>" +
        "        <serverRecordSettings>" +
        "            <global>true</global>" +
        "            <reveal_building>true</reveal_building>" +
        "            <build_building>true</build_building>" +
        "            <rewarded_video>true</rewarded_video>" +
        "            <interstitial>true</interstitial>" +
        "            <tutorial>true</tutorial>" +
        "            <quests>true</quests>" +
        "            <level_up>true</level_up>" +
        "            <collect_diamonds>true</collect_diamonds>" +
        "            <spend_diamonds>true</spend_diamonds>" +
        "            <fix_purchase>true</fix_purchase>" +
        "            <initiatives>true</initiatives>" +
        "            <mini_games>true</mini_games>" +
        "            <collect_money>true</collect_money>" +
        "            <clicked>true</clicked>" +
        "            <iaps>true</iaps>" +
        "        </serverRecordSettings>" +
        "          <launch_interstitial_enabled>false</launch_interstitial_enabled>" +
        "        <use_banners>true</use_banners>" +
        "        <use_interstitials>true</use_interstitials>" +
        "        <giveBonus>" +
        "            <uniqueID value = '00000000-0000-0000-0000-000000000001'>" +
        "                <item value = 'money_100' extra_diamonds = '100'>0</item>" +
        "                <remove_ads>false</remove_ads>" +
        "                <tempid>2106</tempid>" +
        "            </uniqueID>" +
        "            <uniqueID value = '00000000-0000-0000-0000-000000000002'>" +
        "                <item value = 'diamonds_25' extra_diamonds = '0'>0</item>" +
        "                <remove_ads>false</remove_ads>" +
        "                <tempid>2106</tempid>" +
        "            </uniqueID>" +
        "       </giveBonus>" +
		"       <local_notifications>" +
		"          <active>true</active>" +
		"          <frequency_seconds>86400</frequency_seconds>" +
		"          <title>Hey, your business needs you!</title>" +
		"          <message>Craft, build and expand!</message>" +
		"      </local_notifications>" +
    
        "        <banned_from_iap>BANNED_USER_ID</banned_from_iap>"+
        "</settings>");



        // The built-in string has no XML declaration, so its first child is the settings element.
        // These defaults stay in use if the download fails.
        XMLNode = XMLData.FirstChild;

        // Init returns before the download finishes; everything that depends on the settings runs
        // at the end of the coroutine.
        StartCoroutine (ProcessContentFromInternet ());
    }

    void LoadXML(){
            XMLData.Load(xmlURL);
            foreach (XmlNode node in XMLData.ChildNodes)
            {
                Debug.Log(node);
            }


    }


    IEnumerator ProcessContentFromInternet(){
        WWW www = new WWW(xmlURL);
        yield return www;

        // XMLNode is reassigned only after the root check passes, so after a parse error or a
        // different root it still points at the earlier settings element. The steps below run
        // either way.
        if (www.error == null) {
            string xmlString = www.text;
            // A body that is not the settings XML, such as a portal page, leaves the embedded
            // settings in use.
            try {
                XMLData.LoadXml (xmlString);
                if (XMLData.DocumentElement.Name != "settings") {
                    throw new XmlException ("Not the settings: <" + XMLData.DocumentElement.Name + ">");
                }
                XMLNode = XMLData.FirstChild;
            } catch (XmlException e) {
                Debug.LogError (e.Message);
            }
        }else{
            Debug.LogError (www.error);
        }



        // GIVE BONUS
        DealGiveBonus ();

        // NOTOFICATIONS
        DealNotifications ();

        // SERVER RECORD
        DealServerRecord ();

        //banners
        GameCtrl.instance.use_banners = (XMLNode.SelectSingleNode("use_banners").InnerText == "true");
        // As with banners, only the exact text true switches interstitials on.
        GameCtrl.instance.use_interstitials = (XMLNode.SelectSingleNode("use_interstitials").InnerText == "true");


        // Ad setup starts here only once the saved level reaches GameCtrl's threshold; below it,
        // nothing is initialised by this method.
        if(GameCtrl.instance.data.currentLevel >= GameCtrl.instance.startShowingAdsAtLevel)
        {
            // APPODEAL
            AppodealCtrl.instance.Init();
        }
    }



    void DealGiveBonus(){
        // Each uniqueID entry names a device guid and carries a tempid, an item and a remove_ads
        // switch. Entries for other devices are skipped.
        XmlNodeList giveBonusNode = XMLNode.SelectSingleNode ("giveBonus").SelectNodes ("uniqueID");
        foreach (XmlNode xmlNode in giveBonusNode) {

            // check unique id
            if (GameCtrl.instance.data.deviceInfo.guid == xmlNode.Attributes ["value"].Value) {


                // allow give once
                if (!GameCtrl.instance.data.giveBonusFromServer.Split (';').Contains (xmlNode.SelectSingleNode ("tempid").InnerText)) {
                    // giveBonusFromServer lists the applied tempids, each followed by a semicolon.
                    // The id is stored before the item is applied, so a second entry with the same
                    // tempid for this device is skipped. Example: a stored 3; with tempid 7
                    // becomes 3;7;, and a later 7 is then found by the split.
                    GameCtrl.instance.data.giveBonusFromServer += xmlNode.SelectSingleNode ("tempid").InnerText + ";";



                    // give item
                    Purchaser.instance.ApplyPurchase (xmlNode.SelectSingleNode ("item").Attributes ["value"].Value);
                    // extra_diamonds must be an integer, since int.Parse throws otherwise. The
                    // diamonds are added straight onto data.crystals.
                    GameCtrl.instance.data.crystals += int.Parse (xmlNode.SelectSingleNode ("item").Attributes ["extra_diamonds"].Value);


                    // remove ads
                    if (xmlNode.SelectSingleNode ("remove_ads").InnerText == "true") {
                        // remove_ads changes only for the exact texts true or false; any other
                        // text leaves the current value.
                        GameCtrl.instance.data.removed_ads = true;
                    }
                    if (xmlNode.SelectSingleNode ("remove_ads").InnerText == "false") {
                        GameCtrl.instance.data.removed_ads = false;
                    }


                    // do not delete, keep tempid

                    // record on server
                    GameCtrl.instance.serverCtrl.RecordOnServer ("FIX_S_" + xmlNode.SelectSingleNode ("item").Attributes ["value"].Value);


                    // track analytics
                    string eventName = "FixPurchase";

                    // The FIX_S_ record just sent is filtered by the record settings held before
                    // this pass, because DealServerRecord runs after DealGiveBonus. The analytics
                    // event below names the same product.
                    var eventData = new Dictionary<string, object>
				{
					{ "ProductID", xmlNode.SelectSingleNode ("item").Attributes ["value"].Value }
				};
                    UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
                }
            }
        }
    }

    void DealNotifications(){
		XmlNode localNotificationsNode = XMLNode.SelectSingleNode ("local_notifications");

		string activeString = localNotificationsNode.SelectSingleNode ("active").InnerText;
		// frequency_seconds must be an integer, since int.Parse throws otherwise. active is passed
		// on as its raw text, not as a boolean.
		int frequencyInt = int.Parse(localNotificationsNode.SelectSingleNode ("frequency_seconds").InnerText);
		string titleString = localNotificationsNode.SelectSingleNode ("title").InnerText;
		string messageString = localNotificationsNode.SelectSingleNode ("message").InnerText;


		NotificationsCtrl.instance.InitNotifications (activeString, frequencyInt, titleString, messageString);
    }


    // record on server settings
    void DealServerRecord()
    {
        // Hands the serverRecordSettings child to ServerCtrl, which needs every one of its flag
        // nodes to be present.
        GameCtrl.instance.serverCtrl.SetServerRecord(XMLNode.SelectSingleNode("serverRecordSettings"));
    }
}
