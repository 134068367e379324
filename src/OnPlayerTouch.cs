/*
 * Plays this object's OnTouch animation when the movement manager reports a touch.
 */
using UnityEngine;

public class OnPlayerTouch : MonoBehaviour {

    private Animator anim;
	
	void Start () {
        anim = GetComponent<Animator>();
	}
	
	public void OnTouch() {
        anim.SetTrigger("OnTouch");
    }
}
