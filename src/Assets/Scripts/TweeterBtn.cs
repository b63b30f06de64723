/*
 * Posts the last run's score as a status update when this button is tapped. If the user is not
 * logged in, a tap opens the login dialog and sets WaitForLogin. Update then polls the login state
 * until it succeeds, and posts at that point.
 */
using System;
using UnityEngine;

[Serializable]
public class TweeterBtn : MonoBehaviour
{
    private ScoreSc Score;
    private bool WaitForLogin;
    private float WaitTimer;
    public virtual void Start()
    {
        TwitterAndroid.init("TWITTER_CONSUMER_KEY", "TWITTER_CONSUMER_SECRET");
        this.Score = GameObject.Find("Score").GetComponent<ScoreSc>();
    }
    public virtual void Update()
    {
        if (base.transform.renderer.enabled && !base.collider.enabled)
        {
            base.collider.enabled = true;
        }
        if (!base.transform.renderer.enabled && base.collider.enabled)
        {
            base.collider.enabled = false;
        }
        // WaitTimer limits polling to once a second. It starts at 0, so the first check runs right
        // away.
        if (this.WaitForLogin && Time.time > this.WaitTimer)
        {
            this.WaitTimer = Time.time + 1;
            if (TwitterAndroid.isLoggedIn())
            {
                this.WaitForLogin = false;
                this.Tweet();
            }
        }
        if (Input.GetButtonDown("Fire1"))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = default(RaycastHit);
            if (base.collider.Raycast(ray, out hit, 100f))
            {
                if (!TwitterAndroid.isLoggedIn())
                {
                    this.WaitForLogin = true;
                    TwitterAndroid.showLoginDialog();
                    // Returning here leaves the post to the polling in Update.
                    return;
                }
                this.Tweet();
            }
        }
    }
    public virtual void Tweet()
    {
        GameObject.Find("Main Camera").GetComponent<SoundSc>().PlaySkweek();
        // subScore is used because CallDeathGui's SaveScore has already zeroed SessionScore by the
        // time this button can be tapped.
        string newState = "That was really hard, but I’ve just scored " + this.Score.subScore.ToString() + " points in #PixelWings! Try to beat me on Android http://pixelwings.example/hd";
        TwitterAndroid.postUpdate(newState);
    }
}
