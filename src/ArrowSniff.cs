/*
 * Makes an arrow sprite pulse while sniffing is switched on. Update raises the sprite's alpha each
 * frame and wraps it back to 0.6, and Sniff switches the pulse on or off.
 */
using UnityEngine;

public class ArrowSniff : MonoBehaviour {
	float tweenTime;
	UISprite _sprite;
	bool sniff;
	float alphaLevel = 0.6f;
	float alphaStep = 0.03f;

	// Use this for initialization
	void Start () {
		tweenTime = 0.2f;
		_sprite = GetComponent(typeof(UISprite)) as UISprite;
		sniff = false;
	}
	
	// Update is called once per frame
	void Update () {
		// From 0.6, thirteen steps of 0.03 reach 0.99 and the fourteenth reaches 1.02, so alpha
		// resets every fourteen frames.
		if(sniff){
			_sprite.alpha += alphaStep;
			if(_sprite.alpha > 1.0f){
				_sprite.alpha = alphaLevel;
			}
			_sprite.MarkAsChanged();
		}
	}

	/// <summary>
	/// Each finish callback returns once sniff is false, which ends any ping-pong chain of tweens.
	/// </summary>
	void FadeInFinish()
	{
		if(!sniff)
			return;
		Debug.Log("Arrow sniff pang");
		iTween.ColorTo(gameObject, iTween.Hash("color",new Color(1.0f,1.0f,1.0f,1.0f), "time",tweenTime,  "onComplete","FadeOutFinish","onCompleteTarget",gameObject));
	}

	void FadeOutFinish()
	{
		if(!sniff)
			return;
		Debug.Log("Arrow sniff ping");
		iTween.ColorTo(gameObject, iTween.Hash("color",new Color(1.0f,1.0f,1.0f,0.6f), "time",tweenTime,  "onComplete","FadeInFinish","onCompleteTarget",gameObject));
	}

	public void Sniff(bool f)
	{
		sniff = f;
		if(f){
		}else{
			// Turning off leaves the arrow at the resting alpha of 0.6.
			_sprite.alpha = alphaLevel;
		}
	}
}
