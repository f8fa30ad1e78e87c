/*
 * Serializable entry tying one physics material to its footstep sound sets and bullet-hit sounds.
 */
using System;

using UnityEngine;

[Serializable]
public class MaterialImpact
{
	public PhysicMaterial physicMaterial;
	public AudioClip[] playerFootstepSounds;
	public AudioClip[] mechFootstepSounds;
	public AudioClip[] spiderFootstepSounds;
	public AudioClip[] bulletHitSounds;
}
