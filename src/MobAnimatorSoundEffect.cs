/*
 * Plays one randomly chosen clip from clips on the audio source, with a random pitch.
 */
using System.Collections.Generic;
using UnityEngine;

public class MobAnimatorSoundEffect : MobAnimatorAbstractEffect {
	public List<AudioClip> clips;
	public float pitchVariation;
	
	public MobAnimatorSoundEffect() : base() {
	}
	
	public override void Play(MobAnimator parent, Attackable target) {
		audio.clip = clips[UnityEngine.Random.Range(0, clips.Count)];
		// With pitchVariation 0.1, the pitch falls between 0.9 and 1.1.
		audio.pitch = 1 + UnityEngine.Random.Range(-pitchVariation, pitchVariation);
		audio.Play();
	}
	
	public override void Stop(MobAnimator parent, Attackable target) {}
}
