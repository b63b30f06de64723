/*
 * Holds one bird skin: flap textures, death and squeak textures, flap frame order, and sounds.
 */
using System;
using UnityEngine;

[Serializable]
public class BirdData : MonoBehaviour
{
	public Texture[] BistT = new Texture[6];
	public Texture[] SubT = new Texture[2];
	public int[] AnimSequense;
	public AudioClip[] Sounds;
	public AudioClip[] FartSounds;
}
