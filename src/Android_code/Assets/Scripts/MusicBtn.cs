/*
 * Mirrors and toggles SoundSc.MusicOn: each frame it swaps its texture when the flag changes, and
 * a click on its own collider flips the flag and saves it as PlayerPrefs "Music" (1 on, 2 off).
 */
using UnityEngine;

[System.Serializable]
public class MusicBtn : MonoBehaviour
{
	private SoundSc Sound;
	public Texture[] tex;
	/// <summary>
	/// 1 means tex[0] is shown and 2 means tex[1], so SetTexture runs only when the flag changes.
	/// </summary>
	private int myTex = 1;
	
	public void Start () {
		Sound = GameObject.Find("Main Camera").GetComponent<SoundSc>();
	}
	
	public void Update () {
		if (Sound.MusicOn && myTex == 2)
		{
			renderer.material.SetTexture("_MainTex",tex[0]);
			myTex = 1;
		}
		
		if (!Sound.MusicOn && myTex == 1)
		{
			renderer.material.SetTexture("_MainTex",tex[1]);
			myTex = 2;
		}
		
		if (Input.GetButtonDown("Fire1"))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if(collider.Raycast(ray, out hit, 100f))
			{
				
				if (Sound.MusicOn)
				{
					Sound.MusicOn = false;
					PlayerPrefs.SetInt("Music",2);
				}
				else
				{
					Sound.MusicOn = true;
					PlayerPrefs.SetInt("Music",1);
				}
			}
		}
	}
}
