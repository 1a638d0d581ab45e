using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine state is static: one test at a time, each from a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through its shell, as the program does, and keeps what it writes.
/// </summary>
public abstract class Play {

	protected readonly List<string> said = new List<string>();
	readonly Shell shell = new Shell();

	protected Play () {
		Engine.output = said.Add;
	}

	protected void Begin (string scene) { shell.Begin(scene); }

	protected void Do (params string[] lines) {
		foreach (string line in lines)
			shell.Do(line);
	}

	protected int Said (string line) { return said.Count(s => s == line); }

	protected static bool Shows (string text) { return GUI.drawn.Any(d => d.text == text); }

	protected static bool Active (string name) { return GameObject.Find(name) != null; }

	protected static T Find<T> () where T : Component { return (T)Object.FindObjectOfType(typeof(T)); }
}
