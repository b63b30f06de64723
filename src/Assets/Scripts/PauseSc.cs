/*
 * Pause button and overlay. Update hides the button and its collider while the bird is dead and
 * shows them again once the bird is alive with BirdStatus 1. A click on the button's own collider
 * toggles between StartPause and EndPause. FartyPoolSc reads pauseActive to stop scrolling, and
 * FartyPoolSc.ResetAll calls EndPause.
 */
using UnityEngine;

[System.Serializable]
public class PauseSc : MonoBehaviour
{
	public Transform[] MenuParts;
	public TextMesh[] Text;
	public TextMesh[] TextS;
	public Renderer PauseBtn;
	public Texture[] PTex;
	
	private FartyBirdSc Bird;
	private ScoreSc Score;
	public Renderer[] ScoreDisp;
	
	public bool pauseActive;
	
	/// <summary>
	/// True only for the frame in which the button was clicked, because Update clears it first each
	/// frame.
	/// </summary>
	public bool PauseClick;
	public GameObject MusicBtn;
	
	public void Start () {
		Bird = GameObject.Find("Bird").GetComponent<FartyBirdSc>();
		Score = GameObject.Find("Score").GetComponent<ScoreSc>();
	}
	
	public void StartPause(){
		pauseActive = true;
		PauseBtn.material.SetTexture("_MainTex",PTex[1]);
		MusicBtn.SetActive(true);
		
		for(int i = 0; i < MenuParts.Length; i++)MenuParts[i].renderer.enabled = true;
		for(int i = 0; i < ScoreDisp.Length; i++)ScoreDisp[i].enabled = false;
		// Text and TextS are walked together, so TextS needs at least as many entries as Text.
		// Text needs two or more, since index 1 gets the session score.
		for(int i = 0; i < Text.Length; i++)
		{
			Text[i].renderer.enabled = true;
			TextS[i].renderer.enabled = true;
		}
		
		ScoreSc TrgScore = GameObject.Find("Score").GetComponent<ScoreSc>();
		
		Text[1].text = TrgScore.SessionScore.ToString();
		TextS[1].text = TrgScore.SessionScore.ToString();
	}
	public void EndPause(){
		MusicBtn.SetActive(false);
		pauseActive = false;
		PauseBtn.material.SetTexture("_MainTex",PTex[0]);
		
		for(int i = 0; i < MenuParts.Length; i++)MenuParts[i].renderer.enabled = false;
		for(int i = 0; i < ScoreDisp.Length; i++)ScoreDisp[i].enabled = true;
		for(int i = 0; i < Text.Length; i++)
		{
			Text[i].renderer.enabled = false;
			TextS[i].renderer.enabled = false;
		}
	}
	
	public void Update () {
		PauseClick = false;
		
		if (Bird.BirdDead && PauseBtn.enabled)
		{
			PauseBtn.enabled = false;
			collider.enabled = false;
		}
		
		if (!Bird.BirdDead && Bird.BirdStatus == 1 && !PauseBtn.enabled)
		{
			PauseBtn.enabled = true;
			collider.enabled = true;
		}
		
		// Click on Button
		if (Input.GetButtonDown("Fire1") && !Bird.BirdDead)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if(collider.Raycast(ray, out hit, 100f))
			{
				PauseClick = true;
				if (!pauseActive)
					{
						StartPause();
					}
				else
				{
					EndPause();
				}
			
			}	
		}
		
	}
}
