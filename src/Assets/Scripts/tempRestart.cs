/*
 * Runs the game-over screen. CallDeathGui shows the panel, fills in the best, session and total
 * scores, and awards a medal. It then submits the session score to a leaderboard, clears the
 * session through ScoreSc.SaveScore, and shows either the rate popup or an interstitial ad. While
 * Bird.BirdDead is set, Update turns taps into a restart, a return to the menu or an answer to the
 * rate popup. Update also drives the back plate: BackPlateAnimS 0 hides it, 1 plays a white flash
 * with camera shake, and 2 fades in a black mask. Play counts, popup timing, the rating choice and
 * unlocks persist across runs in PlayerPrefs.
 */
using System;
using UnityEngine;

[Serializable]
public class tempRestart : MonoBehaviour
{
    private FartyBirdSc Bird;
    private FartyPoolSc Pool;
    private Renderer BlackPlate;
    public bool Active;
    private int BackPlateAnimS;
    /// <summary>
    /// AnimTimer holds the splash start time in state 1 but the current mask value in state 2.
    /// </summary>
    private float AnimTimer;
    public AnimationCurve WhiteSplashAnim;
    public Transform[] MenuParts;
    /// <summary>
    /// Text and TextS are walked with one index, so TextS needs at least as many entries as Text.
    /// </summary>
    public TextMesh[] Text;
    public TextMesh[] TextS;
    public Renderer[] ScoreDisplay;
    public Renderer Medal;
    public Texture[] MedalTex;
    public Collider HomeBtn;
    private Transform Campoint;
    private Vector3 ShakePoint;
    private bool RateOn;
    public Collider[] Btns;
    private GameObject Rate;
    public TextMesh[] RateText;
    public GameObject[] RateCharacter;
    private int CharToUnlock;
    public virtual void Start()
    {
        this.Bird = GameObject.Find("Bird").GetComponent<FartyBirdSc>();
        this.Pool = GameObject.Find("Main Camera").GetComponent<FartyPoolSc>();
        this.BlackPlate = base.transform.FindChild("BlackPlate").renderer;
        this.Medal = base.transform.FindChild("Medal").renderer;
        this.Rate = base.transform.FindChild("Rate").gameObject;
        this.Campoint = GameObject.Find("Main Camera").transform;
        // ChartPoop is zeroed on every start. If PlayTime already exceeds 12 from earlier
        // sessions, the first death in this one can show an ad.
        PlayerPrefs.SetInt("ChartPoop", 0);
    }
    public virtual void Update()
    {
        // Taps count only while Bird.BirdDead is set. CallDeathGuiOff also switches off the
        // restart and home colliders.
        if (Input.GetButtonDown("Fire1") && this.Bird.BirdDead)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = default(RaycastHit);
            if (this.collider.Raycast(ray, out hit, 100f))
            {
                // A restart adds one play to PlayTime, which both the rate popup and the ad timing
                // compare against.
                PlayerPrefs.SetInt("PlayTime", (PlayerPrefs.GetInt("PlayTime") + 1));
                this.Pool.ResetAll();
                this.CallDeathGuiOff();
            }
            else if (this.HomeBtn.Raycast(ray, out hit, 100f))
            {
                this.GoToMainMenu();
            }
            if (this.RateOn)
            {
                // Rated 1 delays the next popup by 10 more plays in RatePopCheck. Rated 2 stops
                // the popup for good and unlocks CharToUnlock.
                if (this.Btns[0].Raycast(ray, out hit, 100f))
                {
                    PlayerPrefs.SetInt("Rated", 1);
                    this.CallRateOff();
                }
                else if (this.Btns[1].Raycast(ray, out hit, 100f))
                {
                    PlayerPrefs.SetInt("Rated", 2);
                    PlayerPrefs.SetInt("RateUnlock_" + this.CharToUnlock, 1);
                    this.CallRateOff();
                    Application.OpenURL("market://details?id=com.TorriTix.PixelWings");
                }
            }
        }
        if (this.BackPlateAnimS != 0 && !this.BlackPlate.enabled)
        {
            this.BlackPlate.enabled = true;
        }
        if (this.BackPlateAnimS == 0 && this.BlackPlate.enabled)
        {
            this.BlackPlate.enabled = false;
        }
        if (this.BackPlateAnimS == 2)
        {
            // Eases the mask toward 0.3. At 60 fps each frame closes 5 percent of the gap, so
            // starting from 0 the first frame sets 0.015.
            this.AnimTimer = Mathf.Lerp(this.AnimTimer, 0.3f, Time.deltaTime * 3);
            this.BlackPlate.material.SetFloat("_Mask", this.AnimTimer);
        }
        if (this.BackPlateAnimS == 1)
        {
            this.BlackPlate.material.SetFloat("_Mask", this.WhiteSplashAnim.Evaluate((Time.time - this.AnimTimer)));
            // Integer Range(-1, 1) returns -1 or 0. Each frame the camera therefore sits either at
            // ShakePoint or offset negatively by the curve value times 0.02.
            float shakeX = this.ShakePoint.x + UnityEngine.Random.Range(-1, 1) * this.WhiteSplashAnim.Evaluate((Time.time - this.AnimTimer)) * 0.02f;
            Vector3 camPos = this.Campoint.position;
            camPos.x = shakeX;
            this.Campoint.position = camPos;
            float shakeY = this.ShakePoint.y + UnityEngine.Random.Range(-1, 1) * this.WhiteSplashAnim.Evaluate((Time.time - this.AnimTimer)) * 0.02f;
            camPos = this.Campoint.position;
            camPos.y = shakeY;
            this.Campoint.position = camPos;
            // Putting the camera back at ShakePoint removes whatever shake offset the last frame
            // left.
            if (this.WhiteSplashAnim.length < Time.time - this.AnimTimer)
            {
                this.BackPlateAnimS = 0;
                this.Campoint.position = this.ShakePoint;
            }
        }
    }
    public virtual void AnimateWhiteSplash()
    {
        this.ShakePoint = this.Campoint.position;
        this.AnimTimer = Time.time;
        this.BackPlateAnimS = 1;
        this.BlackPlate.material.SetColor("_Color", Color.white);
    }
    public virtual void CallDeathGui()
    {
        this.AnimateBlackSplash();
        for (int i = 0; i < this.MenuParts.Length; i++)
        {
            this.MenuParts[i].renderer.enabled = true;
        }
        for (int i = 0; i < this.Text.Length; i++)
        {
            this.Text[i].renderer.enabled = true;
            this.TextS[i].renderer.enabled = true;
        }
        for (int i = 0; i < this.ScoreDisplay.Length; i++)
        {
            this.ScoreDisplay[i].enabled = false;
        }
        // Index 1 shows the best score, 3 this run and 4 the running total. Each shadow text gets
        // the same string.
        ScoreSc myScore = GameObject.Find("Score").GetComponent<ScoreSc>();
        this.Text[1].text = myScore.MaxScore.ToString();
        this.TextS[1].text = myScore.MaxScore.ToString();
        this.Text[3].text = myScore.SessionScore.ToString();
        this.TextS[3].text = myScore.SessionScore.ToString();
        this.Text[4].text = myScore.GlobalScore.ToString();
        this.TextS[4].text = myScore.GlobalScore.ToString();
        int ss = myScore.SessionScore;
        this.PasteScores(ss);
        // Medal thresholds: 30 or more picks MedalTex[2], 20 to 29 MedalTex[1], and 10 to 19
        // MedalTex[0]. Below 10 hides the medal, so 24 shows MedalTex[1].
        if (ss >= 30)
        {
            this.Medal.enabled = true;
            this.Medal.material.SetTexture("_MainTex", this.MedalTex[2]);
        }
        else if (ss >= 20)
        {
            this.Medal.enabled = true;
            this.Medal.material.SetTexture("_MainTex", this.MedalTex[1]);
        }
        else if (ss >= 10)
        {
            this.Medal.enabled = true;
            this.Medal.material.SetTexture("_MainTex", this.MedalTex[0]);
        }
        else
        {
            this.Medal.enabled = false;
        }
        // SaveScore zeroes SessionScore, so it must come after the texts, PasteScores and the
        // medal have read it.
        myScore.SaveScore();
        this.transform.collider.enabled = true;
        this.HomeBtn.enabled = true;
        // RatePopCheck runs first and records PopTime whenever it passes, even if RateCharCheck
        // then returns null and the ad check runs instead.
        if (this.RatePopCheck() && this.RateCharCheck() != null)
        {
            this.CallRatePop((int) this.RateCharCheck());
        }
        else
        {
            this.CheckChartBoost();
        }
    }
    public virtual void CheckChartBoost()
    {
        int PlayTime = PlayerPrefs.GetInt("PlayTime");
        int ChartPoop = PlayerPrefs.GetInt("ChartPoop");
        // Example: PlayTime 13 against ChartPoop 0 shows an ad and stores 9 to 12, so the next ad
        // needs PlayTime above 21 to 24.
        if (PlayTime > (ChartPoop + 12))
        {
            Chartboost.showInterstitial(null);
            PlayerPrefs.SetInt("ChartPoop", (PlayTime + UnityEngine.Random.Range(-4, 0)));
        }
    }
    /// <summary>
    /// Maps the stored best score to a character number as a boxed int: under 10 gives 1, 10 to 19
    /// gives 2, 20 to 29 gives 3, and 30 or more gives null.
    /// </summary>
    public virtual object RateCharCheck()
    {
        int mx = PlayerPrefs.GetInt("MaxScore");
        return mx < 10 ? (object) 1 : (mx < 20 ? (object) 2 : (mx < 30 ? (object) 3 : null));
    }
    public virtual bool RatePopCheck()
    {
        // Example: with PopTime 5 and Rated unset, PlayTime must pass 12. With Rated 1 it must
        // pass 22, and Rated 2 never shows the popup.
        int PopTime = PlayerPrefs.GetInt("PopTime");
        int PlayTime = PlayerPrefs.GetInt("PlayTime");
        int Diff = 0;
        if (PlayerPrefs.GetInt("Rated") == 1)
        {
            Diff = 10;
        }
        if (PlayerPrefs.GetInt("Rated") != 2 && PlayTime > ((PopTime + 7) + Diff))
        {
            PlayerPrefs.SetInt("PopTime", PlayTime);
            return true;
        }
        return false;
    }
    public virtual void AnimateBlackSplash()
    {
        this.BackPlateAnimS = 2;
        this.BlackPlate.material.SetColor("_Color", Color.black);
        this.AnimTimer = 0;
    }
    public virtual void CallDeathGuiOff()
    {
        // State 0 makes Update switch the back plate off on the next frame.
        this.BackPlateAnimS = 0;
        for (int i = 0; i < this.MenuParts.Length; i++)
        {
            this.MenuParts[i].renderer.enabled = false;
        }
        for (int i = 0; i < this.Text.Length; i++)
        {
            this.Text[i].renderer.enabled = false;
            this.TextS[i].renderer.enabled = false;
        }
        for (int i = 0; i < this.ScoreDisplay.Length; i++)
        {
            this.ScoreDisplay[i].enabled = true;
        }
        this.Medal.enabled = false;
        // Disabling both colliders stops restart and home taps while the panel is hidden.
        this.transform.collider.enabled = false;
        this.HomeBtn.enabled = false;
    }
    public virtual void PasteScores(int SesScore)
    {
        // Scores are only submitted when signed in. CurrentChar 1 to 4 picks the leaderboard, and
        // any other value leaves LeaderboardId null.
        if (PlayGameServices.isSignedIn())
        {
            int CurTrg = GameObject.Find("MainMenu").GetComponent<Mainmenu>().CurrentChar;
            string LeaderboardId = null;
            if (CurTrg == 1)
            {
                LeaderboardId = "LEADERBOARD_ID_CHAR_1";
            }
            if (CurTrg == 2)
            {
                LeaderboardId = "LEADERBOARD_ID_CHAR_2";
            }
            if (CurTrg == 3)
            {
                LeaderboardId = "LEADERBOARD_ID_CHAR_3";
            }
            if (CurTrg == 4)
            {
                LeaderboardId = "LEADERBOARD_ID_CHAR_4";
            }
            PlayGameServices.submitScore(LeaderboardId, SesScore);
        }
    }
    public virtual void GoToMainMenu()
    {
        this.CallDeathGuiOff();
        GameObject.Find("MainMenu").GetComponent<Mainmenu>().StartMenu();
    }
    public virtual void CallRatePop(int TrgChar)
    {
        // The death panel is hidden while the popup is up and comes back through CallRateOff once
        // a rate button is pressed.
        this.CallDeathGuiOff();
        this.RateOn = true;
        this.Rate.SetActive(true);
        string CharName = null;
        if (TrgChar == 1)
        {
            CharName = "Mustache Leo";
        }
        if (TrgChar == 2)
        {
            CharName = "Awesome Bee";
        }
        if (TrgChar == 3)
        {
            CharName = "Mr.Burger";
        }
        // TrgChar must be 1 to 3, since it indexes RateCharacter from 0 and only those values get
        // a name.
        this.RateCharacter[TrgChar - 1].SetActive(true);
        this.CharToUnlock = TrgChar;
        this.RateText[0].text = "Rate Our Game\nto get\n" + CharName + "!";
        this.RateText[1].text = "Rate Our Game\nto get\n" + CharName + "!";
        this.RateCharacter[TrgChar - 1].SetActive(true);
    }
    public virtual void CallRateOff()
    {
        // Brings back the panel CallDeathGui showed, with the score texts still holding their
        // earlier values, and hides every popup character.
        this.Rate.SetActive(false);
        this.AnimateBlackSplash();
        for (int i = 0; i < this.MenuParts.Length; i++)
        {
            this.MenuParts[i].renderer.enabled = true;
        }
        for (int i = 0; i < this.Text.Length; i++)
        {
            this.Text[i].renderer.enabled = true;
            this.TextS[i].renderer.enabled = true;
        }
        for (int i = 0; i < this.ScoreDisplay.Length; i++)
        {
            this.ScoreDisplay[i].enabled = false;
        }
        for (int i = 0; i < this.RateCharacter.Length; i++)
        {
            this.RateCharacter[i].SetActive(false);
        }
        this.transform.collider.enabled = true;
        this.HomeBtn.enabled = true;
    }
}
