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
		var _tmp0 = Bird.position.z;
		var _this_transform_position = transform.position;
		transform.position = _this_transform_position + new Vector3(0f, 0f, _tmp0 - _this_transform_position.z);
		InvokeRepeating("EyeLook", UnityEngine.Random.Range(0f, 1f), 0.3f);
	}

	public virtual void EyeLook()
	{
		transform.LookAt(Bird);
		MyEye.position = transform.TransformPoint(0f, 0f, 0.01f);
		var _this_localPosition_position = -0.01f;
		var _myEye_localPosition = MyEye.localPosition;
		MyEye.localPosition = _myEye_localPosition + new Vector3(0f, 0f, _this_localPosition_position - _myEye_localPosition.z);
	}

	public virtual void Main()
	{
	}
}
