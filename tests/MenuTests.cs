/*
 * Checks the menu after start-up, the drifting clouds, the credits and leaderboard output, and the
 * progress that a restart reads back from the saved prefs. Tests use taps, waits and single
 * frames, then read the scene's objects, the prefs and the printed lines.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1, 2 and 14 to 16: start-up, clouds, credits, leaderboard and saved progress.
/// </summary>
public class MenuTests : Session
{
	[Fact]
	public void Start_up_signs_in_grants_the_first_star_and_shows_the_menu()
	{
		Assert.Contains("Logging in; Success", Printed());
		Assert.Equal(1.5f, SizeController.scale);
		// A first start saves 100 coins and owns the first star, sp_0_1.
		Assert.Equal(100, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("sp_0_1"));
		Assert.Equal("100", TextOf(game.coin_text, 0));
		Assert.Equal("sp_0_1", SpriteOf(game.logo.transform.GetChild(0).gameObject));
		Assert.Equal("sp_0_1", SpriteOf(game.spinner_button.transform.GetChild(0).gameObject));
		Assert.All(new[] { game.play_button, game.credits_button, game.ldrbrd_button }, button => Assert.True(button.activeSelf));
		Assert.Matches("^bg[1-5]$", SpriteOf(game.background));
		// The scene builds three clouds under the background, and all three stay active.
		Assert.Equal(3, ActiveChildren(game.background));
		Assert.False(game.score_text.activeSelf);
	}

	[Fact]
	public void Clouds_drift_right_and_come_back_from_the_left_with_a_new_cloud()
	{
		Transform cloud = game.background.transform.GetChild(0);
		Vector3 before = cloud.localPosition;
		Do("wait 0.1");
		Assert.True(cloud.localPosition.x > before.x);
		Assert.Equal(before.y, cloud.localPosition.y);
		// The loop ends on the first frame where the cloud moves left of where it was, which is
		// the wrap. The 2000-frame cap ends the test if no wrap comes.
		for (int frame = 0; frame < 2000 && cloud.localPosition.x >= before.x; frame++)
		{
			before = cloud.localPosition;
			scene.Frame();
		}
		scene.Frame();
		// One frame after the wrap, x is -675 scaled by 1.5, plus 1, which is -1011.5.
		Assert.Equal(-675f * 1.5f + 1f, cloud.localPosition.x);
		Assert.NotEqual(before.y, cloud.localPosition.y);
		Assert.Matches("^cloud[1-4]$", SpriteOf(cloud.gameObject));
	}

	[Fact]
	public void Credits_opens_the_credits_page()
	{
		Do("tap credits_button");
		Assert.Matches(@"Open URL: http\S+/credits", Printed());
	}

	[Fact]
	public void Leaderboard_shows_the_high_score_board_with_the_best_reported()
	{
		Do("tap play_button");
		Throw(0f);
		Do("wait 2.3");
		GameOver();
		// Drains the output so far, so only the leaderboard line is matched; the single hit made
		// the best score 1.
		Printed();
		Do("tap ldrbrd_button");
		Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER, best score 1", Printed());
	}

	[Fact]
	public void The_next_start_finds_coins_best_score_star_and_the_end_of_the_tutorial()
	{
		Do("tap play_button");
		Throw(0f);
		Do("wait 2.3");
		GameOver();
		// The round left 101 coins, and the two taps leave 1 of them and make sp_100_1 the shown
		// star; the restart must read both back.
		Do("tap spinner_button", "tap sp_100_1", "tap sp_100_1");
		Restart();
		Assert.Equal("1", TextOf(game.coin_text, 0));
		Assert.Equal("sp_100_1", SpriteOf(game.logo.transform.GetChild(0).gameObject));
		Do("tap play_button");
		Assert.False(game.tutorial_hand.activeSelf);
		GameOver();
		Assert.Equal("1", TextOf(game.over_scores_text.transform.GetChild(1).gameObject, 0));
	}
}
