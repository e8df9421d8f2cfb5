using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the messenger are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine, messenger and stand-ins, with a saved-preferences file of
/// its own, and fails if a script threw on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.Combine(Path.GetTempPath(), "bowling-test-" + Guid.NewGuid().ToString("N") + ".json");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Debug.writer = TextWriter.Null;
		Scenes.Reset();
	}

	/// <summary>The names of the given events, in the order they are broadcast from now on.</summary>
	protected List<string> Record(params string[] events)
	{
		var heard = new List<string>();
		foreach (string e in events) Messenger.AddListener(e, () => heard.Add(e));
		return heard;
	}

	/// <summary>The upgrade page CommunicationHelper opens.</summary>
	protected static string UpgradePage()
	{
		return ((CommunicationHelper)UnityEngine.Object.FindObjectOfType(typeof(CommunicationHelper))).AndroidUpgradePage;
	}

	public void Dispose()
	{
		File.Delete(prefs);
		Assert.Empty(EngineHost.Exceptions);
	}
}
