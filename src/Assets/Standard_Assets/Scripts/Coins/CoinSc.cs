/*
 * Animated pickup: while Active it stays visible and cycles Textures every AnimSpeed seconds. When
 * its trigger is entered while the bird lives, it adds one point, deactivates, plays a sound and
 * checks score achievements. Nothing here sets Active back to true.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinSc : MonoBehaviour
{
	public Texture[] Textures;
	public float AnimSpeed;
	private float AnimTimer;
	private Material MyMat;
	private int AnimCount;
	private ScoreSc Score;
	private SoundSc Sound;
	private FartyBirdSc Bird;
	public bool Active;

	public virtual void Start()
	{
		MyMat = transform.renderer.material;
		Score = GameObject.Find("Score").GetComponent<ScoreSc>();
		Sound = GameObject.Find("Main Camera").GetComponent<SoundSc>();
		Bird = GameObject.Find("Bird").GetComponent<FartyBirdSc>();
	}

	public virtual void Update()
	{
		// Visibility follows Active, so collecting the coin hides it on the next frame.
		if (Active && !transform.renderer.enabled)
		{
			transform.renderer.enabled = true;
		}
		if (!Active && transform.renderer.enabled)
		{
			transform.renderer.enabled = false;
		}
		if (Active && AnimTimer < Time.time)
		{
			AnimTimer = Time.time + AnimSpeed;
			MyMat.SetTexture("_MainTex", Textures[AnimCount]);
			AnimCount++;
			if (AnimCount > Textures.Length - 1)
			{
				AnimCount = 0;
			}
		}
	}

	public virtual void CheckAchivement()
	{
		// Only a new best score unlocks anything, and thresholds are strict: 21 passes the 10 and
		// 20 checks, but 10 passes none.
		if (Score.SessionScore > Score.MaxScore)
		{
			if (Score.SessionScore > 10)
			{
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_10", true);
			}
			if (Score.SessionScore > 20)
			{
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_20", true);
			}
			if (Score.SessionScore > 30)
			{
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_30", true);
			}
			if (Score.SessionScore > 50)
			{
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_50", true);
			}
			if (Score.SessionScore > 100)
			{
				PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_100", true);
			}
		}
	}

	public virtual void OnTriggerEnter()
	{
		// The Active check stops one coin scoring twice.
		if (Active && !Bird.BirdDead)
		{
			Score.SessionScore = Score.SessionScore + 1;
			Active = false;
			Sound.PlayCoin();
			CheckAchivement();
		}
	}
}
