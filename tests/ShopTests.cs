/*
 * Checks the star shop through the host's commands. Each test opens the shop from the menu, taps
 * or drags it, and reads the result from the saved prefs and the shown UI. The list of 30 star
 * names is the reference order: Shown reads the visible rows top to bottom and checks each cell's
 * display, and Cell finds one star's cell by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 9 to 13: the star shop's list and scrolling, buying, special stars, selecting and going back.
/// </summary>
public class ShopTests : Session
{
	/// <summary>
	/// One free star, then priced tiers as (price, count), so (150, 5) gives sp_150_1 to sp_150_5,
	/// then 4 special stars: 1 + 25 + 4 = 30 names.
	/// </summary>
	static readonly string[] stars = new[] { "sp_0_1" }
		.Concat(new[] { (100, 8), (150, 5), (200, 5), (250, 5), (500, 2) }.SelectMany(tier => Enumerable.Range(1, tier.Item2).Select(i => $"sp_{tier.Item1}_{i}")))
		.Concat(Enumerable.Range(1, 4).Select(i => "sp_ss_" + i))
		.ToArray();

	IEnumerable<Transform> rows => game.spinner_jailer.transform.Cast<Transform>();

	/// <summary>
	/// First throws if no active cell has the name, so a star that is not placed fails the test.
	/// </summary>
	Transform Cell(string name) => rows.SelectMany(row => row.Cast<Transform>())
		.First(cell => cell.gameObject.activeSelf && cell.GetComponent<SpinnerCell>().cell_name == name);

	/// <summary>
	/// The stars on screen, top to bottom, below the line where the shop moves rows to the other end, each
	/// checked to show its price, its special icon, or its sprite when owned.
	/// </summary>
	List<string> Shown()
	{
		var shown = new List<string>();
		// Only rows between -960 and 877.5 (585 * 1.5) count, and ordering by -y puts the top row
		// first.
		foreach (Transform row in rows.Where(r => r.localPosition.y < 585 * 1.5f && r.localPosition.y > -960).OrderBy(r => -r.localPosition.y))
		{
			foreach (Transform cell in row.Cast<Transform>().Where(c => c.gameObject.activeSelf))
			{
				string name = cell.GetComponent<SpinnerCell>().cell_name;
				if (PlayerPrefs.GetInt(name) == 1)
				{
					Assert.Equal(name, SpriteOf(cell.GetChild(1).gameObject));
				}
				else if (name.StartsWith("sp_ss_"))
				{
					Assert.Equal("ss_icon", SpriteOf(cell.GetChild(1).gameObject));
				}
				else
				{
					// An unowned priced star shows the middle part of its name as its price, so
					// sp_250_2 shows 250.
					Assert.Equal(name.Split('_')[1], cell.GetChild(0).GetComponent<Text>().text);
				}
				shown.Add(name);
			}
		}
		return shown;
	}

	[Fact]
	public void The_shop_lists_the_30_stars_in_order_and_scrolls_between_stops()
	{
		Do("tap spinner_button");
		Assert.All(new[] { game.spinner_jailer, game.top_bar, game.back_button, game.coin_text }, shown => Assert.True(shown.activeSelf));
		var seen = new List<string>();
		void look()
		{
			List<string> shown = Shown();
			// Each view must be an unbroken run of the list starting at its first shown star, so
			// no star is skipped or repeated.
			Assert.Equal(stars.SkipWhile(s => s != shown[0]).Take(shown.Count), shown);
			seen.AddRange(shown);
		}
		look();
		Assert.Equal("sp_0_1", seen[0]);
		for (int i = 0; i < 12; i++)
		{
			Do("drag 540 300 0 40 20");
			look();
		}
		// Distinct keeps first-seen order, so this proves all 30 stars were reached in order while
		// scrolling down.
		Assert.Equal(stars, seen.Distinct());
		float[] at_bottom = rows.Select(r => r.localPosition.y).ToArray();
		// The rows reused below the last star show no cell.
		float last_row = Cell("sp_ss_4").parent.localPosition.y;
		Assert.All(rows.Where(r => r.localPosition.y < last_row), r => Assert.Equal(0, ActiveChildren(r.gameObject)));
		Do("drag 540 300 0 40 20");
		// A further drag past the end leaves every row where it was.
		Assert.Equal(at_bottom, rows.Select(r => r.localPosition.y));
		for (int i = 0; i < 14; i++)
		{
			Do("drag 540 1500 0 -40 20");
			look();
		}
		Assert.Equal("sp_0_1", Shown()[0]);
		Assert.Equal(345 * 1.5f, rows.ElementAt(1).localPosition.y);
	}

	[Fact]
	public void Buying_pays_the_price_only_with_enough_coins()
	{
		Do("tap spinner_button", "tap sp_100_1");
		// The saved coins drop from 100 to 0; the test below checks that the saved count starts at
		// 100.
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		Assert.Equal("0", TextOf(game.coin_text, 0));
		Assert.Equal("sp_100_1", SpriteOf(Cell("sp_100_1").GetChild(1).gameObject));
		Do("tap sp_100_2");
		// With 0 coins left, the second star stays unowned and keeps its price label.
		Assert.Equal(0, PlayerPrefs.GetInt("sp_100_2"));
		Assert.True(Cell("sp_100_2").GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void Nothing_is_bought_while_the_coins_in_play_differ_from_the_saved_ones()
	{
		// Only the in-play count changes; the saved 100 stays, and the mismatch blocks the
		// purchase.
		Controller.coins = 500;
		Do("tap spinner_button", "tap sp_100_1");
		Assert.Equal(0, PlayerPrefs.GetInt("sp_100_1"));
		Assert.Equal(100, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void A_special_star_opens_its_store_page_and_unlocks()
	{
		Do("tap spinner_button", "drag 540 300 0 40 200");
		// This clears earlier output, so the check below sees only what the tap printed.
		Printed();
		Do("tap sp_ss_1");
		Assert.Contains("Open URL: market://details?id=", Printed());
		Assert.Equal(1, PlayerPrefs.GetInt("sp_ss_1"));
		Assert.Equal("sp_ss_1", SpriteOf(Cell("sp_ss_1").GetChild(1).gameObject));
		// The special star costs no coins.
		Assert.Equal(100, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void Selecting_an_owned_star_shows_it_on_the_menu_and_the_next_throw_uses_it()
	{
		// The first tap buys the star; the second selects it and returns to the menu.
		Do("tap spinner_button", "tap sp_100_1", "tap sp_100_1");
		Assert.True(game.play_button.activeSelf);
		Assert.Equal("sp_100_1", SpriteOf(game.logo.transform.GetChild(0).gameObject));
		Do("tap play_button", "tap throw_button");
		Transform thrown = game.spinner.transform.GetChild(0);
		Assert.Equal("sp_100_1", thrown.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(-0.06f, thrown.localPosition.x);
		Assert.Equal(0.91f, thrown.localPosition.y);
	}

	[Fact]
	public void Back_returns_from_the_shop_to_the_menu()
	{
		Do("tap spinner_button", "tap back_button");
		Assert.True(game.play_button.activeSelf);
		Assert.False(game.spinner_jailer.activeSelf);
	}
}
