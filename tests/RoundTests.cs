/*
 * Plays rounds through taps and drags and checks the spin-up, the flight, hits and misses,
 * scoring, coins and game over. It checks them against the saved prefs and the printed service
 * lines. Some tests set cur_spin, cur_streak or wind_str directly, or call a Controller or
 * BambooController method on its own, so that one rule is checked without a whole round.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 3 to 8: a round of play, spin up, throw, hit, miss and game over, and the rules they rest on.
/// </summary>
public class RoundTests : Session
{
	SpinnerController star => game.spinner.GetComponent<SpinnerController>();

	[Fact]
	public void Play_shows_the_spin_up_screen_with_the_wind()
	{
		Do("tap play_button");
		Assert.Equal("0", TextOf(game.score_text, 0));
		Assert.Equal(3, ActiveChildren(game.misses_elem));
		Assert.Equal("sp_0_1", SpriteOf(game.misses_elem.transform.GetChild(2).gameObject));
		Assert.NotEqual(0f, game.wind_str);
		Transform wind_indicator = game.wind.transform.GetChild(0).GetChild(0);
		// The indicator's x is the wind divided by 0.15, times 225; a wind of 0.05 puts it at 75.
		Assert.Equal(game.wind_str / 0.15f * 225f, wind_indicator.localPosition.x, 3);
		Assert.All(new[] { game.spinner_meter, game.throw_button, game.tutorial_hand }, shown => Assert.True(shown.activeSelf));
		Assert.False(game.play_button.activeSelf);
	}

	[Fact]
	public void Dragging_spins_the_star_the_meter_follows_and_the_spin_slows_by_a_fifth()
	{
		// Ten moves of 27 up make 12 frames: one down, ten moves and one lift.
		Do("tap play_button", "drag 200 1500 0 27 10");
		float spin = star.cur_spin;
		Assert.Equal(-7.8f, spin, 3);
		// The meter follows at three units per unit of spin, so a spin of -7.8 puts it at 23.4.
		Assert.Equal(-spin * 3f, game.spinner_meter.transform.GetChild(0).localPosition.x, 3);
		Do("wait 0.5");
		// 30 frames at 0.2 a frame bring -7.8 up to -1.8.
		Assert.Equal(spin + 30 * 0.2f, star.cur_spin, 3);
	}

	[Theory]
	[InlineData(200, 1500, 0, 27, -1)]
	[InlineData(900, 1500, 0, 27, 1)]
	[InlineData(200, 300, 27, 0, 1)]
	[InlineData(200, 1500, 27, 0, -1)]
	public void The_spin_direction_depends_on_the_quadrant_where_the_touch_began(int x, int y, int dx, int dy, int sign)
	{
		// The points lie on either side of the middle of the 1080 by 1920 screen. The same upward
		// drag flips the sign from left to right, and the same sideways drag flips it from top to
		// bottom.
		Do("tap play_button", $"drag {x} {y} {dx} {dy} 5");
		Assert.Equal(sign, System.Math.Sign(star.cur_spin));
	}

	[Fact]
	public void The_star_flies_40_frames_drifting_with_spin_flick_and_wind()
	{
		Do("tap play_button", "tap throw_button");
		Assert.True(game.ninja.activeSelf && game.bamboo.activeSelf);
		Assert.False(game.throw_button.activeSelf);
		// These values are set after the throw button, so the random wind and any earlier spin
		// don't enter the flight.
		star.cur_spin = 10f;
		game.wind_str = 0.02f;
		Do("drag 540 500 5 40 1");
		// The drag took 3 frames; 38 more still leave the popup hidden, and the next frame shows
		// it.
		for (int frame = 2; frame < 40; frame++)
		{
			scene.Frame();
		}
		// Flick 20 x 5/|(5, 40)|, spin -0.172 x 10, wind 82 x 0.02.
		Assert.Equal(2.4006f, game.spinner.transform.position.x, 3);
		Assert.Equal(9.5f, game.spinner.transform.position.y, 3);
		Assert.False(game.popup_text.activeSelf);
		scene.Frame();
		Assert.Equal("GREAT!", TextOf(game.popup_text));
	}

	[Theory]
	[InlineData(5f, true)]
	[InlineData(6f, false)]
	[InlineData(-5f, true)]
	[InlineData(-6f, false)]
	public void A_landing_within_2_75_of_the_centre_is_a_hit(float dx, bool hit)
	{
		// A throw offset of 5 hits and 6 misses, and it is the same on the left and the right.
		Do("tap play_button");
		Throw(dx);
		Assert.Equal(hit ? "GREAT!" : "MISS", TextOf(game.popup_text));
	}

	[Fact]
	public void A_hit_cuts_the_bamboo_pays_scores_and_saves_the_best()
	{
		Do("tap play_button");
		Throw(0f);
		Assert.Equal("GREAT!", TextOf(game.popup_text));
		Assert.Equal("Combo x1", TextOf(game.popup_text, 0));
		Assert.Equal("+1", TextOf(game.coins_won));
		Assert.Equal(101, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
		Assert.Contains("score 1 reported to LEADERBOARD_ID_PLACEHOLDER", Printed());
		Transform bamboo = game.bamboo.transform;
		Assert.True(bamboo.GetChild(0).GetChild(1).gameObject.activeSelf);
		float top = bamboo.GetChild(1).localPosition.y;
		Do("wait 0.1");
		Assert.True(bamboo.GetChild(1).localPosition.y < top);
		Do("wait 2.3");
		Assert.Equal(1, Controller.cur_mode);
		// The mode is back to 1, so a second hit makes a streak of 2; at zero spin it adds 2 to
		// the first point, giving 3.
		Throw(0f);
		Assert.Equal("Combo x2", TextOf(game.popup_text, 0));
		Assert.Equal(3, Controller.score);
	}

	[Theory]
	[InlineData(-5f, 0, 0f)]
	[InlineData(5f, 0, 180f)]
	[InlineData(1f, 1, 0f)]
	public void The_cut_piece_follows_the_spin_direction(float spin, int piece, float turn)
	{
		// With a spin of -5 or 5, piece 0 falls, turned 180 degrees for the positive spin; a spin
		// of 1 drops piece 1 instead.
		game.bamboo.GetComponent<BambooController>().cut(spin);
		Transform pieces = game.bamboo.transform.GetChild(0);
		Assert.True(pieces.GetChild(piece).gameObject.activeSelf);
		Assert.False(pieces.GetChild(1 - piece).gameObject.activeSelf);
		Assert.Equal(turn, pieces.eulerAngles.y);
	}

	[Theory]
	[InlineData(-70f, 1, 3)]
	[InlineData(0f, 2, 2)]
	[InlineData(50f, 3, 6)]
	public void Score_is_thirds_of_the_max_spin_rounded_up_at_least_one_times_the_streak(float spin, int streak, int added)
	{
		// Traced: -70 at streak 1 adds 3. A spin of 0 still adds the minimum of 1 per streak, so 2
		// at streak 2. A spin of 50 adds 2 per streak, so 6 at streak 3. The sign of the spin
		// doesn't matter.
		star.cur_spin = spin;
		game.cur_streak = streak;
		Controller.score = 0;
		game.calculate_score();
		Assert.Equal(added, Controller.score);
	}

	[Theory]
	[InlineData(4, "GREAT!", 1)]
	[InlineData(5, "AMAZING!", 2)]
	[InlineData(9, "AMAZING!", 2)]
	[InlineData(10, "PERFECT!", 3)]
	public void Popup_and_coins_rise_with_the_streak(int streak, string popup, int coins)
	{
		// Both calls start from the first start's 100 coins, so the saved total is 100 plus the
		// coins won.
		game.show_popup(streak);
		game.display_coins_won(streak);
		Assert.Equal(popup, TextOf(game.popup_text));
		Assert.Equal("Combo x" + streak, TextOf(game.popup_text, 0));
		Assert.Equal("+" + coins, TextOf(game.coins_won));
		Assert.Equal(100 + coins, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void A_miss_shows_MISS_and_takes_the_last_miss_icon()
	{
		Do("tap play_button");
		// An offset of 40 misses, so no coins are paid and the third miss icon is hidden.
		Throw(40f);
		Assert.Equal("MISS", TextOf(game.popup_text));
		Assert.Equal("Combo x1", TextOf(game.popup_text, 0));
		Assert.Equal(2, ActiveChildren(game.misses_elem));
		Assert.False(game.misses_elem.transform.GetChild(2).gameObject.activeSelf);
		Assert.Equal(100, Controller.coins);
	}

	[Fact]
	public void The_fourth_miss_ends_the_game_and_the_menu_shows_the_scores()
	{
		Do("tap play_button");
		// The one hit makes score and best 1. Three misses then empty the miss icons, but the mode
		// stays 1, and only the fourth miss brings the game-over popup.
		Throw(0f);
		Do("wait 2.3");
		for (int i = 0; i < 3; i++)
		{
			Throw(40f);
			Do("wait 2.3");
		}
		Assert.Equal(0, ActiveChildren(game.misses_elem));
		Assert.Equal(1, Controller.cur_mode);
		Throw(40f);
		Assert.True(game.game_over_popup.activeSelf);
		Assert.Equal("sp_0_1", SpriteOf(game.game_over_popup.transform.GetChild(0).gameObject));
		Assert.Equal(1, PlayerPrefs.GetInt("firsttime"));
		Do("wait 2");
		Assert.True(game.play_button.activeSelf);
		Assert.Equal("1", TextOf(game.over_scores_text.transform.GetChild(0).gameObject, 0));
		Assert.Equal("1", TextOf(game.over_scores_text.transform.GetChild(1).gameObject, 0));
		Do("tap play_button");
		Assert.False(game.tutorial_hand.activeSelf);
	}

	[Fact]
	public void About_half_of_game_overs_show_an_ad()
	{
		// Drains earlier output. Each MoveNext runs a transition to its first yield, and the ad
		// service is always ready, so the count shows how often the random choice showed an ad.
		Printed();
		for (int i = 0; i < 40; i++)
		{
			game.game_over_transition().MoveNext();
		}
		Assert.InRange(Regex.Matches(Printed(), "Ad shown").Count, 10, 30);
	}
}
