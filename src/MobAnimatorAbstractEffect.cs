using UnityEngine;

/// <summary>
/// An effect that a unit's animator plays and stops, such as a sound.
/// </summary>
public abstract class MobAnimatorAbstractEffect : MonoBehaviour
{
	public abstract void Play(MobAnimator parent, Attackable target);
	public abstract void Stop(MobAnimator parent, Attackable target);
}
