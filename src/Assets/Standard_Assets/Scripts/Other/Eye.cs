/*
 * Turns this object toward the bird every 0.3 s after a random start delay up to 1 s, staggering
 * several eyes, and keeps the pupil just in front.
 */
using System;
using UnityEngine;

[Serializable]
public class Eye : MonoBehaviour
{
	private Transform Bird;
	public Transform MyEye;

	public virtual void Start()
	{
		Bird = GameObject.Find("Bird").transform;
		Vector3 pos = transform.position;
		pos.z = Bird.position.z;
		transform.position = pos;
		InvokeRepeating("EyeLook", UnityEngine.Random.Range(0f, 1f), 0.3f);
	}

	public virtual void EyeLook()
	{
		transform.LookAt(Bird);
		// The pupil goes 0.01 along the facing direction, then its local z is pinned to -0.01.
		MyEye.position = transform.TransformPoint(0f, 0f, 0.01f);
		Vector3 eyePos = MyEye.localPosition;
		eyePos.z = -0.01f;
		MyEye.localPosition = eyePos;
	}
}
