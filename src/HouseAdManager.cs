/*
 * Keeps a list of house ads with one picture per ad, stored across sessions in PlayerPrefs. At
 * Start it rebuilds the list from the saved config and saved pictures. It then downloads the
 * config again and fetches any picture whose version has changed. adItems, adTextures and
 * adTextureVersion are parallel arrays that share one index. Other code reads them through the
 * getters, a random picker and a count of usable pictures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;

public class HouseAdManager : MonoBehaviour {

	public bool logFlag=false;

	public const string HOUSE_AD_CONFIG_URL = "https://houseads.example/HouseAd/HouseAd.json";
	public const string HOUSE_AD_PIC_URL_PREFIX = "https://houseads.example/HouseAd/";

	public const string HOUSE_AD_CONFIG_JSON = "HouseAdConfigJsonString"; 
	private string configJsonString;

	public const string HOUSE_AD_PIC_TEXTURE = "HouseAdPic";
	public const string HOUSE_AD_PIC_TEXTURE_WIDTH = "HouseAdPicWidth";
	public const string HOUSE_AD_PIC_TEXTURE_HEIGHT = "HouseAdPicHeight";
	public const string HOUSE_AD_PIC_TEXTURE_VERSION = "HouseAdPicVersion";

	private const string MY_AD_LOG = "HouseAd";

	public string thisGameName="DotsConnect2";

	/// <summary>
	/// Filled in by ReadRecords and again by CheckAdPics; both allocate all three arrays at the
	/// config's length.
	/// </summary>
	private HouseAdItem[] adItems;
	private Texture2D[] adTextures;
	private int[] adTextureVersion;

	void Start () {
		_instance = this;

		// With no saved config this is the empty string, not null, so ReadRecords still goes on to
		// parse it.
		configJsonString = PlayerPrefs.GetString (HOUSE_AD_CONFIG_JSON,string.Empty);
		ReadRecords ();
		
		StartCoroutine(GetHouseAdConfig());
	}


	private static HouseAdManager _instance;
	private bool _displayPopupFlag = false;
	
	/// <summary>
	/// Runs its check once per manager: the flag is set before the count test, so a first call with
	/// fewer than two usable pictures uses up the popup for good.
	/// </summary>
	public void CheckHouseAdWindowPop (){
		if (_displayPopupFlag) {
			return;
		}
		_displayPopupFlag = true;
		if (GetHouseAdPicNumber () >= 2) {
			MessageWindow.GetInstance ().ShowHouseAdWindow();
		}
	}
	/// <summary>
	/// Rebuilds the ads from the saved config and keeps only saved pictures that pass the checks.
	/// JsonHelper is used only to get the item count; if it throws or returns null, the method
	/// leaves the arrays as they were.
	/// </summary>
	void ReadRecords(){
		
				
		if (configJsonString == null) {
			return;
		}
		try{
			adItems = JsonHelper.getJsonArray<HouseAdItem>(configJsonString);
		}catch(Exception e){
			if (logFlag) {
				Debug.Log ("ReadRecords  Exception =" + e);
			}
			return;
		}
		
		if (adItems == null) {
			if (logFlag) {
				Debug.Log ("ReadRecords  Aditems is null");
			}
			return;
		}
		var picNumber = adItems.Length;
		
		// The arrays are replaced rather than reused, so everything loaded before is dropped.
		adItems = new HouseAdItem[picNumber];
		adTextures = new Texture2D[picNumber];
		adTextureVersion = new int[picNumber];
		
		
		// Each array element is read by position: index 0 is the game name, then picture URL,
		// numeric version, Android package and iTunes id.
		var jsonArray = new JSONObject (configJsonString, -2, false, false);
		
		for (int i = 0; i < picNumber; i++) {
			adItems[i] = new HouseAdItem();

			var listItem = jsonArray.list[i];

			var gameNameItem = listItem.list[0];
			var picUrlItem = listItem.list[1];
			var picVersionItem = listItem.list[2];
			var packageIdItem = listItem.list[3];
			var itunesIdItem = listItem.list[4];
			
			adItems[i].GameName = gameNameItem.str;
			adItems[i].PicUrl = picUrlItem.str;
			adItems[i].PicVersion = (int)picVersionItem.n;
			adItems[i].GooglePackage = packageIdItem.str;
			adItems[i].iTunesId = itunesIdItem.str;
			
		}
		
		if (logFlag) {
			Debug.Log ("ReadRecords  Aditems.count =" + adItems.Length);
		}

		for(int i=0 ; i<adItems.Length ; i++){
			adTextures[i] = GetPicFromRecord(adItems[i].GameName);
			adTextureVersion[i]= PlayerPrefs.GetInt(HOUSE_AD_PIC_TEXTURE_VERSION+adItems[i].GameName,0);
			
			// A saved picture is kept only if it exists, has a positive saved version and is
			// larger than 100 in both width and height; otherwise the slot is cleared to null and
			// version 0.
			if(adTextures[i]!=null &&
			   adTextureVersion[i]>0 && 
			   adTextures[i].width > 100 && 
			   adTextures[i].height > 100){
			}else{
				adTextures[i]=null;
				adTextureVersion[i]=0;
			}
		}
	}

	/// <summary>
	/// Picks an ad at random. It starts at a random index v and walks the list in a circle; with 4
	/// ads and v=2 it checks 2, 3, 0, 1. It skips indexes in exceptIndex, empty slots and ads whose
	/// GameName equals thisGameName, and returns the first match.
	/// </summary>
	public Texture2D GetHouseAdTextureExcept(int[] exceptIndex,out int adIndex){
				
		var v = UnityEngine.Random.Range (0, adItems.Length);
		
		for(int i=0 ; i<adItems.Length ; i++){
			
			var k = (i+v)%adItems.Length;
			
			var exceptFlag=false;
			
			for(var z=0 ; z<exceptIndex.Length ; z++){
				if(exceptIndex[z]==k){
					exceptFlag=true;
					break;
				}
			}
			if( exceptFlag==false &&
			    adTextures[k]!=null && 
			   adTextureVersion[k]>0 &&
			   adItems[k].GameName.Equals(thisGameName)==false
			   ){
				adIndex = k;
				
				return adTextures[k];
			}
		}
		
		// No usable ad: the caller gets index -1 and a null texture.
		adIndex = -1;
		
		return null;
	}
	
	/// <summary>
	/// An out-of-range index, including the -1 from the picker, yields an empty string here and in
	/// the two getters below.
	/// </summary>
	public string GetHouseAdAndroidPackageId(int c){
		
		if (c < 0 || c >= adItems.Length) {
			return string.Empty;
		}

		return adItems [c].GooglePackage;
	}
	public string GetHouseAdiTunesId(int c){
		
		if (c < 0 || c >= adItems.Length) {
			return string.Empty;
		}
		
		return adItems [c].iTunesId;
	}
	public string GetHouseAdGameName(int c){
		
		if (c < 0 || c >= adItems.Length) {
			return string.Empty;
		}
		
		return adItems [c].GameName;
	}
	/// <summary>
	/// Counts slots that hold a texture with a positive version; gives 0 before any records are
	/// loaded.
	/// </summary>
	public int GetHouseAdPicNumber(){
		var v = 0;
		
		if (adTextures == null || adTextureVersion == null) {
			return v;
		}
		
		for(int i=0 ; i<adTextures.Length ; i++){
			if(adTextures[i]!=null && adTextureVersion[i]>0){
				v++;
			}
		}	
		
		return v;
	}
	
	
	/// <summary>
	/// Null until Start has run on a manager.
	/// </summary>
	public static HouseAdManager GetInstance(){
		return _instance;
	}
	
	/// <summary>
	/// Fetches the remote config. A network error or a status other than 200 leaves the cached
	/// state alone. On 200 the trimmed text is saved only if it differs from the current string,
	/// and the pictures are checked either way.
	/// </summary>
	private IEnumerator GetHouseAdConfig(){
		UnityWebRequest wwwDataConfig = UnityWebRequest.Get (HOUSE_AD_CONFIG_URL);
		yield return wwwDataConfig.Send();
		
		if (wwwDataConfig.isNetworkError) {
			if (logFlag) {
				Debug.Log ("HouseAd  !!!!!!!! www get house ad config error:" + wwwDataConfig.error);
			}
		} else if (wwwDataConfig.responseCode == 200) {
			var str = wwwDataConfig.downloadHandler.text.Trim();
			if (logFlag) {
				Debug.Log ("HouseAd  !!!!!!!! www get house ad config =" + str);
			}

			if (str.Equals (configJsonString) == false) {
				PlayerPrefs.SetString (HOUSE_AD_CONFIG_JSON, str);
				PlayerPrefs.Save ();
				configJsonString = str;
			}

			CheckAdPics();
		}
		wwwDataConfig.Dispose();
		
	}
 
	/// <summary>
	/// Parses the config the same way as ReadRecords, but then asks GetAdPicByUrl to load or
	/// download each picture.
	/// </summary>
	private void CheckAdPics(){
	
				
		if (configJsonString == null) {
			return;
		}
		try{
			adItems = JsonHelper.getJsonArray<HouseAdItem>(configJsonString);
		}catch(Exception e){
			if (logFlag) {
				Debug.Log ("CheckAdPics  Exception =" + e);
			}
			return;
		}
		
		if (adItems == null) {
			if (logFlag) {
				Debug.Log ("CheckAdPics  Aditems is null");
			}
			return;
		}
		var picNumber = adItems.Length;
		
		adItems = new HouseAdItem[picNumber];
		adTextures = new Texture2D[picNumber];
		adTextureVersion = new int[picNumber];
		
		
		var jsonArray = new JSONObject (configJsonString, -2, false, false);
		
		for (int i = 0; i < picNumber; i++) {
			adItems[i] = new HouseAdItem();
			
			var listItem = jsonArray.list[i];

			var gameNameItem = listItem.list[0];
			var picUrlItem = listItem.list[1];
			var picVersionItem = listItem.list[2];
			var packageIdItem = listItem.list[3];
			var itunesIdItem = listItem.list[4];
			
			adItems[i].GameName = gameNameItem.str;
			adItems[i].PicUrl = picUrlItem.str;
			adItems[i].PicVersion = (int)picVersionItem.n;
			adItems[i].GooglePackage = packageIdItem.str;
			adItems[i].iTunesId = itunesIdItem.str;
			
		}
		
		if (logFlag) {
			Debug.Log ("CheckAdPics  Aditems.count =" + adItems.Length);
		}

		for(int i=0 ; i<adItems.Length ; i++){
			// The picture URL is the fixed prefix plus the item's relative PicUrl.
			GetAdPicByUrl(adItems[i].GameName,HOUSE_AD_PIC_URL_PREFIX+adItems[i].PicUrl,adItems[i].PicVersion,i);
		}
	}
	/// <summary>
	/// Reuses the saved picture when a record exists and its saved version equals the config
	/// version; otherwise starts a download. Unlike ReadRecords, this path checks no size beyond
	/// the 100-pixel minimum in GetPicFromRecord.
	/// </summary>
	private void GetAdPicByUrl(string gameName,string picUrl,int picVersion,int index){
		if (logFlag) {
			Debug.Log("GetAdPicByUrl    gameName="+gameName);
			Debug.Log("GetAdPicByUrl    picUrl="+picUrl);
		}
		adTextures[index] = GetPicFromRecord(gameName);
		adTextureVersion[index] = PlayerPrefs.GetInt(HOUSE_AD_PIC_TEXTURE_VERSION+gameName,0);
		
		if(adTextures[index]!=null && adTextureVersion[index]==picVersion){
			if (logFlag) {
				Debug.Log ("GetAdPicByUrl    already have this texture.");
			}

		}else{
			StartCoroutine(GetAdPicByUrlCo(gameName,picUrl,picVersion,index));
		}
	}
	
	private IEnumerator GetAdPicByUrlCo(string gameName,string picUrl,int picVersion,int index){
		if (logFlag) {
			Debug.Log ("GetAdPicByUrlCo   gameName=" + gameName);
		}
		UnityWebRequest www = UnityWebRequestTexture.GetTexture(picUrl);
		yield return www.Send();
		
		if (www.isNetworkError) {
			if (logFlag) {
				Debug.Log ("GetAdPicByUrlCo  www error == " + www.error);
			}
		} else if (www.responseCode == 200) {
			// The 400x200 size is only a starting point; LoadImage resizes the texture to the
			// downloaded image's own size.
			adTextures [index] = new Texture2D (400, 200);
			adTextures [index].wrapMode = TextureWrapMode.Clamp;
			adTextures [index].LoadImage (www.downloadHandler.data);
			// The version is stored in memory and in PlayerPrefs before the picture is saved, so a
			// later start pairs the new version with whatever picture record is there.
			adTextureVersion [index] = picVersion;
			PlayerPrefs.SetInt (HOUSE_AD_PIC_TEXTURE_VERSION + gameName, picVersion);
			PlayerPrefs.Save ();
			
			SavePicToRecord (gameName, adTextures [index]);
		}
		www.Dispose();
	}
	
	/// <summary>
	/// Saves the texture as Base64 PNG under a key made from the prefix and gameName, with width
	/// and height under keys of their own.
	/// </summary>
	public void SavePicToRecord(string gameName, Texture2D texture){
		if (logFlag) {
			Debug.Log ("SavePicToRecord  enter");
		}

		var bytes = texture.EncodeToPNG();
		var encoded = Convert.ToBase64String(bytes);

		if (logFlag) {
			Debug.Log ("SavePicToRecord  SaveProfile length=" + encoded.Length);
		}

		PlayerPrefs.SetString(HOUSE_AD_PIC_TEXTURE+gameName, encoded);
		PlayerPrefs.SetInt(HOUSE_AD_PIC_TEXTURE_WIDTH+gameName, texture.width);
		PlayerPrefs.SetInt(HOUSE_AD_PIC_TEXTURE_HEIGHT+gameName, texture.height);

		if (logFlag) {
			Debug.Log ("SavePicToRecord  SaveProfile width=" + texture.width);
		}
		if (logFlag) {
			Debug.Log ("SavePicToRecord  SaveProfile width=" + texture.height);
		}
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Returns null when no picture is saved or when the saved width or height is below 100. For
	/// example, 120x100 passes here but fails the stricter above-100 check in ReadRecords.
	/// </summary>
	public Texture2D GetPicFromRecord(string gameName){
		var encoded = PlayerPrefs.GetString(HOUSE_AD_PIC_TEXTURE+gameName,null);
		if (encoded == null || encoded.Equals (string.Empty)) {
			return null;
		}

		var width = PlayerPrefs.GetInt(HOUSE_AD_PIC_TEXTURE_WIDTH+gameName);
		var height = PlayerPrefs.GetInt(HOUSE_AD_PIC_TEXTURE_HEIGHT+gameName);
		if (logFlag) {
			Debug.Log ("[" + gameName + "] texture width=" + width + " and height=" + height);
		}
		if (width < 100 || height < 100) {
			return null;
		}

		var bytes = Convert.FromBase64String(encoded);
		
		var texture = new Texture2D(width, height);
		
		texture.LoadImage(bytes);

		return texture;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
