using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh game through the player, its PlayerPrefs in a scratch file and its log kept.
public abstract class GameTest {
	protected StringWriter log = new StringWriter();

	protected GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.GetTempFileName());
		Console.SetOut(log);
	}

	protected static void Do(params string[] lines) {
		foreach (string line in lines) {
			Assert.True(Player.Do(line), line);
		}
	}

	protected static int Coins { get { return CoinManager.Instance.coins; } }

	protected static int OnTable(string tag) {
		return GameObject.FindGameObjectsWithTag(tag).Length;
	}

	// Puts a copy of the prefab down where the component's object is (the tray, a gutter, a point).
	protected static void Drop(GameObject prefab, Component at) {
		UnityEngine.Object.Instantiate(prefab, at.transform.position, prefab.transform.rotation);
	}

	protected static T Find<T>() where T : Component {
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected bool Logged(string text) {
		return log.ToString().Contains(text);
	}

	protected static bool Shown(string panel) {
		return Player.Screen().Split('\n')[1].Split(' ').Contains(panel);
	}
}
