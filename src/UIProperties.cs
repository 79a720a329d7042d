using UnityEngine;

/// <summary>
/// Holds inspector values only; Start and Update do nothing.
/// </summary>
public class UIProperties : MonoBehaviour {

	public Vector3 anchor;
	public Vector3 cur_pos;
	public float var;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
