using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// Each test plays one game from a fresh world, through the example's scenes and the host's
/// commands; a script exception anywhere fails the test.
public abstract class Play : IDisposable
{
	protected Play (string game, int scene = 0)
	{
		Host.Reset ();
		LevelInfo.deforms.Clear ();
		LevelInfo.started = false;
		Scenes.Register (game);
		Host.Load (scene);
	}

	protected static void Do (params string[] commands)
	{
		foreach (string c in commands)
			Program.Command (c);
	}

	protected static T Get<T> (string name) { return Host.Find (name).GetComponent<T> (); }

	protected static bool Logged (string line) { return Host.lines.Contains (line); }

	protected static void Near (Vector3 expected, Vector3 actual, float tolerance = 0.001f)
	{
		Assert.True ((expected - actual).magnitude <= tolerance, "expected " + expected + ", got " + actual);
	}

	public void Dispose () { Assert.Empty (Host.errors); }
}
