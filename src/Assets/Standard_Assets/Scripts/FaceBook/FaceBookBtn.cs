/*
 * Posts the score as a status update through TwitterAndroid. The collider follows renderer
 * visibility so a hidden button takes no taps. A tap on it posts at once, or opens the login
 * dialog and then polls once per second, posting when login succeeds.
 */
using System;
using UnityEngine;

[Serializable]
public class FaceBookBtn : MonoBehaviour
{
	private ScoreSc Score;
	private bool WaitForLogin;
	private float WaitTimer;

	public virtual void Start()
	{
		TwitterAndroid.init("TWITTER_CONSUMER_KEY", "TWITTER_CONSUMER_SECRET");
		Score = GameObject.Find("Score").GetComponent<ScoreSc>();
	}

	public virtual void Update()
	{
		if (transform.renderer.enabled && !collider.enabled)
		{
			collider.enabled = true;
		}
		if (!transform.renderer.enabled && collider.enabled)
		{
			collider.enabled = false;
		}
		if (WaitForLogin && WaitTimer < Time.time)
		{
			WaitTimer = Time.time + 1;
			if (TwitterAndroid.isLoggedIn())
			{
				WaitForLogin = false;
				Tweet();
			}
		}
		if (Input.GetButtonDown("Fire1"))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			var hit = default(RaycastHit);
			// Only this button's collider is tested, up to 100 units away.
			if (collider.Raycast(ray, out hit, 100f))
			{
				if (!TwitterAndroid.isLoggedIn())
				{
					WaitForLogin = true;
					TwitterAndroid.showLoginDialog();
				}
				else
				{
					Tweet();
				}
			}
		}
	}

	public virtual void Tweet()
	{
		GameObject.Find("Main Camera").GetComponent<SoundSc>().PlaySkweek();
		// For example a subScore of 12 posts "Lol - 12".
		string newState = "Lol - " + Score.subScore.ToString();
		TwitterAndroid.postUpdate(newState);
	}
}
