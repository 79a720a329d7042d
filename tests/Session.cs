using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state (Controller.coins, PlayerPrefs…), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A start of the game as the host makes it, on a new prefs file, driven by the host's commands.
/// </summary>
public abstract class Session : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();
	readonly StringWriter output = new StringWriter();
	protected Scene scene;

	protected Controller game => scene.controller;

	protected Session()
	{
		Console.SetOut(output);
		Restart();
	}

	/// <summary>
	/// Starts again with the same prefs file, as a player's next start.
	/// </summary>
	protected void Restart(int seed = 6)
	{
		UnityEngine.Random.InitState(seed);
		PlayerPrefs.Load(prefs);
		scene = new Scene();
		scene.Frame();
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			scene.Command(command);
		}
	}

	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	protected string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>
	/// A throw from the spin-up screen in calm wind: a flick up and dx to the side, then the flight.
	/// </summary>
	protected void Throw(float dx)
	{
		Do("tap throw_button");
		game.wind_str = 0f;
		Do($"drag 540 500 {dx} 40 1", "wait 0.7");
	}

	/// <summary>
	/// From the spin-up screen with all misses left: four misses, and the menu after the game over.
	/// </summary>
	protected void GameOver()
	{
		for (int i = 0; i < 4; i++)
		{
			Throw(40f);
			Do("wait 2.3");
		}
	}

	protected static string TextOf(GameObject obj, int child = -1) => (child < 0 ? obj : obj.transform.GetChild(child).gameObject).GetComponent<Text>().text;

	protected static string SpriteOf(GameObject obj) => obj.GetComponent<Image>().sprite?.name;

	protected static int ActiveChildren(GameObject obj) => Enumerable.Range(0, obj.transform.childCount).Count(i => obj.transform.GetChild(i).gameObject.activeSelf);

	public void Dispose()
	{
		File.Delete(prefs);
	}
}
