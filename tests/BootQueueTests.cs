/*
 * Checks that the hive runs its drones in dependency order rather than list order. Two logging
 * drones are handed over in reverse, the second declaring the first as a type dependency, and the
 * log must show the first finishing before the second starts. The constructor resets every static
 * the run touches, because xUnit builds a new instance for each test and parallel runs are off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Jalnodor.Libraries.DarkMatter.Nucleus.DependencyQueue;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FirstDrone : HiveDrone
{
	/// <summary>
	/// Both drone types share this log, since SecondDrone inherits it, and the constructor clears
	/// it before each test.
	/// </summary>
	public static List<string> Log = new List<string>();
	public override float processProgress => isComplete ? 1f : 0f;
	public override IEnumerator ProcessNode(bool isRetrying)
	{
		Log.Add(name + " start");
		yield return new WaitForSeconds(0.5f);
		Log.Add(name + " done");
	}
}

public class SecondDrone : FirstDrone
{
	/// <summary>
	/// This dependency is what the test's ordering assertion rests on.
	/// </summary>
	public override Type[] typeDependencies => new[] { typeof(FirstDrone) };
}

public class BootQueueTests : IDisposable
{
	public BootQueueTests()
	{
		EngineHost.Reset();
		string folder = Path.Combine(Path.GetTempPath(), "hearts-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		EngineHost.SetFolders(folder, folder);
		// The singleton and the queue registry are cleared so that a hive or queue from an earlier
		// test cannot carry over.
		HiveManager.m_Instance = null;
		BaseQueue.queues.Clear();
		FirstDrone.Log.Clear();
	}

	public void Dispose() => EngineHost.Reset();

	[Fact]
	public void HiveRunsNodesInDependencyOrderAndReportsCompletion()
	{
		var second = ScriptableObject.CreateInstance<SecondDrone>();
		second.name = "second";
		var first = ScriptableObject.CreateInstance<FirstDrone>();
		first.name = "first";
		var hive = ScriptableObject.CreateInstance<HiveManager>();
		hive.nodes = new List<HiveDrone> { second, first };
		bool completed = false;
		float lastProgress = -1f;
		hive.onInitializationComplete += () => completed = true;
		hive.onProcessProgressUpdated += p => lastProgress = p;

		EngineHost.RunInitializers(false, typeof(DependencyRunner).Assembly);

		Assert.True(EngineHost.RunUntil(() => completed, 600));
		Assert.Equal(new[] { "first start", "first done", "second start", "second done" }, FirstDrone.Log);
		Assert.True(lastProgress > 0.4f);
	}
}
