/*
 * Drives the player bird: each unpaused frame Update runs animation, vertical motion, input and
 * tilt in that order, and these share BirdInerthia, BirdStatus and AnimStatus. BirdStatus 3 parks
 * the bird off screen and ignores taps, 2 bobs it in place with the tap prompt shown, and 1 moves
 * it by inertia under gravity. A tap sets upward inertia and turns status 2 into 1. A collision or
 * touching the floor runs Death once, which scores and then opens the death screen; Reset returns
 * to the idle state. BD, set here or by LoadBird, supplies every texture the animation reads.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FartyBirdSc : MonoBehaviour
{
	public BirdData BD;
	public Transform BDTransform;
	public float JumpPower;
	public float GravityPower;
	private float BirdPos;
	private float BirdInerthia;
	public float AnimSpeed;
	private float TrgRot;
	private Material MyMat;
	private int AnimCount;
	private float AnimTimer;
	public int AnimStatus;
	public AnimationCurve Rotfactor;
	public int BirdStatus = 3;
	public bool BirdDead;
	private SoundSc Sound;
	private float iniPos;
	private PauseSc Pause;
	private Transform TTF;

	public virtual void Start()
	{
		// Puts the bird 27.5% of the way across the camera view, keeping its y and z.
		var viewport = Camera.main.ViewportToWorldPoint(new Vector3(0.275f, 0f, 0f));
		Vector3 pos = transform.position;
		pos.x = viewport.x;
		transform.position = pos;
		// Frames are shown by swapping the main texture on this child material.
		MyMat = transform.FindChild("Plane").renderer.material;
		// BirdPos holds the flight height apart from the transform; iniPos is kept for Reset.
		BirdPos = transform.localPosition.y;
		iniPos = transform.localPosition.y;
		Sound = GameObject.Find("Main Camera").GetComponent<SoundSc>();
		Pause = GameObject.Find("PauseMenu").GetComponent<PauseSc>();
		TTF = GameObject.Find("TapToFly").transform;
	}

	public virtual void OnCollisionEnter()
	{
		StartCoroutine(Death());
	}

	public virtual void LoadBird(int Trg)
	{
		// The old skin object is destroyed first so only one remains under the bird.
		if (BDTransform)
		{
			UnityEngine.Object.Destroy(BDTransform.gameObject);
			BDTransform = null;
		}
		// The path is built from the pack number, e.g. Trg 2 loads "TilePack_2/BirdData".
		BDTransform = (Transform)Instantiate((Transform)Resources.Load("TilePack_" + Trg + "/BirdData", typeof(Transform)));
		BDTransform.parent = transform;
		BD = BDTransform.GetComponent<BirdData>();
		// Restarting the frame index keeps it inside the new skin's sequence.
		AnimCount = 0;
	}

	public virtual IEnumerator Death()
	{
		// Death is started by both collisions and the per-frame floor check, so this flag makes it
		// run once.
		if (!BirdDead)
		{
			// Inertia is zeroed but BirdStatus stays 1, so gravity in UpdateY keeps pulling the
			// dead bird down.
			BirdInerthia = 0;
			AnimStatus = 2;
			BirdDead = true;
			Sound.PlayDeath();
			GameObject.Find("Score").GetComponent<ScoreSc>().UpdateScore();
			GameObject.Find("Restart").GetComponent<tempRestart>().AnimateWhiteSplash();
			// The delay lets the white splash play before the death screen appears.
			yield return new WaitForSeconds(0.75f);
			GameObject.Find("Restart").GetComponent<tempRestart>().CallDeathGui();
		}
	}

	public virtual void Reset()
	{
		var viewport = Camera.main.ViewportToWorldPoint(new Vector3(0.275f, 0f, 0f));
		Vector3 pos = transform.position;
		pos.x = viewport.x;
		transform.position = pos;
		Vector3 localPos = transform.localPosition;
		localPos.y = iniPos;
		transform.localPosition = localPos;
		BirdPos = transform.localPosition.y;
		BirdInerthia = 0;
		BirdStatus = 2;
		AnimStatus = 0;
		BirdDead = false;
		Vector3 angles = transform.eulerAngles;
		angles.z = 0;
		transform.eulerAngles = angles;
	}

	public virtual void Update()
	{
		if (!Pause.pauseActive)
		{
			UpdateAnimathion();
			UpdateY();
			UpdateInput();
			UpdateRotathion();
		}
		// Status 3 forces x to -2 every frame, overriding the placement from Start and Reset.
		if (BirdStatus == 3)
		{
			Vector3 pos = transform.position;
			pos.x = -2f;
			transform.position = pos;
		}
		// These two checks keep the tap prompt visible exactly while status is 2.
		if (TTF.renderer.enabled && BirdStatus != 2)
		{
			TTF.renderer.enabled = false;
		}
		if (!TTF.renderer.enabled && BirdStatus == 2)
		{
			TTF.renderer.enabled = true;
		}
	}

	public virtual void UpdateRotathion()
	{
		if (BirdStatus == 1)
		{
			// A dead bird turns nose down only while above -0.7, so its angle freezes once it
			// reaches the floor.
			if (BirdDead)
			{
				TrgRot = -90;
				if (transform.localPosition.y > -0.7f)
				{
					Vector3 angles = transform.eulerAngles;
					angles.z = Mathf.LerpAngle(angles.z, TrgRot, Time.deltaTime * Rotfactor.Evaluate(BirdInerthia));
					transform.eulerAngles = angles;
				}
			}
			else if (BirdInerthia > -0.015f)
			{
				TrgRot = 25;
				if (AnimStatus != 0 && AnimStatus != 3)
				{
					AnimStatus = 0;
				}
				Vector3 angles = transform.eulerAngles;
				angles.z = Mathf.LerpAngle(angles.z, TrgRot, Time.deltaTime * 10);
				transform.eulerAngles = angles;
			}
			else
			{
				// Falling faster sets the falling frames, overriding a squeak, and turns faster as
				// the Rotfactor curve rises with inertia.
				TrgRot = -90;
				AnimStatus = 1;
				Vector3 angles = transform.eulerAngles;
				angles.z = Mathf.LerpAngle(angles.z, TrgRot, Time.deltaTime * Rotfactor.Evaluate(BirdInerthia));
				transform.eulerAngles = angles;
			}
		}
	}

	public virtual void UpdateInput()
	{
		// Taps are ignored when dead, parked, or when the pause menu consumed the click.
		if (Input.GetButtonDown("Fire1") && !BirdDead && !Pause.PauseClick && BirdStatus != 3)
		{
			if (BirdStatus == 2)
			{
				BirdStatus = 1;
			}
			// A jump replaces inertia rather than adding to it, e.g. JumpPower 3 gives 0.03 units
			// per frame.
			BirdInerthia = JumpPower * 0.01f;
			// The integer range excludes 16, so one tap in 16 squeaks instead of flapping.
			if (UnityEngine.Random.Range(0, 16) < 1)
			{
				StartCoroutine(Sqeek());
			}
			else
			{
				Sound.PlayWing();
			}
		}
	}

	public virtual IEnumerator Sqeek()
	{
		AnimStatus = 3;
		Sound.PlaySkweek();
		yield return new WaitForSeconds(0.3f);
		// Only a squeak still on screen is handed to status 2; while flying, UpdateRotathion then
		// moves 2 on to 0 or 1.
		if (AnimStatus == 3)
		{
			AnimStatus = 2;
		}
	}

	public virtual void UpdateY()
	{
		if (BirdStatus == 2)
		{
			Vector3 pos = transform.localPosition;
			// The target bobs between 0.02 and 0.12 over a one-second cycle, eased toward at rate
			// 3; BirdPos is unchanged, so flight starts from BirdPos.
			pos.y = Mathf.Lerp(pos.y, Mathf.PingPong(Time.time * 0.2f, 0.1f) - 0.05f + 0.07f, Time.deltaTime * 3);
			transform.localPosition = pos;
		}
		if (BirdStatus == 1)
		{
			// Position moves by inertia once per frame, while gravity is scaled by frame time; the
			// clamp caps falling at 0.035 per frame.
			BirdPos += BirdInerthia;
			Vector3 pos = transform.localPosition;
			pos.y = BirdPos;
			transform.localPosition = pos;
			BirdInerthia += Time.deltaTime * GravityPower;
			BirdInerthia = Mathf.Clamp(BirdInerthia, -0.035f, 10f);
		}
		// The floor clamp of -0.72 sits below the -0.7 death line, so a bird resting on the floor
		// keeps starting Death and relies on its guard.
		BirdPos = Mathf.Clamp(BirdPos, -0.72f, 1f);
		Vector3 clampedPos = transform.localPosition;
		clampedPos.y = Mathf.Clamp(clampedPos.y, -0.72f, 1f);
		transform.localPosition = clampedPos;
		if (transform.localPosition.y < -0.7f)
		{
			StartCoroutine(Death());
		}
	}

	public virtual void UpdateAnimathion()
	{
		// Every AnimSpeed seconds the next AnimSequense entry picks a BistT frame; with four
		// entries the index goes 3 to 0.
		if (AnimStatus == 0 && Time.time > AnimTimer)
		{
			AnimTimer = Time.time + AnimSpeed;
			MyMat.SetTexture("_MainTex", BD.BistT[BD.AnimSequense[AnimCount]]);
			AnimCount++;
			if (AnimCount > BD.AnimSequense.Length - 1)
			{
				AnimCount = 0;
			}
		}
		if (AnimStatus == 1)
		{
			int texture;
			// For example inertia -0.03 shows BistT[0] and -0.02 shows BistT[2].
			if (BirdInerthia < -0.025f)
			{
				texture = 0;
			}
			else if (BirdInerthia < -0.03f)
			{
				texture = 1;
			}
			else
			{
				texture = 2;
			}
			MyMat.SetTexture("_MainTex", BD.BistT[texture]);
		}
		// Status 2 shows the death frame, status 3 the squeak frame.
		if (AnimStatus == 2)
		{
			MyMat.SetTexture("_MainTex", BD.SubT[1]);
		}
		if (AnimStatus == 3)
		{
			MyMat.SetTexture("_MainTex", BD.SubT[0]);
		}
	}
}
