// The engine's part: builds the scene that the scripts expect (shared/design.md), wires their fields and
// buttons, runs the frames and takes the player's commands: tap, drag, wait and show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
	public readonly GameObject main;
	public readonly Controller controller;
	readonly GameObject back_canvas, main_canvas, spinner;
	readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
	readonly List<SpinnerCell> cells = new List<SpinnerCell>();
	readonly Dictionary<string, Action> buttons;

	/// <summary>
	/// Replaces whatever scene there was. Main's scripts are added first, so their Starts run first: the sizes,
	/// then Controller's, which owns the first star on a first start before the shop shows what is owned.
	/// </summary>
	public Scene()
	{
		PlayerLoop.Reset();
		main = new GameObject("Main", typeof(SizeController), typeof(Controller), typeof(SpinnerSelection));
		controller = main.GetComponent<Controller>();

		back_canvas = new GameObject("back_canvas", typeof(RectTransform), typeof(Canvas));
		GameObject background = named["background"] = ui("background", back_canvas, 800, 1280, typeof(Image));
		background.tag = "background";
		for (int i = 0; i < 3; i++)
		{
			ui("cloud", background, 250, 150, typeof(Image), typeof(UIProperties));
		}

		spinner = named["spinner"] = new GameObject("spinner", typeof(SpinnerController), typeof(AudioSource));
		new GameObject("star", typeof(SpriteRenderer)).transform.parent = spinner.transform;

		main_canvas = new GameObject("main_canvas", typeof(RectTransform), typeof(Canvas));
		// Like a canvas seen by the camera: a hundred canvas units make one world unit.
		main_canvas.transform.localScale = Vector3.one * 0.01f;
		foreach (string name in new[] { "play_button", "spinner_button", "logo", "game_over_popup", "tutorial_hand" })
		{
			ui("icon", top(name, 200, 200), 150, 150, typeof(Image));
		}
		foreach (string name in new[] { "coin_text", "score_text" })
		{
			ui("value", top(name, 200, 80), 200, 80, typeof(Text));
		}
		meter(ui("meter", top("wind", 300, 50), 300, 50, typeof(MeterController)));
		meter(top("spinner_meter", 400, 50, typeof(MeterController)));
		foreach (string name in new[] { "top_bar", "back_button", "throw_button", "credits_button", "ldrbrd_button" })
		{
			top(name, 150, 150);
		}
		top("ninja", 300, 300, typeof(AudioSource));
		ui("combo", top("popup_text", 400, 100, typeof(Text)), 300, 60, typeof(Text)).transform.localPosition = new Vector3(0, -80);
		GameObject misses = top("misses_elem", 240, 80);
		for (int i = 0; i < 3; i++)
		{
			ui("miss", misses, 70, 70, typeof(Image)).transform.localPosition = new Vector3(80 * (i - 1), 0);
		}
		top("coins_won", 150, 80, typeof(Text));
		GameObject over_scores = top("over_scores_text", 400, 250);
		foreach (string name in new[] { "score", "best" })
		{
			GameObject label = ui(name, over_scores, 400, 100, typeof(Text));
			label.GetComponent<Text>().text = name.ToUpper();
			label.transform.localPosition = new Vector3(0, name == "score" ? 60 : -60);
			ui("value", label, 200, 80, typeof(Text)).transform.localPosition = new Vector3(200, 0);
		}
		GameObject jailer = top("spinner_jailer", 600, 1680);
		for (int row = 0; row < 7; row++)
		{
			GameObject cells_row = ui("row", jailer, 600, 200);
			for (int i = 0; i < 2; i++)
			{
				GameObject cell = ui("cell", cells_row, 200, 200, typeof(SpinnerCell));
				cell.transform.localPosition = new Vector3(i == 0 ? -150 : 150, 0);
				ui("price", cell, 150, 80, typeof(Text));
				ui("star", cell, 150, 150, typeof(Image));
				cell.SetActive(false);
				cells.Add(cell.GetComponent<SpinnerCell>());
			}
		}
		GameObject bamboo = top("bamboo", 100, 900, typeof(BambooController), typeof(AudioSource));
		GameObject pieces = ui("pieces", bamboo, 100, 900);
		ui("piece_left", pieces, 100, 900, typeof(Image));
		ui("piece_right", pieces, 100, 900, typeof(Image));
		ui("top", bamboo, 100, 400, typeof(Image));

		main.GetComponent<SizeController>().mainCanvas = main_canvas.GetComponent<Canvas>();
		main.GetComponent<SizeController>().backCanvas = back_canvas.GetComponent<Canvas>();
		main.GetComponent<SpinnerSelection>().spinner_jailer = jailer;
		foreach (var field in typeof(Controller).GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			field.SetValue(controller, named[field.Name]);
		}
		spinner.GetComponent<SpinnerController>().bamboo = bamboo;
		spinner.GetComponent<SpinnerController>().main = main;
		bamboo.GetComponent<BambooController>().main = main;
		buttons = new Dictionary<string, Action>
		{
			["play_button"] = controller.play_game_on_click,
			["spinner_button"] = controller.spinners_on_click,
			["back_button"] = controller.back_on_click,
			["throw_button"] = controller.to_throw_on_click,
			["credits_button"] = controller.credits_on_click,
			["ldrbrd_button"] = controller.ldrbrd_on_click,
		};
	}

	/// <summary>
	/// An object under a canvas, with a RectTransform of the given size; text objects get the tag "text".
	/// </summary>
	static GameObject ui(string name, GameObject parent, float width, float height, params Type[] components)
	{
		var obj = new GameObject(name, components.Append(typeof(RectTransform)).ToArray());
		obj.transform.parent = parent.transform;
		obj.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
		if (obj.GetComponent<Text>() != null)
		{
			obj.tag = "text";
		}
		return obj;
	}

	/// <summary>
	/// A child of the main canvas, with the UIProperties that Controller anchors it by.
	/// </summary>
	GameObject top(string name, float width, float height, params Type[] components)
	{
		return named[name] = ui(name, main_canvas, width, height, components.Append(typeof(UIProperties)).ToArray());
	}

	static void meter(GameObject meter)
	{
		ui("indicator", meter, 20, 50, typeof(Image));
	}

	public void Frame(params Touch[] touches)
	{
		Input.touches = touches;
		PlayerLoop.RunFrame();
		Input.touches = new Touch[0];
	}

	public void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "tap":
				Tap(words[1]);
				break;
			case "drag":
				Drag(new Vector2(number(1), number(2)), new Vector2(number(3), number(4)), (int)number(5));
				break;
			case "wait":
				for (int frames = (int)Math.Round(number(1) * 60); frames > 0; frames--)
				{
					Frame();
				}
				break;
			case "show":
				Show(back_canvas.transform, "");
				Show(spinner.transform, "");
				Show(main_canvas.transform, "");
				break;
			default:
				throw new FormatException("no command " + words[0]);
		}
	}

	/// <summary>
	/// Taps a button by its object name, or a shop cell by its star's name, then runs a frame.
	/// </summary>
	void Tap(string name)
	{
		SpinnerCell cell = cells.Where(c => c.cell_name == name).OrderBy(c => !c.gameObject.activeInHierarchy).FirstOrDefault();
		GameObject target = buttons.ContainsKey(name) ? named[name] : cell?.gameObject;
		if (target == null)
		{
			Console.WriteLine("nothing to tap is named " + name);
		}
		else if (!target.activeInHierarchy)
		{
			Console.WriteLine(name + " is hidden");
		}
		else if (cell == null)
		{
			buttons[name]();
		}
		else
		{
			cell.cell_on_click();
		}
		Frame();
	}

	/// <summary>
	/// One finger down at start, moved by step on each of the frames, then lifted.
	/// </summary>
	void Drag(Vector2 start, Vector2 step, int frames)
	{
		var touch = new Touch { phase = TouchPhase.Began, position = start, deltaTime = 1f / 60 };
		Frame(touch);
		touch.phase = TouchPhase.Moved;
		touch.deltaPosition = step;
		for (int i = 0; i < frames; i++)
		{
			touch.position = new Vector2(touch.position.x + step.x, touch.position.y + step.y);
			Frame(touch);
		}
		touch.phase = TouchPhase.Ended;
		touch.deltaPosition = Vector2.zero;
		Frame(touch);
	}

	/// <summary>
	/// Prints each visible object, indented under its parent, with its text or sprite and local position; a
	/// shop cell by its star's name.
	/// </summary>
	static void Show(Transform obj, string indent)
	{
		if (!obj.gameObject.activeInHierarchy)
		{
			return;
		}
		string text = obj.GetComponent<Text>() is Text t ? " \"" + t.text + "\"" : "";
		Sprite sprite = obj.GetComponent<Image>()?.sprite ?? obj.GetComponent<SpriteRenderer>()?.sprite;
		Vector3 p = obj.localPosition;
		string name = obj.GetComponent<SpinnerCell>()?.cell_name ?? obj.gameObject.name;
		Console.WriteLine(FormattableString.Invariant($"{indent}{name}{text}{(sprite == null ? "" : " " + sprite.name)} at ({p.x:0.##}, {p.y:0.##})"));
		foreach (Transform child in obj)
		{
			Show(child, indent + "  ");
		}
	}
}
