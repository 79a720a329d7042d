/*
 * Runs the game's screens as a small state machine keyed by the static cur_mode: 0 main menu, 1
 * spinning up by circular swipes, 2 throwing by an upward swipe, 3 game over, 4 spinner selection.
 * Buttons and the after_hit_transition and game_over_transition coroutines change mode through
 * load_mode, which shows and hides UI, and Update then runs the touch handling for that mode.
 * Coins, score and highscore are static and are written to PlayerPrefs as they change. UI elements
 * are placed from unscaled anchors set in Start, multiplied by SizeController.scale when shown. A
 * three-cloud background scrolls every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour {

	public GameObject spinner;
	public GameObject bamboo;
	public GameObject ninja;
	public GameObject coin_text;
	public GameObject wind;
	public GameObject score_text;
	public GameObject over_scores_text;
	public GameObject logo;
	public GameObject spinner_jailer;
	public GameObject top_bar;
	public GameObject misses_elem;
	public GameObject spinner_button;
	public GameObject play_button;
	public GameObject spinner_meter;
	public GameObject background;
	public GameObject back_button;
	public GameObject throw_button;
	public GameObject popup_text;
	public GameObject game_over_popup;
	public GameObject coins_won;
	public GameObject credits_button;
	public GameObject ldrbrd_button;
	public GameObject tutorial_hand;

	public static int cur_mode;
	public static int coins;
	public static int score, highscore;
	public int cur_streak;
	public int misses, longest_streak;
	public float wind_str;
	private int prev_coins;
	private Vector2 start_pos;
	private bool go_bg;

	// Use this for initialization
	void Start () {
		//authenticate
		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
	        .Build();
			// Play Games is initialized and activated before Social.localUser.Authenticate below,
			// because activation makes it the handler for the Social API. The login result is only
			// logged, and nothing else waits on it.
			GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
			GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
			GooglePlayGames.PlayGamesPlatform.Activate();

			// Authenticate and register a ProcessAuthentication callback
			// This call needs to be made before we can proceed to other calls in the Social API
			Social.localUser.Authenticate ((bool success) => {
				// handle success or failure
				if(success){
						Debug.Log("Logging in; Success");
				}
				else{
						Debug.Log("Logging in; Failed");
				}
			});


		//set up
		spinner.GetComponent<SpinnerController>().max_spin = 100f;
		// On first launch, unlock the starter star; select it unless a star is already selected, and
		// grant 100 coins unless a coin balance is already saved.
		if(PlayerPrefs.GetInt("firsttime")==0){
			// firsttime stays 0 until game_over_transition sets it to 1, so this block runs again
			// on every launch until the first game ends. sp_0_1 is the same kind of ownership key
			// that SpinnerCell checks by cell_name.
			PlayerPrefs.SetInt("sp_0_1", 1);
			if(PlayerPrefs.GetString("currentspinner")==""){
				PlayerPrefs.SetString("currentspinner", "sp_0_1");
			}
			if(PlayerPrefs.GetInt("coins")==0){
				PlayerPrefs.SetInt("coins", 100);
			}
		}

		//positions
		// Anchors are unscaled design positions; update_UI multiplies them by SizeController.scale
		// when an element is shown.
		set_anchor(play_button, new Vector3(-200f,120f,0f));
		set_anchor(spinner_button, new Vector3(200f,120f,0f));
		set_anchor(logo, new Vector3(0f,150f,0f));
		set_anchor(game_over_popup, new Vector3(0f,150f,0f));

		set_anchor(coin_text, new Vector3(-230f,-60f,0f));
		set_anchor(wind, new Vector3(130f,-70f,0f));
		set_anchor(score_text, new Vector3(0f,-50f,0f));
		set_anchor(top_bar, new Vector3(0f,-90f,0f));
		set_anchor(spinner_jailer, new Vector3(0f,0f,0f));

		set_anchor(spinner_meter, new Vector3(0f,-250f,0f));
		set_anchor(back_button, new Vector3(180f,-90f,0f));
		set_anchor(throw_button, new Vector3(-200f,120f,0f));

		set_anchor(ninja, new Vector3(0f,-455f,0f));
		set_anchor(popup_text, new Vector3(0f,250f,0f));
		set_anchor(misses_elem, new Vector3(180f,180f,0f));
		set_anchor(coins_won, new Vector3(-225f,0,0f));
		set_anchor(over_scores_text, new Vector3(0f,-180f,0f));
		set_anchor(credits_button, new Vector3(120f,-80f,0f));
		set_anchor(ldrbrd_button, new Vector3(120f,-180f,0f));

		set_anchor(tutorial_hand, new Vector3(-125f,250));

		// Each of the three clouds starts at x = -675 before scaling, the left edge where
		// move_background respawns a cloud.
		for(int i=0;i<3;i++){
			set_anchor(background.transform.GetChild(i).gameObject, new Vector3(-675f,0f,0f));
		}

		//load game
		coins = PlayerPrefs.GetInt("coins");
		// Coins and highscore are read before load_mode(0) so the main menu shows the saved
		// values. Missing keys read as 0.
		highscore = PlayerPrefs.GetInt("highscore");
		load_mode(0);
		load_background();
	}

	//button functions
	public void play_game_on_click(){
		// Starts a new run. Mode 1 shows the spin UI, then three misses are granted and every miss
		// icon is switched back on and drawn with the current spinner's sprite.
		load_mode(1);
		score = 0;
		misses = 3;
		reset_misses();
		update_miss_sprite();
		longest_streak = 0;
	}

	public void spinners_on_click(){
		load_mode(4);
	}

	public void back_on_click(){
		load_mode(0);
	}

	public void to_throw_on_click(){
		load_mode(2);
	}

	public void credits_on_click(){
		// Opens the credits page in the external browser.
		Application.OpenURL("http://www.pelvebex.com/credits-894421.html");
	}

	public void ldrbrd_on_click(){
		// Needs the Play Games platform activated in Start. It shows the leaderboard that
		// highscores are reported to.
		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(
            GPGSIds.leaderboard_highscore);
	}

	public void ShowAd(){
		// Shows an ad only when one is ready, otherwise it does nothing.
		if(UnityEngine.Advertisements.Advertisement.IsReady()){
			UnityEngine.Advertisements.Advertisement.Show();
		}
	}

	//coin
	public static void change_coins(int amount){
		// Static so SpinnerCell can spend coins. Each change is saved at once, which keeps the
		// in-memory and saved balances equal, as SpinnerCell's purchase check requires.
		Controller.coins += amount;
		PlayerPrefs.SetInt("coins", Controller.coins);
	}

	void update_coin_text(){
		// Writes the label only when the balance changed since the last write, because this runs
		// every frame from Update.
		if(prev_coins != Controller.coins){
			coin_text.transform.GetChild(0).GetComponent<Text>().text = "" + Controller.coins;
			prev_coins = Controller.coins;
		}
	}

	//score
	public void calculate_score(){
		// A hit scores the spin in thirds of max_spin, rounded up, times the streak. With max_spin
		// 100 set in Start, cur_spin -50 gives ceil(50/33.3) = 2, and a streak of 3 then adds 6. A
		// spin of 0 would give 0, so it is raised to 1 below.
		int added_score = (int) Mathf.Ceil(Mathf.Abs(spinner.GetComponent<SpinnerController>().cur_spin/(spinner.GetComponent<SpinnerController>().max_spin/3)));
		if(added_score == 0){
			added_score = 1;
		}
		// cur_streak has already been raised by show_popup in after_hit_transition, so the first
		// hit multiplies by 1.
		score += added_score*cur_streak;
		// A new best is saved and reported to the leaderboard at once, during play. The report's
		// result is ignored.
		if(score>highscore){
			highscore=score;
			PlayerPrefs.SetInt("highscore", score);
			Social.ReportScore(highscore, GPGSIds.leaderboard_highscore, (bool success) => {
      });
		}
	}

	void update_score_text(){
		score_text.transform.GetChild(0).GetComponent<Text>().text = "" + score;
	}

	//ui
	void update_UI(GameObject obj){
		// Places obj at its unscaled anchor times SizeController.scale. With scale 1.5, the anchor
		// (-200, 120) lands at (-300, 180).
		obj.GetComponent<RectTransform>().anchoredPosition3D = SizeController.scale*obj.GetComponent<UIProperties>().anchor;
	}

	public void update_spinner_title(GameObject title){
		// Copies the spinner's current sprite into the Image of the first child of a title or
		// button.
		title.transform.GetChild(0).GetComponent<Image>().sprite=spinner.GetComponent<SpinnerController>().cur_sprite;
	}

	public void update_miss_sprite(){
		for(int i=0;i<misses_elem.transform.childCount;i++){
			misses_elem.transform.GetChild(i).GetComponent<Image>().sprite=spinner.GetComponent<SpinnerController>().cur_sprite;
		}
	}

	public void display_coins_won(int streak){
		UI_hidden(coins_won, false);
		// Reward by streak: 1 to 4 gives +1, 5 to 9 gives +2, 10 or more gives +3. The amount is
		// shown and added to the saved balance.
		int coin_add = 1;
		if(streak>=10){
			coin_add = 3;
		}else if(streak>=5){
			coin_add = 2;
		}
		coins_won.GetComponent<Text>().text = "+"+coin_add;
		change_coins(coin_add);
	}

	public void show_popup(int streak){
		// cur_streak is the shared combo count that display_coins_won and calculate_score read. A
		// miss passes 0 and so resets it.
		cur_streak = streak;
		string text = "NICE";
		int disp_streak = streak;
		if(streak>=10){text = "PERFECT!";}
		else if(streak>=5){text = "AMAZING!";}
		else if(streak>=1){text = "GREAT!";}
		else{
			text="MISS";
			// A miss still shows "Combo x1" rather than x0.
			disp_streak = 1;
		}

		popup_text.GetComponent<Text>().text = text;
		popup_text.transform.GetChild(0).GetComponent<Text>().text = "Combo x"+disp_streak;
		UI_hidden(popup_text, false);
		update_UI(popup_text);
	}

	public void update_misses(int left){
		// misses keeps the count, and left then becomes the last visible index. With left 2, icons
		// 0 and 1 stay on and those from index 2 up are hidden; with 0, all are hidden.
		misses = left;
		left--;
		for(int i = 0; i<misses_elem.transform.childCount; i++){
			if(i>left){
				misses_elem.transform.GetChild(i).gameObject.SetActive(false);
			}else{
				misses_elem.transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	void reset_misses(){
		for(int i = 0; i<misses_elem.transform.childCount; i++){
			misses_elem.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	void set_anchor(GameObject obj, Vector3 pos){
		obj.GetComponent<UIProperties>().anchor = pos;
	}

	void UI_hidden(GameObject obj, bool hide){
		obj.SetActive(!hide);
	}

	//background
	void load_background(){
		// Picks one of bg1 to bg5, since the int overload of Random.Range excludes its upper
		// bound.
		int bg_load = Random.Range(1,6);
		UI_hidden(background, false);
		background.GetComponent<Image>().sprite = Resources.Load("bg"+bg_load, typeof(Sprite)) as Sprite;
		// stop_background sends each cloud back to its scaled left anchor and hides it before the
		// clouds are switched on again.
		stop_background();
		for(int i = 0; i<3; i++){
			background.transform.GetChild(i).gameObject.SetActive(true);
		}
		go_bg = true;
		// Running the mover 1000 times at once spreads the clouds across the screen at varied
		// heights and speeds, so the menu does not open with all three at the left edge.
		for(int i = 0; i<1000; i++){
			move_background();
		}
	}

	void stop_background(){
		go_bg = false;
		for(int i=0;i<3;i++){
			update_UI(background.transform.GetChild(i).gameObject);
			background.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	void choose_cloud(GameObject cloud){
		// Picks cloud1 to cloud4, each with its own design size scaled by SizeController.scale.
		int cloud_num = Random.Range(1,5);
		Vector2 size = new Vector2(0f,0f);
		switch(cloud_num)
		{
			case 1:
				size = new Vector2(250f,150f)*SizeController.scale;
				break;
			case 2:
				size = new Vector2(300f,150f)*SizeController.scale;
				break;
			case 3:
				size = new Vector2(300f,170f)*SizeController.scale;
				break;
			case 4:
				size = new Vector2(500f,170f)*SizeController.scale;
				break;
			default:
				size = new Vector2(250f,150f)*SizeController.scale;
				break;
		}
		cloud.GetComponent<RectTransform>().sizeDelta = size;
		cloud.GetComponent<Image>().sprite = Resources.Load("cloud"+cloud_num, typeof(Sprite)) as Sprite;
	}

	void move_background(){
		// Each call moves every cloud by its own speed, so motion is per frame. A cloud at or left
		// of -675 scaled gets a new sprite, a random height and a speed of 1 to 3 scaled. It is
		// then nudged 1 unit right so the next call moves it. A cloud at or right of 675 scaled
		// goes back to its left anchor and so respawns on the next call.
		if(!go_bg){return;}
		//go left to right
		for(int i=0;i<3;i++){
			GameObject obj = background.transform.GetChild(i).gameObject;
			if(obj.transform.GetComponent<RectTransform>().anchoredPosition3D.x <= -675f*SizeController.scale){
				choose_cloud(obj);
				obj.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(obj.transform.GetComponent<RectTransform>().anchoredPosition3D.x+1f, Random.Range(-550f, -75f)*SizeController.scale, 0);
				obj.GetComponent<UIProperties>().cur_pos = obj.transform.GetComponent<RectTransform>().anchoredPosition3D;
				obj.GetComponent<UIProperties>().var = Random.Range(1f, 3f)*SizeController.scale;
			}
			else if(obj.transform.GetComponent<RectTransform>().anchoredPosition3D.x >= 675f*SizeController.scale){
				update_UI(obj);
			}
			else{
				// cur_pos in UIProperties holds the moving position, which advances by var each
				// call.
				obj.GetComponent<UIProperties>().cur_pos = new Vector3(obj.GetComponent<UIProperties>().cur_pos.x+obj.GetComponent<UIProperties>().var, obj.GetComponent<UIProperties>().cur_pos.y, 0);
				obj.transform.GetComponent<RectTransform>().anchoredPosition3D = obj.GetComponent<UIProperties>().cur_pos;
			}
		}
	}

	void generate_wind(){
		float max_wind = 0.15f;
		// wind_str lies within ±0.15, and the meter receives it as a percent of that range: 0.075
		// shows as 50.
		wind_str = Random.Range(-max_wind, max_wind);
		wind.transform.GetChild(0).GetComponent<MeterController>().move_meter(wind_str/max_wind*100f);
	}

	void show_over_scores(){
		UI_hidden(over_scores_text, false);
		update_UI(over_scores_text);
		// The first child row shows this run's score and the second shows the best.
		over_scores_text.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = score+"";
		// This compares against the saved best rather than the static highscore. The best shown is
		// either this score, now saved and reported, or the saved value.
		if(score>PlayerPrefs.GetInt("highscore")){
			highscore = score;
			PlayerPrefs.SetInt("highscore", highscore);
			Social.ReportScore(highscore, GPGSIds.leaderboard_highscore, (bool success) => {
      });
		}else{
			highscore = PlayerPrefs.GetInt("highscore");
		}
		over_scores_text.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = highscore+"";
	}

	//tutorial
	public void load_hand(int mode){
		// The hand appears only while firsttime is 0, that is, until the first game over. Mode 1
		// shows a sideways swipe hint and any other mode an upward one. The hand's child restarts
		// at the centre.
		if(PlayerPrefs.GetInt("firsttime")==1){return;}
		UI_hidden(tutorial_hand, false);
		update_UI(tutorial_hand);
		tutorial_hand.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		if(mode==1){
			tutorial_hand.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = Vector2.one*200f*SizeController.scale;
			tutorial_hand.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("swipe_side", typeof(Sprite)) as Sprite;
		}else{
			tutorial_hand.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(175f,200f)*SizeController.scale;
			tutorial_hand.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("swipe_up", typeof(Sprite)) as Sprite;
		}
	}

	public void flash(GameObject obj){
		if(PlayerPrefs.GetInt("firsttime")==1){return;}
		// Fades in by 0.01 alpha per call and wraps to transparent at full, so a cycle from 0
		// takes about 100 frames.
		Color c = obj.GetComponent<Image>().color;
		c.a+=0.01f;
		if(c.a>=1){
			c.a = 0;
		}
		obj.GetComponent<Image>().color = c;
	}

	public void swipe(GameObject obj){
		if(PlayerPrefs.GetInt("firsttime")==1){return;}
		Color c = obj.GetComponent<Image>().color;
		c.a+=0.02f;
		if(c.a>=1){
			c.a = 0;
		}
		obj.GetComponent<Image>().color = c;
		// Moves the hint up 10 scaled units per call while it is below the centre. Once it reaches
		// the centre, which includes the first call after load_hand sets it to 0, it jumps to -500
		// scaled and turns transparent. At scale 1, a sweep takes 50 calls.
		if(obj.GetComponent<RectTransform>().anchoredPosition3D.y < 0f*SizeController.scale){
			obj.GetComponent<RectTransform>().anchoredPosition3D = obj.GetComponent<RectTransform>().anchoredPosition3D+new Vector3(0f, 10f*SizeController.scale, 0f);
		}else{
			obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, -500f*SizeController.scale, 0f);
			c.a = 0;
			obj.GetComponent<Image>().color = c;
		}
	}

	//transition
	public IEnumerator after_hit_transition(bool hit){
		//happens after ninja/bamboo falls
		if(hit){
			// A hit raises the streak through show_popup before coins and score read cur_streak,
			// so both use the new count. A miss shows the popup with 0, which resets the streak,
			// and removes one miss icon.
			show_popup(cur_streak+1);
			display_coins_won(cur_streak);
			calculate_score();
		}else{
			show_popup(0);
			update_misses(misses-1);
		}
		// The waits take effect only when this runs via StartCoroutine. The coin reward hides
		// after 1 s, and the next spin round starts 1.3 s after that.
		yield return new WaitForSeconds(1f);
		UI_hidden(coins_won, true);
		yield return new WaitForSeconds(1.3f);
		load_mode(1);
	}

	public IEnumerator game_over_transition(){
		// Ending a game marks the tutorial as seen. This turns off the hand hints and the
		// first-launch setup in Start.
		if(PlayerPrefs.GetInt("firsttime")==0){
			PlayerPrefs.SetInt("firsttime", 1);
		}
		// Mode 3 only overlays the game-over popup; it does not clear the screen.
		load_mode(3);
		// Random.Range(0,10) gives 0 to 9, so five of the ten values show an ad.
		if(Random.Range(0,10)%2==0){
			ShowAd();
		}
		yield return new WaitForSeconds(2f);
		// Scores are shown after load_mode(0), because its remove_everything would otherwise hide
		// them.
		load_mode(0);
		show_over_scores();
	}

	//touches
	float spin_touch_movements(){
		float spin_rate = 0f;
		// Turns drags into spin according to the screen half where the touch began. Anticlockwise
		// motion around the centre adds: up on the right, right on the lower half, down on the
		// left, left on the upper half. Clockwise motion subtracts. start_pos is one field shared
		// by all touches.
		foreach (Touch touch in Input.touches){
				if(touch.phase == TouchPhase.Began){
						start_pos = touch.position;
				}

				if(touch.phase == TouchPhase.Moved){
						float deltaX = touch.deltaPosition.x;
						float deltaY = touch.deltaPosition.y;
						if(start_pos.x < Screen.width/2){
							spin_rate -= deltaY;
						}else{
							spin_rate += deltaY;
						}
						if(start_pos.y < Screen.height/2){
							spin_rate += deltaX;
						}else{
							spin_rate -= deltaX;
						}
				}

				if(touch.phase == TouchPhase.Ended){
						start_pos = Vector2.zero;
				}
		}
		// Screen.width/40 is integer division. On a 1080-wide screen, a 54-pixel upward drag on
		// the right half gives 54/27 = 2.
		return spin_rate/(Screen.width/40);//width is 1080
	}

	Vector2 throw_touch_movements(){
			foreach (Touch touch in Input.touches){
				if(touch.phase == TouchPhase.Moved){
					// Returns the unit direction of the first moving touch. When normalization
					// yields zero for a very small delta, the raw delta is returned instead. With
					// no moving touch the result is zero, which Update's y > 0 check ignores.
					Vector2 direction = touch.deltaPosition.normalized;
					if(direction == Vector2.zero){
						return touch.deltaPosition;
					}
					return direction;
				}
			}
			return Vector2.zero;
	}

	//load
	void remove_everything(){
		// Hides every screen element and stops the three audio sources. Modes 0 and 4 start from
		// this blank state.
		spinner.SetActive(false);
		bamboo.SetActive(false);
		UI_hidden(ninja, true);
		UI_hidden(back_button, true);
		UI_hidden(spinner_meter, true);
		UI_hidden(spinner_button, true);
		UI_hidden(play_button, true);
		UI_hidden(top_bar, true);
		UI_hidden(coin_text, true);
		UI_hidden(wind, true);
		UI_hidden(logo, true);
		UI_hidden(game_over_popup, true);
		UI_hidden(spinner_jailer, true);
		UI_hidden(over_scores_text, true);
		UI_hidden(score_text, true);
		UI_hidden(background, true);
		UI_hidden(throw_button, true);
		UI_hidden(popup_text, true);
		UI_hidden(misses_elem, true);
		UI_hidden(coins_won, true);
		UI_hidden(credits_button, true);
		UI_hidden(ldrbrd_button, true);
		UI_hidden(tutorial_hand, true);
		ninja.GetComponent<AudioSource>().Stop();
		bamboo.GetComponent<AudioSource>().Stop();
		spinner.GetComponent<AudioSource>().Stop();
	}

	public void load_mode(int scene){
		switch (scene)
		{
			case 0:
				//main menu
				cur_mode = 0;
				// The main menu starts from a cleared screen, then shows its own elements at their
				// scaled anchors.
				remove_everything();
				UI_hidden(logo, false);
				UI_hidden(spinner_button, false);
				UI_hidden(play_button, false);
				UI_hidden(coin_text, false);
				UI_hidden(credits_button, false);
				UI_hidden(ldrbrd_button, false);
				update_UI(logo);
				update_UI(spinner_button);
				update_UI(play_button);
				update_UI(coin_text);
				update_UI(credits_button);
				update_UI(ldrbrd_button);
				// The saved currentspinner string names a sprite under Resources. Titles are set
				// after change_sprite, so they read the spinner's cur_sprite as it stands after
				// that call.
				spinner.GetComponent<SpinnerController>().change_sprite(Resources.Load(PlayerPrefs.GetString("currentspinner"), typeof(Sprite)) as Sprite);
				update_spinner_title(spinner_button);
				update_spinner_title(logo);
				load_background();
				break;
			case 1:
				//throw
				cur_mode = 1;
				// Mode 1 hides only the menu and last-throw elements, without remove_everything,
				// so the background and coin label stay. It is entered again after every throw.
				UI_hidden(logo, true);
				UI_hidden(spinner_button, true);
				UI_hidden(play_button, true);
				UI_hidden(ninja, true);
				UI_hidden(popup_text, true);
				UI_hidden(bamboo, true);
				UI_hidden(credits_button, true);
				UI_hidden(ldrbrd_button, true);
				UI_hidden(over_scores_text, true);
				spinner.SetActive(true);
				spinner.GetComponent<SpinnerController>().reset_spinner(1);
				UI_hidden(spinner_meter, false);
				UI_hidden(throw_button, false);
				UI_hidden(wind, false);
				UI_hidden(score_text, false);
				UI_hidden(misses_elem, false);

				update_UI(spinner_meter);
				update_UI(throw_button);
				update_UI(wind);
				update_UI(score_text);
				update_UI(misses_elem);
				generate_wind();
				load_hand(1);
				break;
			case 2:
				//spinning
				cur_mode = 2;
				// Mode 2 keeps the wind, score and miss icons from mode 1 and adds the ninja and
				// bamboo.
				UI_hidden(throw_button, true);
				UI_hidden(spinner_meter, true);
				UI_hidden(ninja, false);
				UI_hidden(bamboo, false);
				update_UI(ninja);
				spinner.GetComponent<SpinnerController>().reset_spinner(2);
				bamboo.GetComponent<BambooController>().reset_bamboo();
				spinner.SetActive(true);
				load_hand(2);
				break;
			case 3:
				//game over
				cur_mode = 3;
				// Overlays the game-over popup on whatever is still shown.
				UI_hidden(game_over_popup, false);
				update_UI(game_over_popup);
				update_spinner_title(game_over_popup);
				break;
			case 4:
				//spinner changing
				remove_everything();
				// The screen is cleared first, then only the spinner picker, coin label, top bar
				// and back button are shown.
				cur_mode = 4;
				UI_hidden(spinner_jailer, false);
				UI_hidden(coin_text, false);
				UI_hidden(top_bar, false);
				UI_hidden(back_button, false);

				update_UI(spinner_jailer);
				update_UI(coin_text);
				update_UI(top_bar);
				update_UI(back_button);
				break;
			// Unknown mode numbers change nothing.
			default:
				break;
		}
	}



	// Update is called once per frame
	void Update () {
		// Per-frame input depends on cur_mode. The coin label and clouds update in every mode.
		switch (cur_mode)
		{
			case 0:
				//mainmenu
				break;
			case 1:
				//throw
				//automatic touch control ----
				float spin = spin_touch_movements();
				// Each frame adds the swipe spin, lets the spinner slow, and shows the spin on the
				// meter as a percent of max_spin with the sign flipped: cur_spin 50 shows at -50.
				spinner.GetComponent<SpinnerController>().spin_spinner(spin);
				spinner.GetComponent<SpinnerController>().slow_spinner();
				spinner_meter.GetComponent<MeterController>().move_meter(
					-(spinner.GetComponent<SpinnerController>().cur_spin/spinner.GetComponent<SpinnerController>().max_spin)*100
				);
				//----
				update_score_text();
				flash(tutorial_hand.transform.GetChild(0).gameObject);
				break;
			case 2:
				//spinning
				Vector2 throw_direction = throw_touch_movements();
				// Only an upward swipe throws.
				if(throw_direction.y>0f){
					spinner.GetComponent<SpinnerController>().throw_spinner(throw_direction);
				}
				update_score_text();
				swipe(tutorial_hand.transform.GetChild(0).gameObject);
				break;
			case 3:
				//game over
				break;
			case 4:
				//nothing really
				break;
			default:
				//maintain
				break;
		}
		update_coin_text();
		move_background();
	}
}
