/*
 * Relays a click on a house-ad list entry to the HouseAdList on its parent, passing the entry's
 * AdIndex after the click sound plays.
 */
using UnityEngine;

public class HouseAdListItem : MonoBehaviour {

	private HouseAdList adList;
	
	private int _adIndex;
	
	public int AdIndex{
		
		get{return _adIndex;}
		set{
			_adIndex = value;
		}
	}

	void Start () {
		adList = transform.parent.GetComponent (typeof(HouseAdList)) as HouseAdList;
	}
	
	void Update () {

	}

	void OnClick(){

		MusicManager.GetInstance ().PlayButtonClickSound ();

		adList.NotifyAdClicked (AdIndex);
	}
}
