using System;
using System.IO;
using UnityEngine;
using Xunit;

// PlayerPrefs, the time scale and the loaded scene are static: one test at a time, each from a clean start.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the example's commands on the example's scenes and reads what the game saved, showed and printed.
public abstract class Play
{
	readonly StringWriter output = new StringWriter ();

	protected Play ()
	{
		PlayerPrefs.saved.Clear ();
		Time.timeScale = 1;
		Engine.Builder = Program.Build;
		Console.SetOut (output);
	}

	protected static void Do (params string[] commands)
	{
		foreach (var c in commands)
			Program.Do (c);
	}

	protected static T Find<T> () => UnityEngine.Object.FindObjectOfType<T> ();
	protected static int Saved (string key) => PlayerPrefs.GetInt (key);
	protected int Printed (string text) => output.ToString ().Split (text).Length - 1;
}
