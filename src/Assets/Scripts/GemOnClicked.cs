/*
 * Handles mouse input on one gem. A click while unlocked selects this gem's Element through the
 * parent GemManager, plays the pressed animation and locks the gem; hovering plays a sound while
 * it is unlocked.
 */
using UnityEngine;

public class GemOnClicked : MonoBehaviour
{
    public int Element;
    bool isLocked;

    bool isHovering;
    public AudioSource Audio;
    public ParticleSystem PS;

    public void ChangeState(){
        isLocked = false;
    }

    private void OnMouseDown() {
        if (!isLocked){
            GetComponentInParent<GemManager>().ChangeSelected(Element);
            GetComponent<Animator>().SetTrigger("pressed");
            isLocked = true;
        }
    }

    private void OnMouseOver() {
        if (!isLocked && !isHovering && !Audio.isPlaying ){
            Audio.pitch = Random.RandomRange(0.97f, 1.03f);
            Audio.Play();
            isHovering = true;
        }
    }

    private void OnMouseExit() {
        isHovering = false;
        // Leaving plays at a fixed pitch of 0.8, lower than the 0.97–1.03 used on entry.
        if (!isLocked &&!Audio.isPlaying ){
            Audio.pitch = 0.8f;
            Audio.Play();
        }
    }
}
