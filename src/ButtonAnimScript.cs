/*
 * Drives a button's Animator from hover events, setting its IsPlaying flag true on hover and false
 * on leaving.
 */
using UnityEngine;

public class ButtonAnimScript : MonoBehaviour
{

    Animator Anim;
    // Use this for initialization
    void Start()
    {
        Anim = gameObject.GetComponent<Animator>();
    }

    public void OnHover()
    {
        Anim.SetBool("IsPlaying", true);
    }

    public void OnHoverOut()
    {
        Anim.SetBool("IsPlaying", false);
    }
}
