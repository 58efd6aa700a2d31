/*
 * Eases the camera toward the middle of a list of targets plus an offset, once Activate has
 * switched it on. LateUpdate first repairs the list when an entry is destroyed or two or fewer
 * remain, then GetCentrePoint reduces the positions to one point for SmoothDamp.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

public class FocusLevelCamera : MonoBehaviour
{
    public List<GameObject> targets;
    public Vector3 offset;
    public float SmoothTime = 0.12f;
    public bool isInGame;
    /// <summary>
    /// Holds SmoothDamp's current speed between frames; it must persist for the easing to stay
    /// smooth.
    /// </summary>
    Vector3 velocity;

    public GameObject PlayerPoint;
    void Awake()
    {
    }

    public void AddNonPlayerTargets(GameObject AI)
    {
        targets.Clear();
        targets.Add(AI);
        targets.Add(PlayerPoint);
        targets.TrimExcess();
    }


    public void AddTargets()
    {
        targets.Add(PlayerPoint);
        targets.Add(this.gameObject);
        targets.TrimExcess();
    }

    public void AddTarget(GameObject Target)
    {
        targets.Add(Target);
    }

    public void RemoveTarget(GameObject Target)
    {
        targets.Remove(Target);
    }

    public void RemoveAllTargets()
    {
        targets.Clear();
    }

    public void Activate()
    {
        isInGame = true;
    }

    void LateUpdate()
    {
        if (isInGame)
        {
            foreach (var item in targets)
            {
                if (item == null)
                {
                    AddNonPlayerTargets(Camera.main.gameObject);
                    // The list was just rebuilt, so leaving the loop stops the enumerator from
                    // advancing over a changed list, which would throw.
                    break;
                }
            }
            if (targets.Count <= 2)
            {
                AddTargets();
            }
            //if the selected character is null or the first one is
            //then it should turn into the camera

            Vector3 centerPoint = GetCentrePoint() + offset;
            transform.position = Vector3.SmoothDamp(transform.position, centerPoint, ref velocity, SmoothTime);
        }
    }

    Vector3 GetCentrePoint()
    {
        if (targets.Count == 1)
        {
            return targets[0].transform.position;
        }

        // The box grows from the first target to hold each position, and its centre is the
        // midpoint on each axis: targets at (0,0,0) and (4,0,2) give (2,0,1).
        var bounds = new Bounds(targets[0].transform.position, Vector3.zero);


        for (int i = 0; i < targets.Count; i++)
        {
            if (targets.Count >= 2)
            {
                bounds.Encapsulate(targets[i].transform.position);
            }
        }
        return bounds.center;
    }
}
