using UnityEngine;

public class TheChartButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		UIManager.GetInstance().ShowView(UIManager.SHOP_VIEW);
	}
}
