/*
 * Tests for monster grouping and stacking, punch splitting, damage numbers, the passthrough
 * animator, the test scenario and the per-frame merge of groups. Each test places monsters with
 * Unit and collects them with Group. It then calls one group, stack or animator operation and
 * checks visibility, health bar offsets, membership and the players' lists. Tests that advance
 * frames rely on the GameLogic component the constructor creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class UnitTests
{
	readonly GameLogic logic;

	/// <summary>
	/// xUnit builds a new instance for every test. Harness.Reset runs before anything is created,
	/// so players, monsters and objects from an earlier test cannot leak into this one.
	/// </summary>
	public UnitTests()
	{
		Harness.Reset();
		logic = new GameObject("GameLogic").AddComponent<GameLogic>();
	}

	/// <summary>
	/// Sets both the transform position and graphTraveler.graphPosition to x, so the checks that
	/// read either one agree. A null player means the Human player. Adding the monster to its
	/// player's Monsters list is what lets AttachNearest find it later.
	/// </summary>
	static Monster Unit(MonsterKind kind, float x, PlayerClass player = null)
	{
		var monster = new GameObject(kind.ToString()).AddComponent<Monster>();
		monster.MonsterKind = kind;
		monster.transform.position = new Vector3(x, 0, 0);
		monster.graphTraveler.graphPosition = x;
		monster.attackable.player = player ?? The.Players.Human;
		monster.attackable.player.Monsters.Add(monster);
		return monster;
	}

	/// <summary>
	/// Monsters are added in argument order. The first unit of each kind becomes that stack's
	/// visible unit.
	/// </summary>
	static MonsterGroup Group(params Monster[] monsters)
	{
		var group = new MonsterGroup();
		foreach (var monster in monsters)
		{
			group.Add(monster);
		}
		return group;
	}

	[Fact]
	public void AGroupStacksUnitsByKindWithTheFirstVisibleAndHealthBarsInLine()
	{
		var first = Unit(MonsterKind.Ent, 0);
		var second = Unit(MonsterKind.Ent, 0.1f);
		var elf = Unit(MonsterKind.Elf, 0.2f);
		var group = Group(first, second, elf);

		// Count is the number of stacks, one per kind (Ent and Elf, so 2). GetCount is the number
		// of units (3).
		Assert.Equal(2, group.Count);
		Assert.Equal(3, group.GetCount());
		// Only the first unit of a stack is shown. The elf heads its own stack, so it stays
		// visible.
		Assert.Equal(new[] { true, false, true }, new[] { first, second, elf }.Select(m => m.attackable.IsVisible()));
		// Offsets grow by a third for each added unit in add order, across kinds too: first 0,
		// second 1/3, elf 2/3.
		Assert.Equal(new[] { 0, 1 / 3f, 1 / 3f + 1 / 3f }, new[] { first, second, elf }.Select(m => m.healthBar.offset));
		Assert.Same(first.transform, second.healthBar.anchor);
		Assert.Same(group[MonsterKind.Ent], second.Stack);
		// The group's position is the first unit's transform. Its graph position is zero because
		// that unit sits at x 0.
		Assert.Same(first.transform, group.GetPosition());
		Assert.Equal(Vector3.zero, group.GetGraphPosition());
		// GetMonsters enumerates every unit across all stacks, so the loop counts 3.
		var monsters = group.GetMonsters();
		var count = 0;
		while (monsters.MoveNext())
		{
			count++;
		}
		Assert.Equal(3, count);
	}

	[Fact]
	public void RemovingShowsTheNextUnitAndDropsAnEmptyStack()
	{
		var first = Unit(MonsterKind.Ent, 0);
		var second = Unit(MonsterKind.Ent, 0);
		var elf = Unit(MonsterKind.Elf, 0);
		var group = Group(first, second, elf);

		// Removing the visible unit promotes the next one in its stack and clears the removed
		// unit's Group.
		group.Remove(first);
		Assert.True(second.attackable.IsVisible());
		Assert.Same(second, group[MonsterKind.Ent].Visible);
		Assert.Null(first.Group);
		// Removing the last elf drops the whole Elf stack and clears the elf's health bar anchor.
		group.Remove(elf);
		Assert.False(group.ContainsKey(MonsterKind.Elf));
		Assert.Null(elf.healthBar.anchor);
	}

	[Fact]
	public void UpdateDropsDeadUnitsAndUnitsThatNoLongerFit()
	{
		var first = Unit(MonsterKind.Ent, 0);
		var dead = Unit(MonsterKind.Ent, 0.1f);
		var elf = Unit(MonsterKind.Elf, 0.2f);
		var group = Group(first, dead, elf);
		// Zero health marks this unit as dead. Moving the elf to x 5 takes it out of the group's
		// reach while its graph position stays at 0.2.
		dead.attackable.health = 0;
		elf.transform.position = new Vector3(5, 0, 0);

		// One Update removes both units, leaving only the first Ent.
		group.Update();
		Assert.Equal(1, group.GetCount());
		Assert.False(group.ContainsKey(MonsterKind.Elf));
		Assert.Null(dead.Group);
	}

	[Fact]
	public void AGroupTakesInFreeNearbyUnitsOfItsPlayerAndSpeed()
	{
		var group = Group(Unit(MonsterKind.Ent, 0));
		// Only near qualifies. The enemy belongs to the Computer player, fast has a velocity the
		// group's unit lacks, and far shares x 0.3 but sits 0.5 off on y.
		var near = Unit(MonsterKind.Elf, 0.3f);
		var enemy = Unit(MonsterKind.Elf, 0.3f, The.Players.Computer);
		var fast = Unit(MonsterKind.Scorpion, 0.3f);
		fast.graphTraveler.velocity = new Vector3(1, 0, 0);
		var far = Unit(MonsterKind.Eagle, 0.3f);
		far.transform.position = new Vector3(0.3f, 0.5f, 0);

		group.AttachNearest(The.Players.Human);
		Assert.Same(group, near.Group);
		Assert.Equal(new MonsterGroup[] { null, null, null }, new[] { enemy.Group, fast.Group, far.Group });
	}

	[Fact]
	public void ASmallerGroupMergesIntoANearbyOne()
	{
		var unit = Unit(MonsterKind.Ent, 0);
		var small = Group(unit);
		var big = Group(Unit(MonsterKind.Ent, 0.1f), Unit(MonsterKind.Elf, 0.2f));

		// The bigger group calling AttachNearest leaves the smaller one untouched (count still 1).
		// Only the smaller group calling it moves its units into the bigger group.
		big.AttachNearest(The.Players.Human);
		Assert.Equal(1, small.GetCount());
		small.AttachNearest(The.Players.Human);
		Assert.True(small.IsEmpty());
		Assert.Equal(3, big.GetCount());
		Assert.Same(big, unit.Group);
	}

	[Fact]
	public void APunchSplitsTheStackIntoAnInactiveGroupAndPunchesEveryUnit()
	{
		var first = Unit(MonsterKind.Ent, 0);
		var second = Unit(MonsterKind.Ent, 0);
		var group = Group(first, second, Unit(MonsterKind.Elf, 0));

		// With a zero vector the stack stays in its group and its units stay active.
		group[MonsterKind.Ent].PunchStack(new Quaternion(), Vector3.zero, new SpellLevelConfig(), 5);
		Assert.Same(group, first.Group);
		Assert.True(first.IsActive());

		// With a nonzero vector the Ent stack leaves the group for a new inactive group registered
		// in the Human player's Groups. Each unit gets a punchVelocity of 5 opposite the passed
		// vector: (-1,0,0) gives (5,0,0).
		group[MonsterKind.Ent].PunchStack(new Quaternion(), new Vector3(-1, 0, 0), new SpellLevelConfig(), 5);
		var punched = first.Group;
		Assert.False(group.ContainsKey(MonsterKind.Ent));
		Assert.Same(punched, second.Group);
		Assert.False(punched.IsActive);
		Assert.Contains(punched, The.Players.Human.Groups);
		Assert.Equal(new[] { new Vector3(5, 0, 0), new Vector3(5, 0, 0) }, new[] { first.punchVelocity, second.punchVelocity });
		Assert.False(second.IsActive());

		// Reactivating the stack makes both the punched group and its units active again.
		punched[MonsterKind.Ent].ActivateStackAndUnlockDeath(true);
		Assert.True(punched.IsActive);
		Assert.True(first.IsActive() && second.IsActive());
	}

	[Fact]
	public void HitsOverHalfAPointShowOneDamageNumberThatAddsUpUntilItExpires()
	{
		var first = Unit(MonsterKind.Ent, 0);
		var second = Unit(MonsterKind.Ent, 0);
		first.config.UnitLevelConfig.HealthBarOffset = new Vector3(0, 1, 0);
		var stack = Group(first, second)[MonsterKind.Ent];

		// A hit of 0.3 is under half a point, so no damage text appears. Health still drops from
		// 100 to 99.7.
		first.attackable.ReceiveDamage(0.3f);
		stack.ApplyHit();
		Assert.Null(GameObject.Find("DamageText"));
		Assert.Equal(99.7f, first.attackable.health, 3);

		first.attackable.ReceiveDamage(1);
		second.attackable.ReceiveDamage(2);
		// Damage from both units of the stack adds up (1 + 2 = 3), and the text is placed at the
		// HealthBarOffset of the first unit, which sits at the origin.
		stack.ApplyHit();
		var text = GameObject.Find("DamageText");
		Assert.Equal(new Vector3(0, 1, 0), text.transform.position);
		first.attackable.ReceiveDamage(4);
		// A further 4 joins the same label, 3 + 4 = 7, instead of creating a second one.
		stack.ApplyHit();
		Assert.Equal("7", text.GetComponent<UILabel>().text);

		// After 11 frames the label is destroyed, so the next hit starts a new total at 1.
		Harness.Frames(11);
		Assert.True(text == null);
		first.attackable.ReceiveDamage(1);
		stack.ApplyHit();
		Assert.Equal("1", GameObject.Find("DamageText").GetComponent<UILabel>().text);
	}

	/// <summary>
	/// Test animator that records every command, with its value, in Calls in arrival order. It
	/// keeps the parent given to ManualStart so the test can check it.
	/// </summary>
	class RecordingAnimator : MobAnimator
	{
		public readonly List<string> Calls = new List<string>();
		public MobAnimator Parent { get { return parent; } }
		public override int CurrentState { get { return 0; } }
		public override bool SeeTarget { set { Calls.Add("SeeTarget " + value); } }
		public override bool Walking { set { Calls.Add("Walking " + value); } }
		public override bool Running { set { Calls.Add("Running " + value); } }
		public override bool Idle { set { Calls.Add("Idle " + value); } }
		public override bool Death { set { Calls.Add("Death " + value); } }
		public override void WalkType(SpellKind spell) { Calls.Add("WalkType"); }
		public override void UnderEffect(SpellKind effect, bool isUnderEffect) { Calls.Add("UnderEffect"); }
		public override void Casting(SpellKind spell, bool isShooting) { Calls.Add("Casting"); }
		public override void Shooting(SpellKind spell, bool isShooting, Attackable target = null) { Calls.Add("Shooting"); }
		public override void CurrentSpell(SpellKind spell) { Calls.Add("CurrentSpell"); }
		public override IEnumerator Reset() { yield break; }
		public override void ManualStart(Monster monster, Attackable attackable, MobAnimator parent) { this.parent = parent; Calls.Add("ManualStart"); }
		public override void AimAt(Vector3? target) { Calls.Add("AimAt"); }
		public override bool IsFading() { return false; }
		public override bool FitsFloat(string paramName, float value) { return false; }
	}

	[Fact]
	public void ThePassthroughAnimatorHandsEveryCommandToItsChildrenAndWalksOnlyWhileVisible()
	{
		var unit = Unit(MonsterKind.Ent, 0);
		var passthrough = new GameObject("Animator").AddComponent<MobAnimatorSimplePassthrow>();
		var model = new GameObject("Model");
		model.transform.parent = passthrough.transform;
		var child = model.AddComponent<RecordingAnimator>();

		// A null parent still leaves the child holding the passthrough as its parent.
		passthrough.ManualStart(unit, unit.attackable, null);
		Assert.Same(passthrough, child.Parent);
		passthrough.SeeTarget = true;
		passthrough.Walking = true;
		passthrough.Running = true;
		// Once the unit is hidden, the Walking and Running false commands are not forwarded: the
		// expected list holds only their earlier true values. All other commands still pass
		// through.
		unit.attackable.HideForGroup();
		passthrough.Walking = false;
		passthrough.Running = false;
		passthrough.Idle = true;
		passthrough.Death = true;
		passthrough.WalkType(SpellKind.None);
		passthrough.UnderEffect(SpellKind.None, true);
		passthrough.Casting(SpellKind.None, true);
		passthrough.Shooting(SpellKind.None, true);
		passthrough.CurrentSpell(SpellKind.None);
		passthrough.AimAt(null);
		Assert.Equal(new[] { "ManualStart", "SeeTarget True", "Walking True", "Running True", "Idle True", "Death True", "WalkType", "UnderEffect", "Casting", "Shooting", "CurrentSpell", "AimAt" }, child.Calls);
	}

	[Fact]
	public void TheTestScenarioResearchesEverythingSpawnsTheHeroAndOneMastadontWave()
	{
		new GameObject("Scenario").AddComponent<RalrizoScenario>();
		// One frame is enough for the scenario to research every MonsterKind and spawn only the
		// SteamHero for the human.
		Harness.Frames(1);
		Assert.Equal(Enum.GetValues(typeof(MonsterKind)).Length, Session.sessionPlayer.ResearchedUnits.Count);
		Assert.Equal(MonsterKind.SteamHero, The.Players.Human.Monsters.Single().MonsterKind);
		Assert.Empty(The.Players.Computer.Monsters);
		// The Mastadont wave appears within the next 40 frames, as a single unit in one Computer
		// group.
		Harness.Frames(40);
		Assert.Equal(MonsterKind.Mastadont, The.Players.Computer.Monsters.Single().MonsterKind);
		Assert.Single(The.Players.Computer.Groups);

		// With auto research disabled, AutoResearch leaves a fresh SessionPlayer with nothing
		// researched. The flag is static, so it is restored before the assertion.
		GlobalSetup.AllowAutoResearchUnits = false;
		Session.sessionPlayer = new SessionPlayer();
		DevSetup.AutoResearch();
		GlobalSetup.AllowAutoResearchUnits = true;
		Assert.Empty(Session.sessionPlayer.ResearchedUnits);
	}

	[Fact]
	public void TheGameLogicFrameMergesNearbyGroupsAndDropsEmptyOnes()
	{
		var first = Group(Unit(MonsterKind.Ent, 0));
		var second = Group(Unit(MonsterKind.Elf, 0.2f));
		The.Players.Human.Groups.AddRange(new[] { first, second });
		// A single GameLogic frame merges the groups at x 0 and 0.2 and drops the emptied one,
		// leaving one group of 2.
		Harness.Frames(1);
		Assert.Equal(2, The.Players.Human.Groups.Single().GetCount());
	}
}
