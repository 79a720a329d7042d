/*
 * Slides a meter's first child along the meter's width to show a signed percent, with 0 at the
 * centre.
 */
using UnityEngine;

public class MeterController : MonoBehaviour {

	private float width;
	private GameObject indicator;

	// Use this for initialization
	void Start () {
		width = gameObject.GetComponent<RectTransform>().rect.width;
		indicator = gameObject.transform.GetChild(0).gameObject;
	}

	float percent_of(float percent, float amount){
		return (percent/100f)*amount;
	}

	public void move_meter(float percent){
		//percent is between -100 and 100
		if(Mathf.Abs(percent)>100f){return;}
		width = gameObject.GetComponent<RectTransform>().rect.width;
		indicator = gameObject.transform.GetChild(0).gameObject;
		if(float.IsNaN(percent) || Mathf.Approximately(percent, 0f)){
			indicator.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f,-25f*SizeController.scale,0f);
		}else{
			// x is the given percent of half the width, so 50 on a 400-wide meter sits 100 right
			// of centre. NaN passes the range check and is centred.
			indicator.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(percent_of(percent, width/2),-25f*SizeController.scale,0f);
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
