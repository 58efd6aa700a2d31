/*
 * ChangeState(n) activates only Steps[n] and hides the rest; an index outside the list hides every
 * step.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public List<GameObject> Steps;

    public void ChangeState(int State){

        int count = 0;

        foreach (GameObject step in Steps){
            step.SetActive(count == State);
            count++;
        }
    }
}
