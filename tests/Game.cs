// Starts each test from a cleared engine, its own PlayerPrefs file and the example's scene, and
// keeps what the stand-ins print.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable {

	protected Scene s;
	StringWriter _output = new StringWriter();
	string _prefs = Path.GetTempFileName();

	// saved: the PlayerPrefs file's lines, key and value; null keeps the file as the last launch left it.
	protected void start(int mode = 1, string saved = "")
	{
		Engine.Clear();
		if (saved != null) {
			File.WriteAllText(_prefs, saved.Replace('=', '\t').Replace(';', '\n'));
		}
		PlayerPrefs.path = _prefs;
		Console.SetOut(_output);
		s = Scene.build(mode);
	}

	public void Dispose()
	{
		File.Delete(_prefs);
	}

	protected string printed { get { return _output.ToString(); } }

	protected int count(string text, int from = 0)
	{
		return printed.Substring(from).Split(text).Length - 1;
	}

	// Title, menu, play: the bird has launched.
	protected void play()
	{
		s.wait(2.5f);
		s.press("play");
		s.wait(2.05f);
	}

	// The bird stops steering itself and stays where the test puts it.
	protected void hold_bird(float x, float y)
	{
		s.bird.enabled = false;
		s.bird.rigidbody.isKinematic = true;
		s.bird.transform.position = new Vector3(x, y, 0f);
	}

	// The bird, held, is put on a pickup, which sees it within a few frames.
	protected void take(Transform pickup)
	{
		s.bird.transform.position = pickup.position;
		s.wait(0.05f);
	}

	protected void step()
	{
		Engine.Step(Scene.FRAME);
	}

	protected T find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected Rigidbody body { get { return s.bird.rigidbody; } }
}
