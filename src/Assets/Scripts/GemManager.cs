/*
 * Keeps one gem selected among this object's children: the child at the given position shows its
 * second child as a marker, and every other child hides it and is unlocked.
 */
using UnityEngine;

public class GemManager : MonoBehaviour
{
    private enum GemState{
    Fire,
    Water,
    Nature,
    Eletric,
    Shadow,
    Earth,
    Wind
    }

    public void ChangeSelected(int State){

        int count = 0;

        foreach (Transform child in transform){

            if (count == State){
                child.GetChild(1).gameObject.SetActive(true);
            }
            else{
                child.GetChild(1).gameObject.SetActive(false);
                child.GetComponent<GemOnClicked>().ChangeState();
            }

            count++;
            }
    }
}
