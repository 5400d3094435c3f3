/*
 * A list of same-kind monsters represented by one Visible monster. The others are hidden, and
 * their health bars are offset relative to Visible. MonsterGroup adds monsters through AddMonster
 * and prunes them through Update. Deactivate can split the stack into a group of its own before
 * locking it. Punches, hits and damage numbers apply to the whole stack together, with damage text
 * accumulating on one number while it lasts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MonsterStack : List<Monster>
{
    /// <summary>
    /// Set to the first monster added. It is replaced only when Visible is removed with autoClean,
    /// and becomes null when no other monster remains.
    /// </summary>
    public Monster Visible { get; private set; }
    /// <summary>
    /// Reused buffer, because removing from this list inside its own foreach throws.
    /// </summary>
    private List<Monster> toRemove = new List<Monster>();
    public void AddMonster(Monster monster, MonsterGroup group)
    {
        if (Count == 0)
        {
            Visible = monster;
        }
        else
        {
            monster.attackable.HideForGroup();
        }

        monster.SetGroup(group, this);
        Add(monster);
    }

    /// <summary>
    /// Promotes the first remaining monster and shows it when Visible leaves with autoClean. Any
    /// other monster leaving is shown again. With autoClean false, both Visible and the list stay
    /// as they are, which lets Merge iterate the stack.
    /// </summary>
    public void RemoveMonster(Monster monster, bool autoClean = true, bool immediate = false)
    {
        monster.Group = null;
        if (monster == Visible)
        {
            if (autoClean)
            {
                Visible = this.FirstOrDefault(x => x != Visible);
                if (Visible != null)
                {
                    Visible.attackable.ShowForGroup(immediate);
                }
            }
        }
        else
        {
            monster.attackable.ShowForGroup(immediate);
        }

        if (monster.IsAlive() && monster.healthBar != null)
        {
            monster.healthBar.ClearOffset();
        }

        if (autoClean)
            Remove(monster);
    }

    /// <summary>
    /// Each monster is checked against the group's reference monster. The reference passes its own
    /// check while alive, since its distance and velocity difference are zero.
    /// </summary>
    public bool Update(Monster any)
    {
        toRemove.Clear();

        foreach (var monster in this)
        {
            if (!monster.IsAlive() || !MonsterGroup.CanAttach(monster, any))
            {
                toRemove.Add(monster);
            }
        }

        foreach (var monster in toRemove)
        {
            RemoveMonster(monster);
        }

        return toRemove.Count > 0;
    }

    public bool IsEmpty()
    {
        return Count == 0;
    }

    /// <summary>
    /// Needs a non-null Visible, and a health bar on every monster.
    /// </summary>
    public float Order(float offset, int total)
    {
        foreach (var monster in this)
        {
            offset = monster.healthBar.SetOffset(Visible.transform, offset, total);
        }

        return offset;
    }

    /// <summary>
    /// If the group holds other kinds, this stack first moves into a new group registered with the
    /// owner, so only this stack is deactivated. Monsters are re-pointed before the IsActive line,
    /// so that line switches off the new group rather than the shared one.
    /// </summary>
    public void Deactivate()
    {
        if (Visible.Group.Count > 1)
        {
            Visible.Group.Remove(MonsterKind);
            var newGroup = new MonsterGroup();
            newGroup.Add(MonsterKind, this);
            Visible.attackable.player.Groups.Add(newGroup);

            foreach (var monster in this)
            {
                monster.Group = newGroup;
            }
        }
        Visible.Group.IsActive = false;
        foreach (var monster in this)
        {
            monster.Deactivate(false);
        }
    }

    /// <summary>
    /// Reactivates the group and unlocks death for every monster. Monsters are put back on the
    /// graph only when attachToGraph is true.
    /// </summary>
    public void ActivateStackAndUnlockDeath(bool attachToGraph)
    {
        Visible.Group.IsActive = true;
        foreach (var monster in this)
        {
            monster.UnlockDeath();
            if (attachToGraph)
                monster.Activate();
        }
    }

    /// <summary>
    /// Read from Visible, so it throws once Visible is null.
    /// </summary>
    public MonsterKind MonsterKind
    {
        get {  return Visible.MonsterKind; }
    }

    public float xMin
    {
        get { return Count == 0 ? float.PositiveInfinity : this.Min(a => a.transform.position.x);}
    }

    public float yMin
    {
        get { return Count == 0 ? float.PositiveInfinity : this.Min(a => a.transform.position.y); }
    }

    public float zMin
    {
        get { return Count == 0 ? float.PositiveInfinity : this.Min(a => a.transform.position.z); }
    }

    public float xMax
    {
        get { return Count == 0 ? float.NegativeInfinity : this.Max(a => a.transform.position.x); }
    }

    public float yMax
    {
        get { return Count == 0 ? float.NegativeInfinity : this.Max(a => a.transform.position.y); }
    }

    public float zMax
    {
        get { return Count == 0 ? float.NegativeInfinity : this.Max(a => a.transform.position.z); }
    }
    /// <summary>
    /// The damage number currently accumulating for this stack. It is reused until it reports
    /// itself expired.
    /// </summary>
    AccumulatedNumber spawnDamageText;

    /// <summary>
    /// One velocity, computed from Visible, is applied to every monster. A squared speed under
    /// 0.0001 (speed under 0.01) returns early and leaves the stack active.
    /// </summary>
    internal void PunchStack(Quaternion casterRotation, Vector3 effectPosition, SpellLevelConfig spellLevelConfig, float power)
    {
        var punchVelocity = Visible.GetPunchVelocity(casterRotation, effectPosition, spellLevelConfig, power);
        
        if (punchVelocity.sqrMagnitude < 0.0001f)
            return;

        Deactivate();

        foreach (var monster in this)
        {
            monster.Punch(punchVelocity, lockFreezeTime: false);
        }
    }

    /// <summary>
    /// Damage is summed over the stack, and text appears only when the total exceeds 0.5.
    /// </summary>
    public void ApplyHit()
    {
        var totalDamage = 0f;
        foreach (var monster in this)
        {
            totalDamage += monster.attackable.ApplyHit();
        }

        if (totalDamage > 0.5f)
        {
            SpawnDamageText(totalDamage);
        }
    }

    /// <summary>
    /// Spawns a new number when none exists or the old one has expired. If the spawn returns null,
    /// nothing is stored and the next hit tries again. Otherwise damage is added to the live number
    /// and it moves to Visible's health-bar position.
    /// </summary>
    private void SpawnDamageText(float totalDamage)
    {
        if (spawnDamageText == null || spawnDamageText.IsExpired())
        {
            var go = The.ui.SpawnDamageText(totalDamage, Visible.transform.position + Visible.config.UnitLevelConfig.HealthBarOffset);
            if (go != null)
            {
                spawnDamageText = go.GetComponent<AccumulatedNumber>();
                spawnDamageText.Add(totalDamage);
            }
        }
        else
        {
            spawnDamageText.Add(totalDamage);
            spawnDamageText.UpdatePosition(Visible.transform.position + Visible.config.UnitLevelConfig.HealthBarOffset);
        }
    }
}
