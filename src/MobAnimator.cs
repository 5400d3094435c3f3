/*
 * Abstract contract for a unit's animation. The game sets movement and state flags through
 * write-only properties, and per-spell methods switch walking style, effects, casting and shooting
 * on or off. CurrentState is the only way to read state back. ManualStart receives the monster,
 * its attackable and another animator, matching the types of the protected fields.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Animates a unit on the game's commands.
/// </summary>
public abstract class MobAnimator : MonoBehaviour
{
	protected MobAnimator parent;
	protected Attackable attackable;

	public abstract int CurrentState { get; }
	public abstract bool SeeTarget { set; }
	public abstract bool Walking { set; }
	public abstract bool Running { set; }
	public abstract bool Idle { set; }
	public abstract bool Death { set; }
	public abstract void WalkType(SpellKind spell);
	public abstract void UnderEffect(SpellKind effect, bool isUnderEffect);
	public abstract void Casting(SpellKind spell, bool isShooting);
	public abstract void Shooting(SpellKind spell, bool isShooting, Attackable target = null);
	public abstract void CurrentSpell(SpellKind spell);
	/// <summary>
	/// Returns an IEnumerator, so the caller runs it through StartCoroutine.
	/// </summary>
	public abstract IEnumerator Reset();
	public abstract void ManualStart(Monster monster, Attackable attackable, MobAnimator parent);
	public abstract void AimAt(Vector3? target);
	public abstract bool IsFading();
	public abstract bool FitsFloat(string paramName, float value);
}
