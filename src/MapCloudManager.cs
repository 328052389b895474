/*
 * Fills the map with a column of clouds of random size and alpha. Start registers the singleton
 * and builds the column once.
 */
using UnityEngine;

public class MapCloudManager : MonoBehaviour {
	private static MapCloudManager _instance;
	public GameObject cloudBaseObj;

	public static MapCloudManager GetInstance()
	{
		return _instance;
	}

	void Start () {
		_instance = this;
		
		InitAllClouds();
	}
	
	public int startPos = 1500;
	public int cloudSizeMin = 400;
	public int cloudSizeMax = 600;
	public float cloudAlphaMin = 0.5f;
	public float cloudAlphaMax = 0.9f;
	
	public int MAX_POS = 9700;
	public int yAboveTopStage = 800;
	
	public void InitAllClouds(){
		//first one
		
		float sy = startPos;
		// The base cloud is reused as the first cloud, and every later cloud is cloned from it.
		int sz = 0;
		
		GameObject newCloud;
		int cloudName = 1;
		//first cloud
		float alpha = Random.Range(cloudAlphaMin, cloudAlphaMax);
		// The integer Random.Range excludes its maximum, so sizes run from 400 to 599.
		sz = Random.Range(cloudSizeMin, cloudSizeMax);
		cloudBaseObj.transform.localPosition = new Vector3(0, sy, 0);
		cloudBaseObj.transform.localScale = new Vector3(sz, sz, 1);
		cloudBaseObj.name = "cloud" + cloudName.ToString("00");
		UISprite _sprite = cloudBaseObj.GetComponent(typeof(UISprite)) as UISprite;
		_sprite.alpha = alpha;
		//the rest
		
		while(sy < MAX_POS){
			alpha = Random.Range(cloudAlphaMin, cloudAlphaMax);
			sz = Random.Range(cloudSizeMin, cloudSizeMax);
			sy +=sz/2;
			newCloud = GameObject.Instantiate(cloudBaseObj);
			cloudName++;
			newCloud.transform.parent = cloudBaseObj.transform.parent;
			// The "00" format pads to two digits, and numbers past 99 get three.
			newCloud.name = "cloud" + cloudName.ToString("00");
			newCloud.transform.localPosition = new Vector3(0, sy, 0);
			newCloud.transform.localScale = new Vector3(sz, sz, 1);
			_sprite = newCloud.GetComponent(typeof(UISprite)) as UISprite;
			_sprite.alpha = alpha;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
