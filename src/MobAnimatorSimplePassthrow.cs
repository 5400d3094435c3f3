/*
 * Acts as an animator with no animation state of its own: it forwards each animation call to the
 * MobAnimator components found under its children. ManualStart must run first. It stores the
 * monster, parent and attackable, starts every collected child animator with this object as
 * parent, and fills the list that every forwarding member loops over. Null entries are skipped, so
 * children destroyed later are simply passed over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MobAnimatorSimplePassthrow : MobAnimator {
	protected Monster monster;
	/// <summary>
	/// Filled only by ManualStart; it stays empty until then, so forwarded calls reach nothing.
	/// </summary>
	List<MobAnimator> childAnimators = new List<MobAnimator>();
	
	public MobAnimatorSimplePassthrow() : base() {
	}
	
	/// <summary>
	/// Reports 0 because no state is tracked here.
	/// </summary>
	public override int CurrentState { get { return 0; } }
	
	public override void WalkType(SpellKind spell) {
		foreach (var animator in childAnimators) {
			if(animator != null) {
				animator.WalkType(spell);
			}
		}
	}
	
	public override void UnderEffect(SpellKind effect, bool isUnderEffect) {
		foreach (var animator in childAnimators) {
			if(animator != null) {	
				animator.UnderEffect(effect, isUnderEffect);
			}
		}
	}
	
	public override bool SeeTarget {
		set {
			foreach (var animator in childAnimators) {
				if(animator != null) {
					animator.SeeTarget = value;
				}
			}
		}
	}
	
	public override bool Walking {
		set {
			// While attackable is not visible, the new value is dropped rather than stored, so
			// children keep their previous walking state.
			if(attackable.IsVisible()) {
				foreach (var animator in childAnimators) {
					if(animator != null) {
						animator.Walking = value;
					}
				}
			}
		}
	}
	
	public override bool Running {
		set {
			if(attackable.IsVisible()) {
				foreach (var animator in childAnimators) {
					if(animator != null) {
						animator.Running = value;
					}
				}
			}
		}
	}
	
	public override bool Idle {
		set {
			foreach (var animator in childAnimators) {
				if(animator != null) {
					animator.Idle = value;
				}
			}
		}
	}
	
	public override bool Death {
		set {
			foreach (var animator in childAnimators) {
				if(animator != null) {
					animator.Death = value;
				}
			}
		}
	}
	
	public override void Casting(SpellKind spell, bool isShooting) {
		foreach (var animator in childAnimators) {
			if(animator != null) {
				animator.Casting(spell, isShooting);
			}
		}
	}
	
	public override void Shooting(SpellKind spell, bool isShooting, Attackable target = null) {
		foreach (var animator in childAnimators) {
			if(animator != null) {
				animator.Shooting(spell, isShooting, target);
			}
		}
	}
	
	public override void CurrentSpell(SpellKind spell) {
		foreach (var animator in childAnimators) {
			if(animator != null) {
				animator.CurrentSpell(spell);
			}
		}
	}
	
	/// <summary>
	/// Has nothing to reset and finishes at once without resetting the children.
	/// </summary>
	public override IEnumerator Reset() {
		yield break;
	}
	
	public override void ManualStart(Monster monster, Attackable attackable, MobAnimator parent) {
		this.monster = monster;
		this.parent = parent;
		this.attackable = attackable;
		// Only direct children are walked, but GetComponentsInChildren below also returns the
		// child itself and its whole subtree, including inactive objects.
		for(int i = 0; i < gameObject.transform.childCount; i++) {
			var child = gameObject.transform.GetChild(i);
			var childAnimators = child.GetComponentsInChildren<MobAnimator>(true);
			foreach (var childAnimator in childAnimators) {
				childAnimator.ManualStart(monster, attackable, this);
			}
			this.childAnimators.AddRange(childAnimators);
		}
	}
	
	public override void AimAt(Vector3?  target) {
		foreach (var animator in childAnimators) {
			if(animator != null) {
				animator.AimAt(target);
			}
		}
	}
	
	public override bool IsFading ()
	{
		return false;
	}

	/// <summary>
	/// Always false, whatever parameter or value is asked about.
	/// </summary>
	public override bool FitsFloat (string paramName, float value)
	{
		return false;
	}
}
