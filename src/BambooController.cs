/*
 * Animates a bamboo cut on a Unity UI object. cut restores the two child pieces to their rest
 * layout, plays the sound, shows a cut-face variant under child 0 and lowers it, then starts the
 * top piece (child 1) falling. top_falloff sets moving, front_back and rotating once per cut, and
 * Update reads them every frame until the top is hidden.
 */
using UnityEngine;

public class BambooController : MonoBehaviour
{
    public GameObject main;
    private GameObject cut_top;
    private bool top_fall;
    /// <summary>
    /// These hold the x drift per frame, the fixed world z the falling top is held at, and the
    /// degrees of z rotation per frame.
    /// </summary>
    private float moving, front_back, rotating;
    public float std_height;
    /// <summary>
    /// Puts both children upright at rest positions scaled by SizeController.scale, hides every cut
    /// face under child 0 and shows the top again.
    /// </summary>
    public void reset_bamboo()
    {
        gameObject.transform.GetChild(0).rotation = Quaternion.Euler(Vector3.zero);
        gameObject.transform.GetChild(1).rotation = Quaternion.Euler(Vector3.zero);
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 465 * SizeController.scale, 0);
        gameObject.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        gameObject.transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 330 * SizeController.scale, 0);
        foreach (Transform child in gameObject.transform.GetChild(0))
        {
            child.gameObject.SetActive(false);
        }
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
    }

    public void top_falloff()
    {
        cut_top = gameObject.transform.GetChild(1).gameObject;
        cut_top.SetActive(true);
        moving = Random.Range(-0.05f, 0.05f) * SizeController.scale;
        front_back = cut_top.transform.position.z;
        rotating = Random.Range(-1f, 1f);
        // The integer overload excludes its upper bound, so this yields -1 or 0, giving roughly
        // even odds of moving the top 1 unit toward negative or positive z.
        if(Random.Range(-1,1) >= 0)
        {
        front_back -=1;
        }
        else
        {
            front_back +=1;
        }
        top_fall = true;
    }

    public void cut(float direction)
    {
        reset_bamboo();
        gameObject.GetComponent<AudioSource>().Play();
        // Values beyond ±1 show the first cut face, mirrored 180° around y when positive; anything
        // from -1 to 1 inclusive shows the second.
        if (direction < -1)
        {
            gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
        else if (direction > 1)
        {
            gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(0).rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        else
        {
            gameObject.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
        gameObject.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -455 * SizeController.scale, 0);
        top_falloff();
    }



    void Update()
    {
        if (top_fall)
        {
            // Steps are per frame, not per second: a top at world y 5 drops 0.25 per frame and is
            // hidden after 20 frames.
            if (cut_top.transform.position.y > 0)
            {
                cut_top.transform.position = new Vector3(cut_top.transform.position.x + moving, cut_top.transform.position.y - 0.25f, front_back);
                cut_top.transform.Rotate(0, 0, rotating);
            }
            else
            {
                top_fall = false;
                cut_top.SetActive(false);
            }
        }
    }
}
