/*
 * Each test loads level 1, reads the terrain parts under TerrainController in IndexNumber order,
 * and checks the buildings placed on them. A clone is matched back to its prefab and environment
 * by the "(Clone)" suffix that Instantiate adds to the prefab's name. One test checks the side,
 * distance and facing of each building, its spacing from obstacle parts, and that the pool takes
 * every clone back. The theory trims the Mountains prefab list and checks the order of environment
 * stretches and the sequence of mountain prefabs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using EnvironmentType = BuildingsController.Environment.EnvironmentType;

public class BuildingsTests
{
	private static List<Transform> Parts()
	{
		// Enumerating a Transform yields its children, so after sorting, list index i is the part
		// with the i-th IndexNumber.
		return TerrainController.Instance.transform.Cast<Transform>().OrderBy(part => part.GetComponent<TerrainPart>().IndexNumber).ToList();
	}

	private static IEnumerable<Building> BuildingsOn(Transform part)
	{
		return part.Cast<Transform>().Select(child => child.GetComponent<Building>()).Where(building => building != null);
	}

	private static Building PrefabOf(Building clone)
	{
		// Single throws when no prefab, or more than one, has the clone's name without "(Clone)",
		// which makes a stray object fail the test.
		return EnvironmentOf(clone).buildings.Single(building => building.name + "(Clone)" == clone.name);
	}

	private static BuildingsController.Environment EnvironmentOf(Building clone)
	{
		return EnvironmentProperties.Instance.environments.Single(environment => environment.buildings.Any(building => building.name + "(Clone)" == clone.name));
	}

	[Fact]
	public void PooledBuildingsLineBothSidesAwayFromPlannedObstacles()
	{
		Driver.Load(1);
		var parts = Parts();
		var obstacleParts = Enumerable.Range(0, parts.Count).Where(i => parts[i].Cast<Transform>().Any(child => child.GetComponent<Obstacle>() != null)).ToList();
		Assert.NotEmpty(obstacleParts);

		int left = 0, right = 0;
		for (int i = 0; i != parts.Count; i++)
		{
			foreach (var clone in BuildingsOn(parts[i]))
			{
				var prefab = PrefabOf(clone);
				var position = clone.transform.localPosition;
				// A prefab distance below 0.1 means the environment's xDistance is used; for
				// example, distance 0 with xDistance 6 expects x of 6 or -6.
				float distance = prefab.distance >= 0.1f ? prefab.distance : EnvironmentOf(clone).xDistance;
				Assert.Equal(distance, System.Math.Abs(position.x));
				// Half the building's length in parts, rounded down: a length of 10 gives d = 2,
				// so no obstacle may lie on parts i-2 to i+2.
				int d = Mathf.FloorToInt(prefab.length / 4f);
				Assert.DoesNotContain(obstacleParts, part => part >= i - d && part <= i + d);
				if (position.x > 0)
				{
					right++;
					Assert.Equal(Quaternion.identity, clone.transform.localRotation);
				}
				else
				{
					left++;
					Assert.False(prefab.noLeft);
					// Turns the +x axis by the clone's rotation; rotateLeft prefabs should face -x
					// and the others +x, compared to 4 decimals.
					var facing = clone.transform.localRotation * new Vector3(1, 0, 0);
					Assert.Equal(prefab.rotateLeft ? -1 : 1, facing.x, 4);
				}
			}
		}
		Assert.True(left > 0 && right > 0);

		// Every clone came from the pool: taking the pool back clears the parts.
		ObjectsPool.Instance.Restart();
		// The parts were captured before Restart, and BuildingsOn enumerates their children again,
		// so every building must be gone.
		Assert.Empty(parts.SelectMany(BuildingsOn));
	}

	[Theory]
	[InlineData(9, new[] { 0, 1, 2, 4, 5, 7, 8, 1 })]
	[InlineData(6, new[] { 0, 1, 2, 4, 5 })]
	[InlineData(3, new[] { 0, 1, 2 })]
	public void TownSwitchesToFieldOrMountainsAndBackAndMountainsFollowTheirSequence(int mountainsCount, int[] sequenceRuns)
	{
		// Which environment follows Town is random, so the check repeats; a run that picks
		// RiseField goes on to the next attempt.
		for (int run = 0; run != 30; run++)
		{
			Driver.Load(1, ("Tutorial", 0));
			var mountains = EnvironmentProperties.Instance.environments.Single(environment => environment.Type == EnvironmentType.Mountains).buildings;
			// Keeps only the first mountainsCount prefabs; sequenceRuns gives the prefab indices
			// expected for that count.
			mountains.RemoveRange(mountainsCount, mountains.Count - mountainsCount);
			// No obstacle within reach, so that no building is skipped.
			ObstaclesController.Instance.startAtPart = 1000;
			// Restart builds a new layout, so the startAtPart set above takes effect.
			GameController.Instance.Restart();

			var rightSide = Parts().SelectMany(BuildingsOn).Where(clone => clone.transform.localPosition.x > 0).ToList();
			// Collapsing the right-side environment types should give Town, then RiseField or
			// Mountains, then Town again.
			var stretches = Collapse(rightSide.Select(clone => EnvironmentOf(clone).Type));
			Assert.Equal(EnvironmentType.Town, stretches[0]);
			Assert.Contains(stretches[1], new[] { EnvironmentType.RiseField, EnvironmentType.Mountains });
			Assert.Equal(EnvironmentType.Town, stretches[2]);
			if (stretches[1] != EnvironmentType.Mountains)
				continue;

			// The sequence repeats runs of random length of 0, 1, 2, 4, 5, 7, 8 and 1 (9 buildings),
			// of those that exist, until the stretch is long enough.
			var indices = Collapse(rightSide.SkipWhile(clone => EnvironmentOf(clone).Type == EnvironmentType.Town).TakeWhile(clone => EnvironmentOf(clone).Type == EnvironmentType.Mountains).Select(clone => mountains.IndexOf(PrefabOf(clone))));
			// The integer division counts whole repeats, so a stretch ending partway through the
			// sequence gives a shorter expected list and fails; for example, 16 collapsed indices
			// with 8 runs expect two repeats.
			Assert.Equal(Enumerable.Repeat(sequenceRuns, indices.Count / sequenceRuns.Length).SelectMany(runs => runs), indices);
			return;
		}
		Assert.Fail("no mountains in 30 runs");
	}

	/// <summary>
	/// Keeps the first item of each run of equal neighbours: A, A, B, A gives A, B, A, and empty
	/// input gives an empty list.
	/// </summary>
	private static List<T> Collapse<T>(IEnumerable<T> items)
	{
		var runs = new List<T>();
		foreach (var item in items)
		{
			if (runs.Count == 0 || !runs[runs.Count - 1].Equals(item))
				runs.Add(item);
		}
		return runs;
	}
}
