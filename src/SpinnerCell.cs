/*
 * A selectable spinner in the picker. cell_name is both its PlayerPrefs ownership flag and, once
 * chosen, the Resources sprite name the main menu loads. Clicking an unowned cell tries to unlock
 * it; clicking an owned one selects it and returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinnerCell : MonoBehaviour {

	public Sprite cell_sprite;
	public string cell_name;
	public int cell_price;
	public int cell_offset_ind;
	public bool special;

	public void change_to_image(){
		// Swaps the placeholder child for the child that shows cell_sprite.
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		gameObject.transform.GetChild(1).gameObject.SetActive(true);
		gameObject.transform.GetChild(1).GetComponent<Image>().sprite=cell_sprite;
	}

	public void cell_on_click(){
		if(PlayerPrefs.GetInt(cell_name)==0){
			// A special cell unlocks for free after a store page is opened.
			if(special){//open store page
				Application.OpenURL("market://details?id=com.PelveBex.SwimmySea");
				change_to_image();
				PlayerPrefs.SetInt(cell_name, 1);
			}else{//buy spinners
				// A purchase needs the in-memory balance to match the saved one and to cover the
				// price. change_coins then deducts the price and saves the balance.
				if(Controller.coins == PlayerPrefs.GetInt("coins") && Controller.coins>=cell_price){
					Controller.change_coins(-cell_price);
					change_to_image();
					PlayerPrefs.SetInt(cell_name, 1);
				}
			}
		}else{
			print(cell_offset_ind);
			PlayerPrefs.SetString("currentspinner", cell_name);
			// The offset index is saved together with the selection.
			PlayerPrefs.SetInt("currentoffset", cell_offset_ind);
      GameObject.Find("Main").GetComponent<Controller>().load_mode(0);
		}
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
}
