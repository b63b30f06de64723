/*
 * Runs the title and character-select screens. Start sets up the ad and game-service SDKs and
 * shows the title. Each click is raycast against the menu colliders to open character select or to
 * start a run. CurrentScreen gates input. CurScore is refreshed from ScoreSc.MaxScore when
 * character select opens, and it decides which of characters 2 to 4 can be picked. StartGame
 * passes the chosen number to FartyPoolSc.ChangePack and resets the bird. StartMenu goes back
 * through FartyPoolSc.ResetAll.
 */
using UnityEngine;

[System.Serializable]
public class Mainmenu : MonoBehaviour
{
	public GameObject[] Score;
	public GameObject[] Screen1;
	public GameObject[] Screen2;
	public TextMesh[] Text2;
	public TextMesh[] Text2S;
	
	public Collider TestCollider;
	public Collider[] CharacterBtns;
	public Transform[] characterTr;
	
	public Texture[] Switchtex;
	
	/// <summary>
	/// Best score used for the unlock checks; it is only refreshed in CharSelecthionMenu, so before
	/// that Update compares against whatever value is serialized on the component.
	/// </summary>
	public int CurScore;
	
	public void Start () {	
	Chartboost.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", "", "", true);
	Chartboost.cacheInterstitial(null);
		
	AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
	PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.Top, 0);
	PlayGameServices.setAchievementToastSettings(GPGToastPlacement.Top, 0);
	PlayGameServices.authenticate();
	
	
	
	StartMenu();
	}
	
	/// <summary>
	/// 1 while the title shows, 2 in character select, 0 during a run; any nonzero value lets
	/// Update react to clicks.
	/// </summary>
	private int CurrentScreen = 1;
	public void Update () {
		if (Input.GetButtonDown("Fire1") && CurrentScreen != 0)
		{	
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
		
			// Colliders are tested in order and only the first match acts, so TestCollider wins
			// over any character button behind it.
			if(TestCollider.Raycast(ray, out hit, 100f))
			{
				CharSelecthionMenu();
			}
			else if (CharacterBtns[0].Raycast(ray, out hit, 100f))//USR
				{
					StartGame(1);
				}
			else
			{
				// A hit on a character whose condition fails falls through to the next check, so
				// nothing starts. PlayerPrefs.GetInt returns 0 for a missing key, so an unset
				// RateUnlock flag leaves only the score threshold.
				if (CharacterBtns[1].Raycast(ray, out hit, 100f))//USA
				{
					if(CurScore >= 10 || PlayerPrefs.GetInt("RateUnlock_1") != 0)
					{
						StartGame(2);
						return;
					}
				}
				if (CharacterBtns[2].Raycast(ray, out hit, 100f))//Germany
				{
					if(CurScore >= 20 || PlayerPrefs.GetInt("RateUnlock_2") != 0)
					{
						StartGame(3);
						return;
					}
				}
				if (CharacterBtns[3].Raycast(ray, out hit, 100f))//France 
				{
					if(CurScore >= 30 || PlayerPrefs.GetInt("RateUnlock_3") != 0)
					{
						StartGame(4);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns to the title: shows Screen1 and the banner, hides the score, and calls ResetAll,
	/// which also saves the score and ends any pause.
	/// </summary>
	public void StartMenu(){
		CurrentScreen = 1;
		AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
		
		// Hide What Needed
		for(int i = 0; i < Score.Length; i++)Score[i].SetActive(false);
		for(int i = 0; i < Screen1.Length; i++)Screen1[i].SetActive(true);
		
		// reset All
		GameObject.Find("Main Camera").GetComponent<FartyPoolSc>().ResetAll();
		GameObject.Find("Bird").GetComponent<FartyBirdSc>().BirdStatus = 3;
	}
	
	public void CharSelecthionMenu(){
		CurrentScreen = 2;
		
		for(int i = 0; i < Screen1.Length; i++)Screen1[i].SetActive(false);
		for(int i = 0; i < Screen2.Length; i++)Screen2[i].SetActive(true);
		
		// Read before the checks below, which all compare against it; e.g. a best of 25 passes
		// characters 2 and 3 but not 4.
		CurScore = GameObject.Find("Score").GetComponent<ScoreSc>().MaxScore;
		
		// Frist pack So far only unlock
		characterTr[0].renderer.material.SetTexture("_MainTex",Switchtex[1]);
		// Button 2 USA
		if(CurScore >= 10 || PlayerPrefs.GetInt("RateUnlock_1") != 0)
		{
			// Switchtex[1] goes on a character whose condition holds, Switchtex[0] otherwise, and
			// only the second case shows the Price and PriceS children, so each characterTr entry
			// needs both.
			characterTr[1].renderer.material.SetTexture("_MainTex",Switchtex[1]);
			characterTr[1].FindChild("Price").renderer.enabled = false;
			characterTr[1].FindChild("PriceS").renderer.enabled = false;
		}
		else
		{
			characterTr[1].renderer.material.SetTexture("_MainTex",Switchtex[0]);
			characterTr[1].FindChild("Price").renderer.enabled = true;
			characterTr[1].FindChild("PriceS").renderer.enabled = true;
		}
		// Button 3 GemanyCan
		if(CurScore >= 20 || PlayerPrefs.GetInt("RateUnlock_2") != 0)
		{
			characterTr[2].renderer.material.SetTexture("_MainTex",Switchtex[1]);
			characterTr[2].FindChild("Price").renderer.enabled = false;
			characterTr[2].FindChild("PriceS").renderer.enabled = false;
		}
		else
		{
			characterTr[2].renderer.material.SetTexture("_MainTex",Switchtex[0]);
			characterTr[2].FindChild("Price").renderer.enabled = true;
			characterTr[2].FindChild("PriceS").renderer.enabled = true;
		}
		// Button 4 France
		if(CurScore >= 30 || PlayerPrefs.GetInt("RateUnlock_3") != 0)
		{
			characterTr[3].renderer.material.SetTexture("_MainTex",Switchtex[1]);
			characterTr[3].FindChild("Price").renderer.enabled = false;
			characterTr[3].FindChild("PriceS").renderer.enabled = false;
		}
		else
		{
			characterTr[3].renderer.material.SetTexture("_MainTex",Switchtex[0]);
			characterTr[3].FindChild("Price").renderer.enabled = true;
			characterTr[3].FindChild("PriceS").renderer.enabled = true;
		}
	}
	
	public int CurrentChar;
	/// <summary>
	/// Char (1 to 4) is used directly as the tile pack number, choosing the TilePack_&lt;Char&gt;
	/// resource folder.
	/// </summary>
	public void StartGame(int Char){
		AdMobAndroid.destroyBanner();
		
		CurrentScreen = 0;
		
		for(int i = 0; i < Score.Length; i++)Score[i].SetActive(true);
		for(int i = 0; i < Screen1.Length; i++)Screen1[i].SetActive(false);
		for(int i = 0; i < Screen2.Length; i++)Screen2[i].SetActive(false);
		
		// Play Count
		CurrentChar = Char;
		// Counts started runs across sessions; a missing key reads as 0, so the first run stores
		// 1.
		PlayerPrefs.SetInt("PlayTime",PlayerPrefs.GetInt("PlayTime") + 1);

		GameObject.Find("Main Camera").GetComponent<FartyPoolSc>().ChangePack(Char);
		GameObject.Find("Bird").GetComponent<FartyBirdSc>().Reset();
	}
}
