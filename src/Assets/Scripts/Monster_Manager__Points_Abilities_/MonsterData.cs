/*
 * Holds one monster's data as public fields (names, element, abilities, body size, combat stats,
 * movement abilities, images, description and sounds) and has no methods, so it only stores what
 * the inspector or the Island scene builder puts in it.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MonsterData : MonoBehaviour
{
    public string Monster_Name;
    public string Monster_Number;
    public string Element;

    /// <summary>
    /// Both lists start empty rather than null, so items can be added before anything else fills
    /// them.
    /// </summary>
    public List<string> Abilities = new List<string>();
    public List<int> LevelLearnedAbilities = new List<int>();
    public float levelMod;
    public float Weight;
    public float Height;

    public int Hit_Points;
    public int Physical_Attack;
    public int Special_Attack;
    public int Special_Defence;
    public int Physical_Defence;
    public int Movement_Speed;
    public float Stamina;

    public string Passive_Ability;
    public string Secondery_Passive_Ability;

    public bool CanFly;
    public bool CanDig;
    public bool CanSwim;
    public bool CanClimb;

    public Sprite Head_Shot;
    public Sprite Fullbody_Shot;

    public string Monster_Description;

    public Sprite Footstep;

    public AudioClip HitCry;
    public AudioClip DeathCry;
    public AudioClip NormalCry;
    public AudioClip WinCry;
    public AudioClip FootstepAudio;
}
