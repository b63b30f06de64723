/*
 * Scrolls the game world and recycles its pieces. Update moves this object, the main camera, right
 * at a clamped speed while the bird is alive and unpaused. UpdateLand then drags the land and four
 * background layers after it at different rates, and UpdateObsticle keeps a pool of six obstacles
 * cycling ahead. ChangePack switches every layer texture, the obstacle prefab and the bird art to
 * a TilePack_N resource folder. ResetAll puts everything back at the start. Start must run first,
 * because it finds the scene objects by name and fills the pools the other methods use.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FartyPoolSc : MonoBehaviour
{
	public float Speed;
	public float ObstacleSpread;
	
	private Transform Land;
	private float LandPartLength = 1;
	private int MyLastPos;
	
	private Transform BackGroundFront;
	private List<Transform> BackGroundFrontPool = new List<Transform>();
	
	private Transform BackGroundSuperFar;
	private List<Transform> BackGroundSuperFarPool = new List<Transform>();
	
	private Transform BackGroundFar;
	private List<Transform> BackGroundFarPool = new List<Transform>();
	
	private Transform BackGroundMiddle;
	private List<Transform> BackGroundMiddlePool = new List<Transform>();
	
	/// <summary>
	/// Slot 0 is land, 1 middle, 2 front, 3 far and 4 super-far; the far layer takes the file named
	/// BackGround, not BackGround_Far.
	/// </summary>
	private Texture[] ActiveTextures = new Texture[5];
	
	
	private List<Transform> ObstaclePool = new List<Transform>();
	/// <summary>
	/// Set once the pool is first spread out in a run; ResetAll clears it so the next run spreads
	/// them again.
	/// </summary>
	private bool ObstacleActive;
	private Transform ObsticlePlacer;
	/// <summary>
	/// Index of the next obstacle to move ahead, cycling 0 to Count-1, which follows the order the
	/// obstacles were first placed in.
	/// </summary>
	private int ObsticleCounter;
	
	private float[] Positions = new float[4];
	
	private FartyBirdSc Bird;
	private PauseSc Pause;
	
	public float Test = 0f;
	
	
	public void Start () {
		Application.targetFrameRate = 55;
		
		Land = GameObject.Find("Land").transform;
		ObsticlePlacer = GameObject.Find("ObsticlePlacer").transform;
		Bird = GameObject.Find("Bird").GetComponent<FartyBirdSc>();
		Pause = GameObject.Find("PauseMenu").GetComponent<PauseSc>();
		
		// Far Background
		BackGroundFar = GameObject.Find("BackGround_Far").transform;
		for (int i = 0; i < BackGroundFar.childCount; i++) BackGroundFarPool.Add(BackGroundFar.GetChild(i));
		
		// SuperFar Background
		BackGroundSuperFar = GameObject.Find("BackGround_SuperFar").transform;
		for (int i = 0; i < BackGroundSuperFar.childCount; i++) BackGroundSuperFarPool.Add(BackGroundSuperFar.GetChild(i));
		
		// Front Background
		BackGroundFront= GameObject.Find("BackGround_Front").transform;
		for (int i = 0; i < BackGroundFront.childCount; i++) BackGroundFrontPool.Add(BackGroundFront.GetChild(i));
		
		// Middle Background
		BackGroundMiddle = GameObject.Find("BackGround_Middle").transform;
		for (int i = 0; i < BackGroundMiddle.childCount; i++) BackGroundMiddlePool.Add(BackGroundMiddle.GetChild(i));
		
		// Loads pack 1 only after Land and the layer roots are found, because ChangePack writes
		// textures into all of them.
		ChangePack(1);
	}
	
	public void ChangePack(int TrgPack){
		ActiveTextures[0] = (Texture)Resources.Load("TilePack_" + TrgPack.ToString() + "/Land");
		ActiveTextures[1] = (Texture)Resources.Load("TilePack_" + TrgPack.ToString() + "/BackGround_Middle");
		ActiveTextures[2] = (Texture)Resources.Load("TilePack_" + TrgPack.ToString() + "/BackGround_Front");
		ActiveTextures[3] = (Texture)Resources.Load("TilePack_" + TrgPack.ToString() + "/BackGround");
		ActiveTextures[4] = (Texture)Resources.Load("TilePack_" + TrgPack.ToString() + "/BackGround_SuperFar");
		
		Transform i;
		int j;
	   // Land
		for (j = 0; j < Land.childCount; j++){
			i = Land.GetChild(j);
			if(i.renderer) i.renderer.material.SetTexture("_MainTex",ActiveTextures[0]);
		}
		
		// Middle BackGround
		for (j = 0; j < BackGroundMiddle.childCount; j++){
			i = BackGroundMiddle.GetChild(j);
			if(i.renderer) i.renderer.material.SetTexture("_MainTex",ActiveTextures[1]);
		}
		
		// Far BackGround
		for (j = 0; j < BackGroundFar.childCount; j++){
			i = BackGroundFar.GetChild(j);
			if(i.renderer) i.renderer.material.SetTexture("_MainTex",ActiveTextures[3]);
		}
		
		// SuperFar BackGround
		for (j = 0; j < BackGroundSuperFar.childCount; j++){
			i = BackGroundSuperFar.GetChild(j);
			if(i.renderer) i.renderer.material.SetTexture("_MainTex",ActiveTextures[4]);
		}
		
		// Little BackGround
		for (j = 0; j < BackGroundFront.childCount; j++){
			i = BackGroundFront.GetChild(j);
			if(i.renderer) i.renderer.material.SetTexture("_MainTex",ActiveTextures[2]);
		}
		
		// Old obstacles are destroyed rather than retextured because each pack supplies its own
		// prefab; the six replacements wait inactive at x -10 until UpdateObsticle spreads them.
		for(j = 0; j < ObstaclePool.Count; j++)Destroy(ObstaclePool[j].gameObject);
		ObstaclePool.Clear();
		for(j = 0; j < 6; j++)
		{
			Transform TrgObject = (Transform)Resources.Load("TilePack_" + TrgPack.ToString() + "/ObsticleP", typeof(Transform));
			ObstaclePool.Add((Transform)Instantiate(TrgObject));
			ObstaclePool[j].position = Vector3.zero;
			SetPosX(ObstaclePool[j], -10);
			ObstaclePool[j].gameObject.SetActive(false);
		}
		
		Bird.LoadBird(TrgPack);
	}
	
	public void ResetAll(){
		
		// Reset Backgrounds
		Transform i;
		int j;
		SetPosX(Land, 0);
		SetPosX(BackGroundFront, 0);
		SetPosX(BackGroundFar, 0);
		SetPosX(BackGroundMiddle, 0);
		SetPosX(BackGroundSuperFar, 0);
		
		// The camera restarts at (0, 1, -1.5) before the tiles are laid out relative to x 0.
		SetPosX(transform, 0);
		SetPosY(transform, 1);
		SetPosZ(transform, -1.5f);
		
		// Middle BackGround
		for (j = 0; j < BackGroundMiddle.childCount; j++){
			i = BackGroundMiddle.GetChild(j);
			// Tiles are laid 1.5 apart from -1.5: child 0 at -1.5, child 1 at 0, child 2 at 1.5.
			// This matches the 1.5 step UpdateLand uses when recycling. Land children are not
			// respaced.
			SetPosX(i, -1.5f + (j * 1.5f));
		}
		
		// Little BackGround
		for (j = 0; j < BackGroundFront.childCount; j++){
			i = BackGroundFront.GetChild(j);
			SetPosX(i, -1.5f + (j * 1.5f));
		}
		
		// Far BackGround
		for (j = 0; j < BackGroundFar.childCount; j++){
			i = BackGroundFar.GetChild(j);
			SetPosX(i, -1.5f + (j * 1.5f));
		}
		
		// SuperFar BackGround
		for (j = 0; j < BackGroundSuperFar.childCount; j++){
			i = BackGroundSuperFar.GetChild(j);
			SetPosX(i, -1.5f + (j * 1.5f));
		}
		
		// Reset Obstacles
		for(j = 0; j < ObstaclePool.Count; j++)ObstaclePool[j].gameObject.SetActive(false);
		ObstacleActive = false;
		ObsticleCounter = 0;
		
		// Save Score before
		GameObject.Find("Score").GetComponent<ScoreSc>().SaveScore();
		
		// Reset Other
		Pause.EndPause();
		Bird.Reset();
	}
	
	
	public void Update () {
		// Movement is capped at 0.009 units per frame: with Speed 1 at 55 fps, deltaTime times
		// Speed is about 0.018 and is clamped to 0.009. Land and obstacles are still updated while
		// dead or paused; only the camera stops.
		if(!Bird.BirdDead && !Pause.pauseActive)transform.Translate(Vector3.right * Mathf.Clamp(Time.deltaTime * Speed, 0f,0.009f));
		UpdateLand();
		UpdateObsticle();
	}
	
	
	public void UpdateObsticle(){
		int i;
		float maxPos;
		float XPos;
		float YPos;
		
		// Obstacles only move while BirdStatus is 1; any other status leaves them where they are.
		if (Bird.BirdStatus == 1)
		{
			// Start Cactus Gen
			if(!ObstacleActive)
			{
				for(i = 0; i < ObstaclePool.Count; i++)
				{
					ObstaclePool[i].gameObject.SetActive(true);
					// The first obstacle starts 1.75 local units ahead of the camera and each next
					// one ObstacleSpread further. For example, a camera at x 0 with no rotation or
					// scale and a spread of 1 gives 1.75, 2.75 and so on up to 6.75.
					XPos = transform.TransformPoint(new Vector3(1.75f,0,0)).x + (ObstacleSpread * i);
					SetPosX(ObstaclePool[i], XPos);
					// Height is drawn from 0.8 to 1.6 here; relocation below changes only x, so
					// each obstacle keeps this height for the run.
					YPos = Random.Range(0.8f,1.6f);
					SetPosY(ObstaclePool[i], YPos);
					ObstaclePool[i].FindChild("Coin").GetComponent<CoinSc>().Active = true;
				}
				ObstacleActive = true;
			}
			// Finds the most forward obstacle measured in ObsticlePlacer's local x, starting from
			// a floor of -100.
			maxPos = -100;
			for(i = 0; i < ObstaclePool.Count; i++)
			{
				float CnPos = ObsticlePlacer.InverseTransformPoint(ObstaclePool[i].position).x;
				if (maxPos < CnPos) maxPos = CnPos;
			}
			
			// One obstacle is moved up only once even the most forward one is more than
			// ObstacleSpread behind the placer, which keeps them roughly ObstacleSpread apart. For
			// example, with a spread of 1, a front obstacle at local -1.05 sends the next pooled
			// one to the placer. At most one moves per frame.
			if (maxPos < -ObstacleSpread){
				// relocate
				XPos = ObsticlePlacer.position.x;
				SetPosX(ObstaclePool[ObsticleCounter], XPos);
				ObstaclePool[ObsticleCounter].FindChild("Coin").GetComponent<CoinSc>().Active = true;
				ObsticleCounter ++;
				if(ObsticleCounter > ObstaclePool.Count - 1) ObsticleCounter = 0;
			}
		}
		// End Cactus Gen
	}
	
	
	public void UpdateLand ()
	{
		// Calculate the new position
		int CnPos = Mathf.RoundToInt(transform.position.x);
		
		// Land snaps to the nearest whole unit and only moves when that integer changes; e.g.
		// camera x 3.4 puts it at 3 and 3.6 at 4.
		if (MyLastPos != CnPos)
		{
			MyLastPos = CnPos;
			SetPosX(Land, CnPos);
		}
		
		// Update Far Background
		float maxPos;
		int i;
		int j;
		Positions[0] = (transform.position.x * 0.95f);
		// Lerp keeps about 2*deltaTime of the old position, so the layer follows x*0.95 with a
		// slight lag. A factor below 1 makes a layer fall behind the camera, so the front layer
		// (0.75) appears to scroll fastest and the far layer (0.95) slowest.
		SetPosX(BackGroundFar, Mathf.Lerp(Positions[0],BackGroundFar.position.x,Time.deltaTime * 2));
		for (i = 0; i < BackGroundFarPool.Count; i++)
		{
			// (a - 1.5) is the margin before replacing
			if(transform.InverseTransformPoint(BackGroundFarPool[i].position).x < -1.5f)
			{
				// A tile more than 1.5 behind the camera jumps to 1.5 past the rightmost tile of
				// its layer. Because maxPos starts at 0, if every tile sits at negative x it lands
				// at 1.5.
				maxPos = 0f;
				for (j = 0; j < BackGroundFarPool.Count; j++){
					if (maxPos < BackGroundFarPool[j].position.x)
					{
						maxPos = BackGroundFarPool[j].position.x;
					}	
				}
				
				SetPosX(BackGroundFarPool[i], maxPos + 1.5f);
			}
		}
		
		// Update Little Background
		Positions[1] = (transform.position.x * 0.75f);
		SetPosX(BackGroundFront, Mathf.Lerp(Positions[1],BackGroundFront.position.x,Time.deltaTime * 2));
		for (i = 0; i < BackGroundFrontPool.Count; i++)
		{
			// (a - 1.5) is the margin before replacing
			if(transform.InverseTransformPoint(BackGroundFrontPool[i].position).x < -1.5f)
			{
				maxPos = 0f;
				for (j = 0; j < BackGroundFrontPool.Count; j++){
					if (maxPos < BackGroundFrontPool[j].position.x){
						maxPos = BackGroundFrontPool[j].position.x;
					}
				}
				
				SetPosX(BackGroundFrontPool[i], maxPos + 1.5f);
			}
		}
		
		// Update SuperFar Background
		Positions[3] = (transform.position.x * 0.92f);
		SetPosX(BackGroundSuperFar, Mathf.Lerp(Positions[3],BackGroundSuperFar.position.x,Time.deltaTime * 2));
		for (i = 0; i < BackGroundSuperFarPool.Count; i++)
		{
			// (a - 1.5) is the margin before replacing
			if(transform.InverseTransformPoint(BackGroundSuperFarPool[i].position).x < -1.5f)
			{
				maxPos = 0f;
				for (j = 0; j < BackGroundSuperFarPool.Count; j++){
					if (maxPos < BackGroundSuperFarPool[j].position.x){
						maxPos = BackGroundSuperFarPool[j].position.x;
					}	
				}
				
				SetPosX(BackGroundSuperFarPool[i], maxPos + 1.5f);
			}
		}
		
		
		// Update Middle Background
		Positions[2] = (transform.position.x * 0.85f);
		SetPosX(BackGroundMiddle, Mathf.Lerp(Positions[2],BackGroundMiddle.position.x,Time.deltaTime * 2));
		for (i = 0; i < BackGroundMiddlePool.Count; i++)
		{
			// (a - 1.5) is the margin before replacing
			if(transform.InverseTransformPoint(BackGroundMiddlePool[i].position).x < -1.5f)
			{
				maxPos = 0f;
				for (j = 0; j < BackGroundMiddlePool.Count; j++){
					if (maxPos < BackGroundMiddlePool[j].position.x){
						maxPos = BackGroundMiddlePool[j].position.x;
					}
				}
				
				SetPosX(BackGroundMiddlePool[i], maxPos + 1.5f);
			}
		}
	}
	
	
	/// <summary>
	/// These helpers set one world-space axis of a Transform and leave the other two unchanged.
	/// </summary>
	private static void SetPosX(Transform trg, float value)
	{
		Vector3 pos = trg.position;
		pos.x = value;
		trg.position = pos;
	}
	
	private static void SetPosY(Transform trg, float value)
	{
		Vector3 pos = trg.position;
		pos.y = value;
		trg.position = pos;
	}
	
	private static void SetPosZ(Transform trg, float value)
	{
		Vector3 pos = trg.position;
		pos.z = value;
		trg.position = pos;
	}
}
