/*
 * Groups nearby monsters of one owner, keyed by MonsterKind, with one MonsterStack per kind. Each
 * stack shows a single visible monster and hides the rest. Add and Remove keep the stacks current
 * and call ReOrder, which lays out health-bar offsets across all stacks in dictionary order.
 * Update drops monsters that died or drifted out of range. AttachNearest pulls in nearby ungrouped
 * monsters, or merges this group into a larger neighbour. The bound properties give the group's
 * extent on each axis.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterGroup : Dictionary<MonsterKind, MonsterStack>
{
    /// <summary>
    /// When false, Update and AttachNearest return at once. MonsterStack's Deactivate and
    /// ActivateStackAndUnlockDeath switch it.
    /// </summary>
    public bool IsActive = true;

    /// <summary>
    /// Per-axis tolerances for grouping. The Y value is also the velocity tolerance in CanAttach.
    /// </summary>
    public const float MaxGroupRadiusX = 0.5f;
    public const float MaxGroupRadiusY = 0.1f;
    public const float MaxGroupRadiusZ = 3f;

    /// <summary>
    /// Reused buffer, because removing dictionary keys while enumerating the dictionary throws. It
    /// is cleared after each Update.
    /// </summary>
    List<MonsterKind> toDelete = new List<MonsterKind>();

    public void Add(Monster monster)
    {
        if (!ContainsKey(monster.MonsterKind))
        {
            Add(monster.MonsterKind, new MonsterStack());
        }

        this[monster.MonsterKind].AddMonster(monster, this);
        ReOrder();
    }

    /// <summary>
    /// Threads one running offset through every stack's Order. The total monster count is passed so
    /// each health bar is placed for the full group size.
    /// </summary>
    private void ReOrder()
    {
        var total = GetMonsterCount();
        var offset = 0f;
        foreach (var stack in Values)
        {
            offset = stack.Order(offset, total);
        }
    }

    private int GetMonsterCount()
    {
        var total = 0;
        foreach (var s in Values)
            total += s.Count;
        return total;
    }

    /// <summary>
    /// With autoClean false, the stack keeps the monster in its list, an empty kind is not removed,
    /// and no reorder happens. The indexer throws if the monster's kind is not in the group.
    /// </summary>
    public void Remove(Monster monster, bool autoClean = true, bool immediate = false)
    {
        this[monster.MonsterKind].RemoveMonster(monster, autoClean, immediate);
        if (autoClean)
        {
            if (this[monster.MonsterKind].IsEmpty())
            {
                Remove(monster.MonsterKind);
            }
            ReOrder();
        }
    }

    public void Update()
    {
        if (Count == 0 ||!IsActive) return;

        var any = GetAnyMonster();

        if (any == null)
            Debug.LogError("any is null!");

        // Update is called before the || so that every stack is processed. With the operands
        // swapped, once one stack removed something the later stacks would be skipped.
        var hasRemoved = false;
        foreach (var stack in this)
        {
            hasRemoved = stack.Value.Update(any) || hasRemoved;
            if (stack.Value.IsEmpty())
            {
                toDelete.Add(stack.Key);
            }
        }

        // Empty kinds are removed only after the enumeration ends, because changing the dictionary
        // during foreach throws.
        foreach (var monsterKind in toDelete)
        {
            Remove(monsterKind);
        }
        toDelete.Clear();

        if (hasRemoved)
        {
            ReOrder();
        }
    }

    public bool IsEmpty()
    {
        return Count == 0;
    }

    /// <summary>
    /// Needs a non-empty group, since GetAnyMonster returns null otherwise.
    /// </summary>
    public Vector3 GetGraphPosition()
    {
        return GetAnyMonster().graphTraveler.GetGraphPosition();
    }

    public Transform GetPosition()
    {
        return GetAnyMonster().transform;
    }

    public delegate float ReturnFloatValue(MonsterStack stack);

    /// <summary>
    /// Strict per-axis box check: differences of 0.4, 0.05 and 2.9 pass, but a y difference of
    /// exactly 0.1 fails.
    /// </summary>
    static bool IsGroupDistance(Transform a, Transform b)
    {
        return Mathf.Abs(a.position.x - b.position.x) < MaxGroupRadiusX &&
               Mathf.Abs(a.position.y - b.position.y) < MaxGroupRadiusY &&
               Mathf.Abs(a.position.z - b.position.z) < MaxGroupRadiusZ;
    }

    /// <summary>
    /// Looks at monsters on the graph within MaxGroupRadiusX of a reference monster that pass
    /// CanAttach. Ungrouped ones join this group. At the first other group that passes CanMerge,
    /// this group merges into it and the method returns, since this group is then empty.
    /// </summary>
    public void AttachNearest(PlayerClass player)
    {
        if (!IsActive) return;
        var any = GetAnyMonster();
        if (any == null)
            return;

        foreach (var monster in player.GetMonstersOnGraphWithin(any.graphTraveler.graphPosition, MaxGroupRadiusX, player))
        {
            var can = CanAttach(any, monster);
            if (!can || !monster.IsActive()) continue;

            if (monster.Group == null)
            {
                if (CanAttach(any, monster))
                {
                    Add(monster);
                }
            }

            else
            {
                if (monster.Group != this && CanMerge(this, monster.Group))
                {
                    Merge(this, monster.Group);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Only a group no bigger than the other may merge into it. This group's reference monster must
    /// lie within tolerance of both ends of b's bounds on every axis. For example, x=1.0 against b
    /// spanning 0.7..1.3 passes, but against 0.4..1.3 it fails.
    /// </summary>
    private bool CanMerge(MonsterGroup a, MonsterGroup b)
    {
        if (a.IsEmpty() || b.IsEmpty() || a.GetMonsterCount() > b.GetMonsterCount()) return false;

        var pos = GetAnyMonster().transform.position;

        return
            Mathf.Abs(pos.x - b.xMin) < MaxGroupRadiusX &&
            Mathf.Abs(pos.x - b.xMax) < MaxGroupRadiusX &&
            Mathf.Abs(pos.y - b.yMin) < MaxGroupRadiusY &&
            Mathf.Abs(pos.y - b.yMax) < MaxGroupRadiusY &&
            Mathf.Abs(pos.z - b.zMin) < MaxGroupRadiusZ &&
            Mathf.Abs(pos.z - b.zMax) < MaxGroupRadiusZ;
    }

    /// <summary>
    /// Returns positive infinity for an empty group. MaxOf likewise returns negative infinity.
    /// </summary>
    protected float MinOf(ReturnFloatValue action)
    {
        var min = float.PositiveInfinity;
        foreach (var item in this)
        {
            var fl = action(item.Value);
            if (min > fl) min = fl;
        }

        return min;
    }

    protected float MaxOf(ReturnFloatValue action)
    {
        var max = float.NegativeInfinity;
        foreach (var item in this)
        {
            var fl = action(item.Value);
            if (max < fl) max = fl;
        }

        return max;
    }

    /// <summary>
    /// An empty group yields infinite bounds, so every distance test in CanMerge fails for it.
    /// </summary>
    protected float xMin
    {
        get { return Count == 0 ? float.PositiveInfinity : MinOf(x => x.xMin); }
    }

    protected float yMin
    {
        get { return Count == 0 ? float.PositiveInfinity : MinOf(x => x.yMin); }
    }

    protected float zMin
    {
        get { return Count == 0 ? float.PositiveInfinity : MinOf(x => x.zMin); }
    }
    protected float xMax
    {
        get { return Count == 0 ? float.NegativeInfinity : MaxOf(x => x.xMax); }
    }

    protected float yMax
    {
        get { return Count == 0 ? float.NegativeInfinity : MaxOf(x => x.yMax); }
    }

    protected float zMax
    {
        get { return Count == 0 ? float.NegativeInfinity : MaxOf(x => x.zMax); }
    }

    /// <summary>
    /// Takes the Visible monster of the first non-empty stack in dictionary enumeration order, or
    /// null when there is none.
    /// </summary>
    public Monster GetAnyMonster()
    {
        MonsterStack any = null;
        foreach (var stack in Values)
        {
            if (!stack.IsEmpty())
            {
                any = stack;
                break;
            }
        }

        if (any != null)
            return any.Visible;

        else
            return null;
    }

    /// <summary>
    /// Moves every monster of a into b. For a kind already in b, each monster is detached without
    /// autoClean, so a's list stays unchanged while it is being iterated, and b.Add then adds it to
    /// b's stack and reorders. For any other kind, the whole stack object is handed to b and its
    /// monsters are pointed at b. Finally a is emptied and b reordered.
    /// </summary>
    private void Merge(MonsterGroup a, MonsterGroup b)
    {
        foreach (var item in a)
        {
            if (b.ContainsKey(item.Key))
            {
                foreach (var monster in item.Value)
                {
                    a[item.Key].RemoveMonster(monster, false);
                    b.Add(monster);
                }
            }

            else
            {
                b.Add(item.Key, a[item.Key]);
                foreach (var monster in a[item.Key])
                {
                    monster.Group = b;
                }
            }
        }

        a.Clear();
        b.ReOrder();
    }

    public IEnumerator<Monster> GetMonsters()
    {
        foreach (var stack in this.Values)
        {
            foreach (var m in stack)
            {
                yield return m;
            }
        }
    }

    /// <summary>
    /// True only when both monsters have the same owner, are alive and inside the group box, and
    /// their velocities differ by less than 0.1. For example, (1,0,0) and (1.05,0,0) differ by
    /// 0.05.
    /// </summary>
    public static bool CanAttach(Monster a, Monster b)
    {
        return a.attackable.player == b.attackable.player &&
                Vector3.Distance(a.graphTraveler.GetVelocity(),
                                               b.graphTraveler.GetVelocity()) <
                                               MaxGroupRadiusY &&
                                               IsGroupDistance(a.transform, b.transform) &&
                                               a.IsAlive() &&
                                               b.IsAlive();
    }

    public int GetCount()
    {
        var total = 0;
        foreach (var stack in this.Values)
            total += stack.Count;

        return total;
    }
}
