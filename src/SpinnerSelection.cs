/*
 * Builds the spinner shop from 30 skin records, each holding a name, sprite, price and offset
 * index. The skins are shown two per row in a recycled set of row objects under spinner_jailer. In
 * mode 4, vertical touch speed shifts every row, and a row pushed past the top or bottom limit
 * moves to the other end and is refilled. reached_top and reached_bottom clamp the scroll at the
 * ends of the list. current_front and current_back pick the skins for the next row loaded below or
 * above; they always move together by 2 and stay 16 apart. It also fills the static
 * spinner_offsets table that SpinnerController reads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpinnerSelection : MonoBehaviour
{
	public GameObject spinner_jailer;
	int current_front = 0;
	int current_back = -16;
	/// <summary>
	/// Vertical gap between rows: 240 scaled by SizeController.scale.
	/// </summary>
	float distance;

	/// <summary>
	/// Static and rebuilt each time Start runs; SpinnerController.reset_spinner reads it.
	/// </summary>
	public static Dictionary<int, Vector2> spinner_offsets;

	List<GameObject> spinner_cell_rows;
	List<SpinnerSelf> spinner_images;

	void Start()
	{
		spinner_cell_rows = new List<GameObject>();
		spinner_images = new List<SpinnerSelf>();
		spinner_offsets = new Dictionary<int, Vector2>();

		store_offsets();
		distance = 240 * SizeController.scale;

		// Skins 0 to 29; a skin's list index equals the number passed to setup_spinner.
		for (int c = 0; c <= 29; c++)
		{
			spinner_images.Add(setup_spinner(c));
		}

		foreach (Transform child in spinner_jailer.transform)
		{
			spinner_cell_rows.Add(child.gameObject);
		}

		for (int a = 0; a < spinner_cell_rows.Count; a++)
		{
			// Row a starts at 585 - a * distance, so at scale 1 the rows sit at 585, 345, 105 and
			// so on.
			float pos = 585 * SizeController.scale  - (a*distance);
			spinner_cell_rows[a].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, pos, 0);
			// Row 0 is left unfilled; each filled row advances both skin indices by 2.
			if (a != 0)
			{
				load_spinner_sprites(spinner_cell_rows[a], false);
			}
		}

	}

	SpinnerSelf setup_spinner(int sp)
	{
		string spn;
		int default_price = 100;
		bool special = false;
		// Price bands by index: 0 and 1 to 8 cost 100, 9 to 13 cost 150, 14 to 18 cost 200, 19 to
		// 23 cost 250, 24 and 25 cost 500, and 26 to 29 are special at 0. The name counts within
		// its band, so skin 10 loads "sp_150_2".
		if (sp < 9)
		{
			spn = (sp == 0)? "sp_0_1": "sp_100_" + sp.ToString();
			default_price = 100;
		}
		else if (sp < 14)
		{
			spn = "sp_150_" + (sp-8).ToString();
			default_price = 150;
		}
		else if (sp < 19)
		{
			spn = "sp_200_" + (sp-13).ToString();
			default_price = 200;
		}
		else if (sp < 24)
		{
			spn = "sp_250_" + (sp-18).ToString();
			default_price = 250;
		}
		else if (sp < 26)
		{
			spn = "sp_500_" + (sp-23).ToString();
			default_price = 500;
		}
		else
		{
			spn = "sp_ss_" + (sp-25).ToString();
			default_price = 0;
			special = true;
		}
		return special_setup(new SpinnerSelf(spn, Resources.Load(spn, typeof(Sprite)) as Sprite, default_price, get_type(sp), special));
	}

	SpinnerSelf special_setup(SpinnerSelf nw)
	{
		// Only special skins get the shared ss_icon sprite, which is shown while they are unowned.
		if (nw.special)
		{
			nw.set_special(Resources.Load("ss_icon", typeof(Sprite)) as Sprite);
		}
		return nw;
	}

	/// <summary>
	/// Maps a skin number to an offset index from 0 to 13, the same keys store_offsets fills;
	/// unlisted numbers fall back to 0.
	/// </summary>
	int get_type(int sp)
	{
		switch (sp)
		{
			case 0: return 0;
			case 1: 
			case 4: 
			case 12: return 1;
			case 2:
			case 8: 
			case 11: return 5;
			case 3: 
			case 7: 
			case 9: return 3;
			case 5: 
			case 22: 
			case 27: return 6;
			case 6: 
			case 13: 
			case 19: return 8;
			case 10: 
			case 24: return 10;
			case 14: 
			case 20: 
			case 25: return 7;
			case 15: 
			case 17: return 9;
			case 18: 
			case 21: return 2;
			case 16: 
			case 23: return 4;
			case 26: return 11;
			case 28: return 12;
			case 29: return 13;
			default: return 0;
		}
	}

	/// <summary>
	/// Child x,y offsets per offset index; Add rejects duplicate keys, so this runs once on the
	/// dictionary Start has just created.
	/// </summary>
	void store_offsets()
	{
		spinner_offsets.Add(0, new Vector2(-0f, 1.48f));
		spinner_offsets.Add(1, new Vector2(-0.06f, 0.91f));
		spinner_offsets.Add(2, new Vector2(0f, 0.68f));
		spinner_offsets.Add(3, new Vector2(-0.33f, 0.84f));
		spinner_offsets.Add(4, new Vector2(-0f, 1.1f));

		spinner_offsets.Add(5, new Vector2(0f, 0.65f));
		spinner_offsets.Add(6, new Vector2(0.055f, 0.42f));
		spinner_offsets.Add(7, new Vector2(-0f, 0.75f));
		spinner_offsets.Add(8, new Vector2(-0f, 0.7f));
		spinner_offsets.Add(9, new Vector2(-0f, 1.04f));

		spinner_offsets.Add(10, new Vector2(0.025f, 0.67f));
		spinner_offsets.Add(11, new Vector2(-0f, 0.24f));
		spinner_offsets.Add(12, new Vector2(-.32f, -0.5f));
		spinner_offsets.Add(13, new Vector2(-0.02f, 0.4f));
	}

	/// <summary>
	/// Top stop, active only while dragging down with back below 0. Once row 1 is at 345 or lower,
	/// the rows snap to even spacing from there, row 0 back to 585 as at the start, and the drag is
	/// dropped.
	/// </summary>
	bool reached_top(float amount)
	{
		if (amount >= 0 || current_back >= 0)
		{
			return false;
		}

		// Compares row 1 with 345, its starting y.
		float current_top_pos = spinner_cell_rows[1].GetComponent<RectTransform>().anchoredPosition3D.y;
		if (current_top_pos <= 345 * SizeController.scale)
		{
			for (int a = 0; a < spinner_cell_rows.Count; a++)
			{
				float pos = 345 * SizeController.scale - ((a - 1)*distance);
				spinner_cell_rows[a].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, pos, 0);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Bottom stop, active only while dragging up once front has passed the last skin. round(30/2 +
	/// 0.1) = 15 picks the row that holds the last skins.
	/// </summary>
	bool reached_bottom(float amount)
	{
		if (amount <= 0 || current_front < spinner_images.Count)
		{
			return false;
		}

		int last_index = Mathf.RoundToInt(spinner_images.Count/2f + 0.1f);
		// Wraps 15 onto the recycled rows; with 8 rows, for example, it gives row 7.
		int last_row = last_index % (spinner_cell_rows.Count);
		float last_row_pos = spinner_cell_rows[last_row].GetComponent<RectTransform>().anchoredPosition3D.y;
		// Once that row is at -530 or higher, it and the rows above it snap to even spacing up from
		// there and the drag is dropped.
		if (last_row_pos >= -530 * SizeController.scale)
		{
			int row = last_row;
			int left = 0;
			float pos = -530 * SizeController.scale;
			// The first pass always runs. Later passes step to the previous row, wrapping from row
			// 0 to the last row, and stop at the first row that is not above the snapped row's old
			// y.
			for (; left == 0 || spinner_cell_rows[row].GetComponent<RectTransform>().anchoredPosition3D.y > last_row_pos; left++)
			{
				spinner_cell_rows[row].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, pos, 0);
				pos += distance;
				row -= 1;
				if (row < 0)
				{
					row = spinner_cell_rows.Count - 1;
				}
			}
			
			return true;
		}
		return false;
	}

	void shift_screen(float amount)
	{
		if (reached_top(amount))
		{
			return;
		}
		if (reached_bottom(amount))
		{
			return;
		}

		// Every row moves before any is checked, so a recycled row is placed against its
		// neighbour's new y.
		foreach (GameObject a in spinner_cell_rows)
		{
			move(a, amount);
		}
		for (int a = 0; a < spinner_cell_rows.Count; a++)
		{
			if (is_off_screen(spinner_cell_rows[a], amount))
			{
				// A negative amount (dragging down) sends rows that left the bottom to the top; a
				// positive amount does the reverse.
				reset_row(a, (amount < 0));
			}
		}
	}

	void move(GameObject obj, float amount)
	{
		obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, obj.GetComponent<RectTransform>().anchoredPosition3D.y + amount, 0);
	}

	bool is_off_screen(GameObject obj, float amount)
	{
		if (amount > 0)
		{
			return obj.GetComponent<RectTransform>().anchoredPosition3D.y > 585 * SizeController.scale;
		}
		else
		{
			return obj.GetComponent<RectTransform>().anchoredPosition3D.y < -885 * SizeController.scale;
		}
	}

	float prev_row_position(int index, bool top)
	{
		// Rows follow one another downward in list order, wrapping round. A row going to the top
		// is placed above the row after it; a row going to the bottom is placed below the row
		// before it.
		if (top)
		{
			return spinner_cell_rows[(index + 1) % spinner_cell_rows.Count].GetComponent<RectTransform>().anchoredPosition3D.y;
		}
		else
		{
			if (index - 1 < 0)
			{
				return spinner_cell_rows[spinner_cell_rows.Count - 1].GetComponent<RectTransform>().anchoredPosition3D.y;
			}
			return spinner_cell_rows[index - 1].GetComponent<RectTransform>().anchoredPosition3D.y;
		}
	}

	void reset_row(int row_index, bool top)
	{
		GameObject reset_this = spinner_cell_rows[row_index];
		float prev_row = prev_row_position(row_index, top);
		// Example at scale 1: a row that leaves the top while the row before it sits at -600 moves
		// to -840 and gets the next skins.
		prev_row += (top? distance : -distance);
		reset_this.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, prev_row, 0);
		load_spinner_sprites(reset_this, top);
	}

	void display_cell_data(GameObject but, SpinnerSelf cur)
	{
		// A skin counts as unowned when the PlayerPrefs entry named after it is 0, which GetInt
		// also returns for a missing key.
		if (PlayerPrefs.GetInt(cur.get_name()) == 0)
		{
			// Child 0 holds the price text and child 1 the image; an unowned special skin shows
			// the icon instead of a price.
			if (cur.special)
			{
				but.transform.GetChild(0).gameObject.SetActive(false);
				but.transform.GetChild(1).gameObject.SetActive(true);
				but.transform.GetChild(1).GetComponent<Image>().sprite = cur.get_special();
			}
			else
			{
				but.transform.GetChild(0).gameObject.SetActive(true);
				but.transform.GetChild(1).gameObject.SetActive(false);
				but.transform.GetChild(0).GetComponent<Text>().text = cur.get_price().ToString();
			}
		}
		else
		{
			but.transform.GetChild(0).gameObject.SetActive(false);
			but.transform.GetChild(1).gameObject.SetActive(true);
			but.transform.GetChild(1).GetComponent<Image>().sprite = cur.get_sprite();
		}
	}

	void load_spinner_sprites(GameObject row, bool top)
	{
		// There is nothing above skin 0 to load, so the row keeps its old cells and only the
		// indices move.
		if (top && current_back < 0)
		{
			current_back -= 2;
			current_front -= 2;
			return;
		}
		for (int a = 0; a < 2; a++)
		{	
			GameObject cur_cell = row.transform.GetChild(a).gameObject;
			cur_cell.SetActive(true);
			SpinnerSelf cur;
			if (top)
			{
				// Reads current_back + a before the indices drop: with back at 0 and front at 16,
				// the new top row gets skins 0 and 1, then back becomes -2 and front 14.
				cur = spinner_images[current_back + a];
			}
			else
			{
				// Beyond the last skin the cell and the one after it hide, and the indices still
				// advance by two.
				if (current_front + a >= spinner_images.Count)
				{
					cur_cell.SetActive(false);
					row.transform.GetChild(1).gameObject.SetActive(false);
					current_front += 2;
					current_back += 2;
					return;
				}
				cur = spinner_images[current_front + a];
			}
			cur_cell.GetComponent<SpinnerCell>().cell_sprite = cur.get_sprite();
			cur_cell.GetComponent<SpinnerCell>().cell_name = cur.get_name();
			cur_cell.GetComponent<SpinnerCell>().cell_price = cur.get_price();
			cur_cell.GetComponent<SpinnerCell>().cell_offset_ind = cur.get_type();
			cur_cell.GetComponent<SpinnerCell>().special = cur.special;

			display_cell_data(cur_cell, cur);
		}
		if (top)
		{
			current_front -= 2;
			current_back -= 2;
		}
		else
		{
			current_front += 2;
			current_back += 2;
		}
	}

	public float get_touch_speed()
	{
		// Uses the first moving touch with at least 10 pixels of vertical motion, and skips a
		// deltaTime of 0 so the division never divides by zero. Example: 30 pixels in 0.02 s gives
		// 15.
		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Moved)
			{
				if (Mathf.Abs(t.deltaPosition.y) >= 10 && t.deltaTime != 0)
				{
					return (t.deltaPosition.y / (t.deltaTime*100));
				}
			}
		}
		return 0;
	}

	// Update is called once per frame
	void Update ()
	{
		// Scrolls only in mode 4; a zero speed leaves the rows untouched.
		if (Controller.cur_mode == 4)
		{
			float touch_speed = get_touch_speed();
			if (!Mathf.Approximately(touch_speed, 0f))
			{
				shift_screen(touch_speed);
			}
		}

	}

	/// <summary>
	/// One skin entry: its name, sprite, price, offset index and special flag, plus the icon for
	/// special skins.
	/// </summary>
	class SpinnerSelf
	{
		Sprite repre_sprite;
		Sprite special_sprite;
		string spinner_name;
		int spinner_type;
		int price_offset;
		int price;
		public bool special;


		public SpinnerSelf(string name, Sprite spr, int pri, int type, bool spec)
		{
			spinner_name = name;
			// Random.Range with ints returns 20 to 99; the stored price is the base price plus
			// this offset.
			price_offset = Random.Range(20, 100);
			price = pri + price_offset;
			repre_sprite = spr;
			spinner_type = type;
			special = spec;
		}

		public Sprite get_sprite()
		{
			return repre_sprite;
		}

		public int get_price()
		{
			// Subtracting the offset returns the base price: 150 stored as 187 with an offset of
			// 37 gives 150.
			return price - price_offset;
		}

		public string get_name()
		{
			return spinner_name;
		}

		public int get_type()
		{
			return spinner_type;

		}

		public void set_special(Sprite spr)
		{
			if (special)
			{
				special_sprite = spr;
			}
		}
		public Sprite get_special()
		{
			return special_sprite;
		}
	}
}
