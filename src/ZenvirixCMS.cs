using UnityEngine;
using UnityEngine.SceneManagement;

using System;
using System.Globalization;

/// <summary>
/// Keeps a component of type Input on the same object; the interaction toggles below call static
/// members on Input.
/// </summary>
[RequireComponent(typeof(Input))]
public class ZenvirixCMS: MonoBehaviour {
	private bool nextShowAd  = false;
	/// <summary>
	/// Set in Awake when objects transfer between scenes; otherwise the first Instance call does a
	/// scene search and caches it.
	/// </summary>
	private static ZenvirixCMS instance = null;
	private string statusText = null;
	private string optionID = null;
	private string fieldID = null;
	/// <summary>
	/// Static, so the flags survive scene loads even when the object itself does not.
	/// </summary>
	public static bool cmsReady = false;
	public static bool bannerReady = false;
    [HideInInspector]
    public string placementId = string.Empty;
    [HideInInspector]
    public string nextScene = String.Empty;
    private string nextAction = String.Empty;
	/// <summary>
	/// Read in Awake, so it must be set on the scene object before play starts; changing it later
	/// has no effect.
	/// </summary>
	public bool transferObjectsBetweenScenes = true;
	//product prices
	private string unlockAllPrice = "4.99$";
	//on Singleton instance
	public static ZenvirixCMS Instance
	{
		get
		{
			// Falls back to a scene search on first use; returns null while no ZenvirixCMS exists
			// in a loaded scene.
			if (instance == null)
            {
				instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
			}
			return instance;
		}
	}
	void Awake() {

		// Renamed to the class name so that native callbacks addressed by object name reach this
		// object.
		gameObject.name = this.GetType().Name;
		// dont destroy on load
		if (transferObjectsBetweenScenes) {
			// The first instance is kept; the copy laid out again with its scene destroys itself.
			if (instance != null && instance != this) {
				Destroy(gameObject);
				return;
			}
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	void Start(){
		// Asks the native side for the native ad placement; the reply arrives later through
		// NativeAdsResults.
		GetNativeAdPlacement();
	}

    /// <summary>
    /// Stores where to go and what to show, then switches to the "loading" scene, which is expected
    /// to call ShowAdInLoading.
    /// </summary>
    public void InitializeLoading(string scene, string action, bool showAd)
    {
        nextScene = scene;
        nextAction = action;
        nextShowAd = showAd;
        SceneManager.LoadScene("loading");
    }

    /// <summary>
    /// With an ad pending, the scene change is deferred until the native side calls AdDidWait;
    /// otherwise it loads the target scene at once.
    /// </summary>
    public void ShowAdInLoading()
    {
        if (nextShowAd)
        {
            StartCMSAction(nextAction);
        }
        else
        {
            SceneManager.LoadScene(nextScene);
            // Cleared only after LoadScene, so the queued target is not lost before the load is
            // requested.
            nextScene = String.Empty;
            nextAction = String.Empty;
        }
    }

    #region alert
    //##################################
    //###  Messages from ZenvirixCMS
    //##################################
    // Privi Messages are alerts from native code, its handeling system events. 
    // ex. CMSReady - CMS is ready to be used.
    // You call it from StartCMSAction("name_of_action")

    private void Logger(string text)
	{
		//console output text
		Debug.Log (text);
	}
	/// <summary>
	/// Any message other than "true" or "false" leaves cmsReady unchanged and logs the previous
	/// status text.
	/// </summary>
	private void onCMSReady(string msg) {
		//msg can be: false or true
		switch (msg) {
		case "true":
			cmsReady = true;
			statusText = "CMS je inicijalizovan :)";
			break;
		case "false":
			statusText = "Doslo je do greske, CMS jos uvek nije inicijalizovan!";
			cmsReady = false;
			break;
		}
		Logger (statusText);
	}

    /// <summary>
    /// Does nothing unless an ad was queued, so a repeated callback cannot trigger a second scene
    /// load.
    /// </summary>
    public void AdDidWait()
    {
        if (nextShowAd)
        {
            // Reset first so that a later ShowAdInLoading without a new InitializeLoading goes
            // straight to the scene.
            nextShowAd = false;
            SceneManager.LoadScene(nextScene);
            nextScene = String.Empty;
            nextAction = String.Empty;
        }
    }

    public void TurnOffUserInteraction()
    {
        Logger("TurnOffUserInteraction");
        Input.TurnOffUserInteraction();
    }
    public void TurnOnUserInteraction()
    {
        Logger("TurnOnUserInteraction");
        Input.TurnOnUserInteraction();
    }
    

	// Alert listener for GET_VAL action result.
	private void ValueFromServer(string msg) {
		//[OptionTypeString IntergerValue]#[fieldName]#[VALUE]
		string[] inc = msg.Split ('#');
		// Expects at least three '#'-separated parts; fewer raise IndexOutOfRangeException,
		// because nothing catches it.
		string optionTypeString = inc [0];
		string fieldName = inc [1];
		string sValue = inc[2];



		statusText = "Procitana vrednost za option:" + optionTypeString + " i field:" + fieldName + " sa servera je: " + sValue;
		// The second part names the field, for example "dailyReward" in "opt#dailyReward#5".
		switch (fieldName)
        {
			case "dailyReward":
				break;
			case "facebookPostReward":
				break;
		}

		Logger (statusText);

	}

	//callback for BAnner ADV
	private void BannerAlert(string message) {
		switch(message){
		case "Ready":
			statusText = "Banner ready!";
			bannerReady = true;
			break;
		case "Unavailable":
			statusText = "Banner unavailable!";
			break;
		}
		Logger (statusText);
	}
	//callback for video finnished
	private void RewardFinished(string amount) {
		string won = string.Empty;
		// An empty amount logs just "Reward finnished" with no reward suffix.
		if (amount != string.Empty) {
			won = "Nagrade : " + amount;		
		} 
		statusText = "Reward finnished " + won;
		Logger (statusText);
	}

	//alert from native code
	//isActionLoadedResult : ready | notready # actionIDType
	//example: Ready#video (you can check every enum action with type StartCMSAction
	private void isActionLoadedResult(string fullMessage) {
        // Message format is state#type; with no '#' the access to inc[1] throws.
        string[] inc = fullMessage.Split('#');
		string message = inc [0];
		string actionIDType = inc [1]; //primer video, banner itd..

		// A ready "reward" action is started straight away, while other types are only logged; the
		// reward branch keeps the previous status text.
		if (actionIDType == "reward") {
			switch (message) {
			case "Ready":
				Instance.StartCMSAction ("Reward");
				break;
			case "NotReady":
				break;
			}		
		} else {
			switch (message) {
			case "Ready":
				statusText = "Action sa imenom: " + actionIDType + " je dostupan";
				break;
			case "NotReady":
				statusText = "Action sa imenom: " + actionIDType + " nije dostupan";
				break;
			}
		}
					
		Logger(statusText);
	}

	//ALERT method for CURRENT TIME

	private void CurrentTime(string date){
		// Throws FormatException unless the text exactly matches the pattern, for example
		// "05.03.2021 14:07:09".
		DateTime ServerCurrentTime = DateTime.ParseExact (date, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
		statusText = "Trenutno vreme na serveru je: " + ServerCurrentTime.ToString();

		Logger (statusText);
	}

    //native ads

    public void NativeAdsResults(string placementId)
    {
        // The parameter shadows the field, so this is the only place the field is written.
        this.placementId = placementId;
    }

    public void GetNativeAdPlacement()
    {
        Logger("Pauzirano za native reklamu");
        try
        {
            // Every native call goes through the current Unity activity; on other platforms the
            // exception is caught and only logged.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("getNativeId");
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!"); //error
        }
    }
		
	//telling android to share to all
	public void ShareToAll(string destination){
		Logger("Pauzirano za native reklamu");
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// The second argument is always an empty string.
					jo.Call("ShareToAll",destination,string.Empty);
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}

	//send to android native ad(banner)
	public void PausedForAd(){
		Logger("Pauzirano za native reklamu");
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("pauseForNativeAd");
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}

	//ovde je sve spojeno sa ACTION objektima
	//iskljucite actions da biste na windows platformi testirali.
	public void ShowBanner (string actionName) {
		statusText = "Kliknut je ShowBanner";
		Logger (statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("showBanner",actionName);
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}
	public void HideBanner () {
		statusText = "Kliknut je HideBanner";
		Logger (statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("hideBanner");	
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}
	// call method for Get CURRENT TIME 
	public void GetCurrentTimeFromServer(){
		statusText = "Kliknuto je GetCurrentTimeFromServer";
		Logger (statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("getCurrentTimeFromServer");	
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}

	/// <summary>
	/// This is the general entry point for native actions; its results come back through the alert
	/// callbacks above.
	/// </summary>
	public void StartCMSAction(string actionName) {
		statusText = "Kliknut je StartCMSAction za " + actionName;
		Logger (statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{	
					jo.Call("startAction",actionName);
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
			// No AdDidWait can come back, so a loading that waits for this ad goes on to its scene.
			AdDidWait();
		}

	}

	public void IsActionLoaded(string actionName){
		// Throws NullReferenceException on a null name before the try block is reached.
		statusText = "Kliknut je isActionLoaded za ID " + actionName.ToString();
		Logger (statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("isActionLoaded",actionName.ToString());	
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}

	//opcija (admin)#Field Type
	public void GetValueFromServer(string optionName, string valueName){
		// Null arguments throw here, outside the try block.
		statusText = "Kliknut je GetValueFromServer sa optionName-om: : " + optionName.ToString() + " valueName-om: " + valueName.ToString();
		Logger (statusText);
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("getValue",optionName,valueName);		
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}

    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    /* DEPRECATED */
    [Obsolete]
    private void VideoADAlert(string message) {
		// Unknown messages keep whatever status text was set last.
		switch(message){
			case "Ready":
				statusText = "VIDEO IS READY";
				break;
			case "NotReady":
				statusText = "VIDEO IS NOT READY";
				statusText = "Video nije dostupan"; 
				break;
			case "Started":
			statusText = "VIDEO AD STARTED";
				break;
			case "Ended":
				statusText = "VIDEO AD ENDED";
				break;
			case "Reward":
				statusText = "Dobio si nagradu od XXX coin-a"; 
				break;
		}
		Logger (statusText);
	} 

    [Obsolete]
    private void InterstitialStatus(string fullMessage){
		//Ready#ID ili NotReady#ID
        string[] inc = fullMessage.Split('#');
		string message = inc[0];
		string ID = inc[1];
		switch(message){
		case "Ready":
			statusText = "Interstitial sa ID-jem: " + ID + " je dostupan";
			break;
		case "NotReady":
			statusText = "Interstitial sa ID-jem: " + ID + " nije dostupan";
			break;
		}
		Logger (statusText);
	}
	//Prima vrednost sa servera GetValue()
    [Obsolete]
    private void ReturnedValueFromServer(string msg) {
		//[Value]#[OptionID]#[FieldID]  msg
        string[] inc = msg.Split('#');
		string value = inc [0];
		string optionID = inc [1];
		string fieldID= inc [2];

		// statusText is only set for the listed option/field pairs, and it is never logged here.
		switch (optionID) {
		case "10":
			switch (fieldID) {
			case "83":
				statusText = "Procitana vrednost 1 sa servera je: " + value + " , za optionID: " + optionID + " , za fieldID: " + fieldID;
				break;
			case "102":
				statusText = "Procitana vrednost 2 sa servera je: " + value + " , za optionID: " + optionID + " , za fieldID: " + fieldID;
				break;
			}

			break;

		case "12":
			switch (fieldID) {
			case "100":
				statusText = value + " , optionID: " + optionID + " , fieldID: " + fieldID;
				break;
			}

			break;
		}
	}

    //Pokazuje baner reklamu
    [Obsolete("ShowBranner(int ID) is deprecated")]
    public void ShowBanner(int ID) {
		statusText = "Kliknut je ShowBanner";
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("showBanner");
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}
		
    //Pozivanje metode GetValueFromServer
    [Obsolete("SetOptionID(int option_ID) is deprecated")]
    public void SetOptionID(int option_ID){
		// These feed the parameterless GetValueFromServer; calling that method before both setters
		// leaves nulls in these fields.
		optionID = option_ID.ToString ();
	}
    [Obsolete("SetFieldID(int field_ID) is deprecated")]
    public void SetFieldID(int field_ID){
		fieldID = field_ID.ToString ();
	}

    //Pokazuje video reklamu
    [Obsolete("ShowVideoAd(int ID) is deprecated")]
    public void ShowVideoAd(int ID) {
		
	}
    //Vraca status video reklame

    [Obsolete("IsVideoReady(int ID) is deprecated")]
    public void IsVideoReady(int ID){
        statusText = "Kliknut je isVideoReady za ID " + ID.ToString();
        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("isVideoReady", ID.ToString());	
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!"); //error
        }
    }
    //Vraca status interstitial reklame
    [Obsolete("IsInterstitialReady(int ID) is deprecated")]
    public void IsInterstitialReady(int ID){
		statusText = "Kliknut je IsInterstitialReady za ID " + ID.ToString();
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("IsInterstitialReady",ID.ToString());		
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}
    //Uzima vrednost sa servera
    //GetValue
    //argumenti: option_ID , field_ID
    //Vraca na ZenvirixCMS: ReturnedValueFromServer( nazad_poslat [field_value] # option_ID # field_ID
    [Obsolete("GetValueFromServerWithValues(int option_ID, int field_ID) is deprecated")]
    public void GetValueFromServerWithValues(int option_ID, int field_ID){
        statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + option_ID.ToString() + " , i fieldID-jem: " + field_ID.ToString();

        try
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("getValueFromServer",option_ID.ToString(),field_ID.ToString());		
                }
            }
        }
        catch
        {
            Logger("Error Contacting Android!"); //error
        }
    }

    //GetValue
    //argumenti: optionID, fieldID
    //Vraca na ZenvirixCMS: ReturnedValueFromServer( nazad_poslat [field_value]#option_ID#field_ID
    [Obsolete("GetValueFromServer() is deprecated")]
    public void GetValueFromServer(){
		// Throws if SetOptionID or SetFieldID was not called first, because the fields start as
		// null.
		statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + optionID.ToString() + " , i fieldID-jem: " + fieldID.ToString();

		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("getValueFromServer",optionID.ToString(),fieldID.ToString());		
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}
    //Pokazuje interstitial reklamu
    [Obsolete("ShowZenvirixCMSInterstial(int ID) is deprecated")]
    public void ShowZenvirixCMSInterstial(int ID) {
		statusText = "Kliknut je ShowInterstial/VideoAd sa ID-jem: " + ID.ToString();
		try
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("ShowZenvirixCMSInterstitial",ID.ToString());		
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!"); //error
		}
	}
	

   
	//NEW SHOP

	public void PriceInApp(string message){
	}

	//vraca koja je inapp kupljena iz android
	public void InAppPurchased(string message) {
		Debug.Log ("InAppPurchased: " + message);
		switch (message) {
		case "unlockAll":
			break;
		case "RemoveAds":
			break;
		}

	}
	//show ad
	public void ShowAd(string akcija){
				// Goes through Instance, which can be a different object from this one if a
				// duplicate exists.
				Instance.StartCMSAction (akcija);
			
	}
	//ovo je poziv metode za kupovinu
	public void Buy(string product){
		
	}
	/////////

	public void BuyUnlockAll(){
		// Buy has no body, so these purchase helpers currently do nothing.
		Buy("unlockAll"); //kupovina koju ste definisali u ZenvirixCMS paketu
	}

	public void BuyRemoveAds(){
		Buy("RemoveAds");  //kupovina koju ste definisali u ZenvirixCMS paketu
	}

	public void Restore(){
		Buy("Restore");  //kupovina koju ste definisali u ZenvirixCMS paketu
	}
}
#endregion
