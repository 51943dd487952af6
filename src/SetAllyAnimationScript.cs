/*
 * Every timeToPause seconds the ally gets a random combination of the Animator bools Sit,
 * HeadShake, Funny and Flag. Update calls SetAnimatiom only while setNewAnim is true; SetAnimatiom
 * clears the flag and starts pauseTime, which sets it again after the wait, so there is one pick
 * per pause rather than per frame.
 */
using UnityEngine; 
using System.Collections;
public class SetAllyAnimationScript : MonoBehaviour 
{
    private int random;
    private Animator anim;
    private bool setNewAnim = true;
    public int timeToPause = 2;
	/// <summary>
	/// Begins in the same head-shake pose the idle band picks.
	/// </summary>
	void Start () 
    {
        anim = gameObject.GetComponent<Animator>();
        anim.SetBool("Sit", false);
        anim.SetBool("HeadShake", true);
        anim.SetBool("Funny", false);
        anim.SetBool("Flag", false);
	}

    void SetAnimatiom()
    {
        setNewAnim = false;
        // The int overload excludes 600, giving 0 to 599; the bands weight the picks, e.g. 150
        // values for idle against 50 for sit.
        random = Random.Range(0, 600);
        //sit animation
        if(random > 0 && random <= 50)
        {
            anim.SetBool("Sit", true);
            anim.SetBool("HeadShake", false);
            anim.SetBool("Funny", false);
            anim.SetBool("Flag", false);
        }
       //idle
        if (random > 50 && random <= 200)
        {
            anim.SetBool("Sit", false);
            anim.SetBool("HeadShake", true);
            anim.SetBool("Funny", false);
            anim.SetBool("Flag", false);
        }
        //funny
        if (random > 200 && random <= 300)
        {
            anim.SetBool("Sit", false);
            anim.SetBool("HeadShake", false);
            anim.SetBool("Funny", true);
            anim.SetBool("Flag", false);
        }
        //flag
        if (random > 300 && random <= 400)
        {
            anim.SetBool("Sit", false);
            anim.SetBool("HeadShake", true);
            anim.SetBool("Funny", false);
            anim.SetBool("Flag", true);
        }
        //sit + flag
        if (random > 400 && random <= 450)
        {
            anim.SetBool("Sit", true);
            anim.SetBool("HeadShake", false);
            anim.SetBool("Funny", false);
            anim.SetBool("Flag", true);
        }
        //funny + flag
        if (random > 450 && random < 600)
        {
            anim.SetBool("Sit", false);
            anim.SetBool("HeadShake", false);
            anim.SetBool("Funny", true);
            anim.SetBool("Flag", true);
        }
        StartCoroutine(pauseTime());
    }
	
	void Update () 
    {
        if(setNewAnim)
        SetAnimatiom();
	}
    /// <summary>
    /// Waits timeToPause seconds, 2 by default, before Update may pick again.
    /// </summary>
    IEnumerator pauseTime()
    {
        yield return new WaitForSeconds(timeToPause);
        setNewAnim = true;
    }


}
