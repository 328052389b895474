/*
 * Flies a gather bullet from its spawn point to TargetPos in a fixed 60 frames, trailing a line
 * behind it, and then reports its gatherType to StageManager. Start raises GameEngine's
 * FlyingGatherBulletNum and Update lowers it on arrival, so that count tracks bullets still in the
 * air. TargetPos and GatherType must be set before Start runs on the first frame.
 */
using System;
using UnityEngine;

public class GatherGeneralBulletScript : MonoBehaviour
{
	public GameObject trailPrefab;
	private const float speed = 400f;
	private Vector3 targetPos;
	private int gatherType;
	private int _frames;
	private float _speedFacter;
	private int FLY_FRAMES = 60;
	private int offsetDirection = 1;

	public Vector3 TargetPos
	{
		get
		{
			return this.targetPos;
		}
		set
		{
			this.targetPos = value;
		}
	}

	public int GatherType
	{
		get
		{
			return this.gatherType;
		}
		set
		{
			this.gatherType = value;
		}
	}

	private void Start()
	{
		this._frames = 0;
		this.offsetDirection = 2;
		GameEngine.GetInstance().FlyingGatherBulletNum++;
		// Moves the bullet 10 units down local z before flight; only x and y change after this.
		base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, base.transform.localPosition.z - 10f);
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.trailPrefab);
		gameObject.transform.parent = base.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		// The trail is parented to the bullet so it follows it, offset 2 units along local z.
		gameObject.transform.localPosition = new Vector3(0f, 0f, 2f);
		TrailRenderer trailRenderer = gameObject.GetComponent(typeof(TrailRenderer)) as TrailRenderer;
		trailRenderer.startWidth = 0.02f;
		trailRenderer.endWidth = 0.001f;
	}

	private void Update()
	{
		this._frames++;
		if (this._frames < this.FLY_FRAMES)
		{
			this._speedFacter += 0.001f;
			// Dividing the remaining gap by the frames left makes the path reach the target: at
			// frame 1 the bullet covers 1/59 of the gap, and at frame 59 the divisor is 1, so it
			// covers all of it.
			float stepX = (this.TargetPos.x - base.transform.position.x) / (float)(this.FLY_FRAMES - this._frames);
			float stepY = (this.TargetPos.y - base.transform.position.y) / (float)(this.FLY_FRAMES - this._frames);
			base.transform.position = new Vector3(base.transform.position.x + stepX, base.transform.position.y + stepY, base.transform.position.z);
			if (this.offsetDirection == 1)
			{
				base.transform.localPosition = new Vector3(base.transform.localPosition.x + (float)((this.FLY_FRAMES - this._frames) * 4) * Time.deltaTime, base.transform.localPosition.y, base.transform.localPosition.z);
				return;
			}
			// The sideways drift of (60 - frames) * 4 units per second shrinks toward zero near
			// the end. Each later step re-aims at the target, which bends the path into a curve.
			base.transform.localPosition = new Vector3(base.transform.localPosition.x - (float)((this.FLY_FRAMES - this._frames) * 4) * Time.deltaTime, base.transform.localPosition.y, base.transform.localPosition.z);
			return;
		}
		else
		{
			base.gameObject.name = "unnamed";
			// Destroy is deferred to the end of the frame, so the counter and report below still
			// run.
			UnityEngine.Object.Destroy(base.gameObject);
			GameEngine.GetInstance().FlyingGatherBulletNum--;
			StageManager.GetInstance().AddGatherType(this.gatherType);
			return;
		}
	}
}
