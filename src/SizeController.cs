/*
 * Scales every UI element under two canvases to the screen once at start, using a 1280-pixel
 * design height. The factor is published as the static scale that Controller and MeterController
 * multiply positions and sizes by.
 */
using UnityEngine;

public class SizeController : MonoBehaviour {

	public Canvas mainCanvas;
	public Canvas backCanvas;
	public static float scale;
	private float bckgrnd_scale;

	// Use this for initialization
	void Start () {
		// A 1920-high screen gives scale 1.5. Elements tagged background scale by width over 800
		// instead.
		scale = Screen.height/1280f;
		bckgrnd_scale = Screen.width/800f;
		calculate_scale(mainCanvas.gameObject, false);
		calculate_scale(backCanvas.gameObject, false);
	}

	void calculate_scale(GameObject current, bool is_child){
		for(int i=0;i<current.transform.childCount;i++){
			GameObject child = current.transform.GetChild(i).gameObject;
			if(child.tag == "text"){
				// Text fonts are scaled and truncated, so 40 becomes 60 at 1.5.
				child.GetComponent<UnityEngine.UI.Text>().fontSize = (int)(child.GetComponent<UnityEngine.UI.Text>().fontSize*scale);
			}
			// Only nested elements have their positions scaled here. Direct canvas children keep
			// theirs, and those Controller manages are placed from anchors times scale.
			if(is_child){
				child.GetComponent<RectTransform>().anchoredPosition3D = child.GetComponent<RectTransform>().anchoredPosition3D*scale;
			}
			if(child.tag == "background"){
				child.GetComponent<RectTransform>().sizeDelta = child.GetComponent<RectTransform>().sizeDelta*bckgrnd_scale;
			}else{
				child.GetComponent<RectTransform>().sizeDelta = child.GetComponent<RectTransform>().sizeDelta*scale;
			}
			calculate_scale(child, true);
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
