/*
 * Slides the object's x back and forth between 0 and 0.5, about 1.7 seconds each way.
 */
using UnityEngine;

[System.Serializable]
public class NewBehaviourScript : MonoBehaviour
{
	
	public void Start () {
		
	}
	
	public void Update () {
		
		Vector3 pos = transform.position;
		pos.x = Mathf.PingPong(Time.time * 0.3f, 0.5f);
		transform.position = pos;
	}
}
