/*
 * Each test starts the example's host on a fresh PlayerPrefs file and a log of its own, then types
 * the same commands a player would.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	protected readonly Host host;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	protected GameTest ()
	{
		host = new Host(prefs, log);
	}

	/// <summary>Runs the commands in order; returns what they printed.</summary>
	protected string Run (params string[] commands)
	{
		string output = string.Empty;
		foreach (string command in commands) output += host.Run(command);
		return output;
	}

	protected string Log { get { return log.ToString(); } }

	protected static T Find<T> (string objectName) where T : Component
	{
		GameObject go = GameObject.Find(objectName);
		Assert.True(go != null, objectName + " is not active");
		return go.GetComponent<T>();
	}

	protected static bool Active (string objectName) { return GameObject.Find(objectName) != null; }

	public void Dispose ()
	{
		Assert.Equal(0, Engine.exceptionCount - exceptionsBefore);
		if (File.Exists(prefs)) File.Delete(prefs);
	}

	readonly int exceptionsBefore = Engine.exceptionCount;
}
