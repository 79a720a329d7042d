/*
 * Drives one throwable spinner. It stores the spin and clamps it through get_spin. can_throw,
 * which reset_spinner sets, gates throw_spinner. throw_spinner precomputes per-frame steps and the
 * drift bound max_rl, and Update then applies them for 40 frames, moving the spinner forward, up
 * and sideways while shrinking it. The sideways drift grows from spin each frame and adds the
 * trajectory's side speed and the wind accumulated from Controller. When the run ends, a landing x
 * within ±2.75 cuts the bamboo; a miss hands over to Controller's game-over or after-hit
 * transition.
 */
using UnityEngine;

public class SpinnerController : MonoBehaviour
{

	public GameObject bamboo;
	public GameObject main;
	public Sprite cur_sprite;
	public float cur_spin;
	public float max_spin;
	public bool can_throw;

	bool thrown;

	float rl_movement;

	float distance_thrown;
	float distance_moved;

	float side_mov;
	float front_mov;
	float reduc_factor;

	float up_mov;
	float scl_mov;
	float max_rl;
	float wind_pow;

	// Use this for initialization
	void Start ()
	{
		// Divisor that turns spin into per-frame sideways drift: a spin of 100 gives 0.02 per
		// frame.
		reduc_factor = 5000;
	}

	public void change_sprite(Sprite new_sprite)
	{
		cur_sprite = new_sprite;
	}

	public void set_max(float max)
	{
		max_spin = max;
	}

	public float get_spin()
	{
		// Clamps to ±max_spin and keeps the sign: a spin of -12 with a max of 10 gives -10.
		if (Mathf.Abs(cur_spin) > max_spin)
		{
			return (cur_spin < 0)? -max_spin : max_spin;
		} else
		{
			return cur_spin;
		}
	}

	public void activate(bool active)
	{
		transform.GetChild(0).gameObject.SetActive(active);
	}

	public void reset_spinner(int mode)
	{
		transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = cur_sprite;
		// Needs spinner_offsets to be filled by SpinnerSelection.Start and to hold the saved
		// index.
		var offs = SpinnerSelection.spinner_offsets[PlayerPrefs.GetInt("currentoffset")];
		transform.GetChild(0).localPosition = new Vector3(offs.x, offs.y, 0.0f);
		transform.rotation = Quaternion.Euler(Vector3.zero);
		thrown = false;
		can_throw = true;
		gameObject.SetActive(true);
		activate(true);
		// Mode 1 also raises the spinner to y 11 and clears the spin; other modes keep the current
		// spin.
		if (mode == 1)
		{
			transform.GetChild(0).localScale = Vector3.one * 0.4f;
			transform.localScale = Vector3.one;
			transform.position = new Vector3(0f, 11, 0f);
			cur_spin = 0;
		}
		else
		{
			transform.localScale = Vector3.one;
			transform.GetChild(0).localScale = Vector3.one * 0.4f;
			transform.position = Vector3.zero;
		}
	}

	float max_movement(float front_movement)
	{
		// Repeats the per-frame drift step over a 30-unit run; with front_mov at 0.75 this gives
		// -41 * max_spin / 5000. The loop reads the field front_mov, which must be positive.
		max_rl = -(max_spin / reduc_factor);

		float total = 0;
		while (total < 30)
		{
			max_rl -= (max_spin / reduc_factor);
			total += front_mov;
		}
		return max_rl;
	}

	public void throw_spinner(Vector2 trajectory)
	{
		if (thrown == false && can_throw == true)
		{
			distance_thrown = 0;
			distance_moved = 0;
			rl_movement = -(get_spin()/reduc_factor);
			side_mov = trajectory.x/2;
			front_mov = 0.75f;
			wind_pow = 0f;
			// 30 / 0.75 = 40 frames, so up_mov 0.2375 lifts the spinner 9.5 in total and scl_mov
			// 0.0125 shrinks its scale by 0.5.
			float total_frames = 30/front_mov;
			up_mov = 9.5f / (total_frames);
			scl_mov = 0.5f / (total_frames);
			max_rl = max_movement(front_mov);
			thrown = true;
			can_throw = false;
			main.GetComponent<Controller>().ninja.GetComponent<AudioSource>().Play();
			GetComponent<AudioSource>().Play();
		}
	}

	public void slow_spinner()
	{
		if (Mathf.Approximately(get_spin(), 0f))
		{
			return;
		}
		// Moves the spin 0.2 toward zero per call and writes the clamped value back; 3 becomes
		// 2.8, and a spin under 0.2 becomes 0.
		cur_spin = (Mathf.Abs(get_spin()) < 0.2f)? 0 : get_spin() - (get_spin() / (5 * Mathf.Abs(get_spin())) );
	}

	public void spin_spinner(float spin_change)
	{
		// cur_spin itself may exceed max_spin; only the rotation applied per call is clamped.
		cur_spin += spin_change;
		transform.Rotate(0, 0, get_spin());
	}

	void calculate_spin_angles()
	{
		// p is the drift relative to the full-spin bound; at p 0.5 the tilt is x -117.5 and y ±50.
		float p = Mathf.Abs(rl_movement / max_rl);
		float mult_angle = p * 35;
		float deg_angle = p * 50;

		Vector3 euler_angle = new Vector3(-100, -25, transform.rotation.z);
		if (rl_movement > 0)
		{
			euler_angle = new Vector3(-100-mult_angle, -(25+deg_angle), transform.eulerAngles.z);
		}
		else
		{
			euler_angle = new Vector3(-100-mult_angle, (25 + deg_angle), transform.eulerAngles.z);
		}

		transform.eulerAngles = euler_angle;

		// The sign of the spin, with zero treated as positive, sets the direction of the 25-degree
		// twist.
		int sgn = (cur_spin == 0)? 0 : (int) (cur_spin / Mathf.Abs(cur_spin));
		sgn = (sgn == 0)? 1 : sgn;

		transform.Rotate(0, 0, sgn*25);
	}

	// Update is called once per frame
	void Update ()
	{
		if (thrown)
		{
			if (distance_thrown < 30)
			{
			
				distance_thrown += front_mov;
				rl_movement -= (get_spin()/(reduc_factor));
				// Wind accumulates from frame to frame, so it acts like an acceleration on x.
				wind_pow += main.GetComponent<Controller>().wind_str / 10;
				distance_moved += rl_movement + side_mov + wind_pow;

				calculate_spin_angles();
				transform.position = new Vector3(distance_moved, transform.position.y + up_mov, distance_thrown);
				transform.localScale = transform.localScale - (Vector3.one * scl_mov);
			}
			else
			{
				thrown = false;
				GetComponent<AudioSource>().Stop();
				// The bamboo receives the unclamped cur_spin; thrown is cleared here, but
				// can_throw stays false until reset_spinner runs.
				if (transform.position.x <= 2.75 && transform.position.x >= -2.75)
				{
					bamboo.GetComponent<BambooController>().cut(cur_spin);
					activate(false);
					StartCoroutine(main.GetComponent<Controller>().after_hit_transition(true));
				}
				else
				{
					if (main.GetComponent<Controller>().misses == 0)
					{
						activate(false);
						StartCoroutine(main.GetComponent<Controller>().game_over_transition());
						return;
					}
					activate(false);
					StartCoroutine(main.GetComponent<Controller>().after_hit_transition(false));
				}
			}
		}
	}
}
