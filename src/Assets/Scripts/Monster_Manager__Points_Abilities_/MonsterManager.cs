/*
 * Holds a monster's stats and drives its movement mode from keyboard input. Awake caches the
 * Rigidbody, the child MonsterData and Animator, and the particle effects under the third child;
 * UpdateStats later copies stats and sounds from MonsterData. Each frame Update reads P to enter
 * or leave digging and O to take off or flap. It picks a NewState from those keys and the
 * swimming, digging and grounded flags, and plays step sounds on a timer. UpdateState runs last
 * and, only when the state has changed, retunes the sibling CharacterManager's gravity and damping
 * and switches effects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class MonsterManager : MonoBehaviour
{
    public Rigidbody rb;
    Animator animator;

    [Tooltip("Monster Stats and Gamplay Information")]
    public string MonsterName = "";

    public float MonsterHP = 1;
    public float MonsterAttack = 1;
    public float MonsterSpAttack = 1;
    public float MonsterDefence = 1;
    public float MonsterSpDefence = 1;
    public float MonsterSpeed = 1;

    public float Stamina = 30;

    /// <summary>
    /// Source of the stats and audio clips read in UpdateStats; found once in Awake among the
    /// children.
    /// </summary>
    MonsterData Data;

    public bool IsMovable;

    public bool IsCharging;

    public bool isDead;

    public bool IsGrounded;

    public bool IsHit;

    public bool IsSwimming;

    public bool IsDigging;

    public bool IsFlying;

    public bool IsSleeping;

    public bool IsConfused;

    public bool isInvincable;

    public bool IsInvisable;

    public bool IsUsingAB;

    public bool isAddingContinuousForce;

    public GameObject lookObj;

    public GameObject MonsterPrefabs;
    public float Element;
    ParticleSystem DeathFX;
    ParticleSystem SwapFX;
    ParticleSystem WalkFX;
    ParticleSystem SwimmingFX;
    ParticleSystem SleepingFX;
    ParticleSystem DiggingFX;

    Texture orgtext;
    Color original;
    Material InvisableMat;
    Material MonMat;

    [SerializeField]
    private UnityEvent OnFlap;
    [SerializeField]
    private UnityEvent OnDig;


    public float turnSpeed = 10;
    public float moveSpeed = 5;
    private float Inputy = 1;

    float speed;
    float CurrentVEl;

    public float waterHeight;

    /// <summary>
    /// Seconds left before the next step, swim or dig sound may play. It counts down only while the
    /// body moves at 0.1 or more and is reset to StepCount after each sound, so a StepCount of 0.4
    /// gives about one sound every 0.4 seconds of movement.
    /// </summary>
    float StepIntival;
    public float StepCount;

    AudioClip MonCryAudio;
    AudioClip MonHitAudio;
    AudioClip MonDeadAudio;
    AudioClip MonWinAudio;
    AudioClip MonWalkAudio;

    public enum EnvironmentalState
    {
        Walking,
        Swimming,
        Flying,
        IceWalking,
        SandSifting,
        Digging
    }

    void Awake()
    {
        isDead = false;
        rb = GetComponent<Rigidbody>();
        Data = GetComponentInChildren<MonsterData>();
        animator = GetComponentInChildren<Animator>();
        IsMovable = true;
        GetFX();

        // CurrentState also starts at 0, which is Walking, so the first UpdateState call sees no
        // change. The Walking settings are not applied until the state has moved away and back.
        NewState = (int)EnvironmentalState.Walking;
    }

    public void GetFX()
    {
        // Only direct children of the third child are searched, and names must match exactly; an
        // effect whose name is absent leaves its field null. Each effect found is stopped so none
        // plays until a state turns it on.
        foreach (Transform t in transform.GetChild(2))
        {
            if (t.name == "SwimmingFX")
            {
                SwimmingFX = t.GetComponent<ParticleSystem>();
                SwimmingFX.Stop();
                SwimmingFX.GetComponentInChildren<TrailRenderer>().emitting = false;
            }
            if (t.name == "SleepingFX")
            {
                SleepingFX = t.GetComponent<ParticleSystem>();
                SleepingFX.Stop();
            }
            if (t.name == "SwapFX")
            {
                SwapFX = t.GetComponent<ParticleSystem>();
                SwapFX.Stop();
            }
            if (t.name == "DeathFX")
            {
                DeathFX = t.GetComponent<ParticleSystem>();
                DeathFX.Stop();
            }
            if (t.name == "WalkFX")
            {
                WalkFX = t.GetComponent<ParticleSystem>();
                WalkFX.Stop();
                WalkFX.GetComponent<AudioSource>().clip = GetComponentInChildren<MonsterData>().FootstepAudio;
            }
            if (t.name == "DiggingFX")
            {
                DiggingFX = t.GetComponent<ParticleSystem>();
                DiggingFX.Stop();
                DiggingFX.GetComponentInChildren<TrailRenderer>().emitting = false;
            }
        }
    }

    /// <summary>
    /// Overwrites the name, stats and stamina with MonsterData's values, discarding any StatChange
    /// adjustments. It also re-fetches the Animator and reassigns the step and cry clips, and needs
    /// Data and WalkFX, which Awake sets.
    /// </summary>
    public void UpdateStats()
    {
        MonsterName = Data.Monster_Name;
        MonsterHP = Data.Hit_Points;
        MonsterAttack = Data.Physical_Attack;
        MonsterSpAttack = Data.Special_Attack;
        MonsterDefence = Data.Physical_Defence;
        MonsterSpDefence = Data.Special_Defence;
        MonsterSpeed = Data.Movement_Speed;
        Stamina = Data.Stamina;
        animator = GetComponentInChildren<Animator>();

        WalkFX.GetComponent<AudioSource>().clip = GetComponentInChildren<MonsterData>().FootstepAudio;

        MonWalkAudio = Data.FootstepAudio;
        MonCryAudio = Data.NormalCry;
        MonHitAudio = Data.HitCry;
        MonDeadAudio = Data.DeathCry;
    }
    /// <summary>
    /// Adds each argument to its stat with no bounds, so negative values lower it; callers must
    /// follow the parameter order Attack, Defence, speed, SpDefence, SpAttack.
    /// </summary>
    public void StatChange(int Attack, int Defence, int speed,int SpDefence, int SpAttack)
    {
        MonsterSpAttack += SpAttack;
        MonsterAttack += Attack;
        MonsterSpDefence += SpDefence;
        MonsterDefence += Defence;
        MonsterSpeed += speed;
    }
    int CurrentState;
    int NewState;
    /// <summary>
    /// Applies a state once per transition: nothing runs while NewState equals CurrentState, and
    /// after the chosen branch CurrentState takes the new value. Each branch sets gravityMultiplier
    /// and the two damping values on the sibling CharacterManager. Walking, Swimming and Digging
    /// also switch effects, while Flying, IceWalking and SandSifting change only physics.
    /// </summary>
    void UpdateState()
    {
        if (NewState != CurrentState)
        {
            // IsGrounded is refreshed from the controller here only on a state change; Update also
            // sets it on each grounded frame.
            IsGrounded = GetComponent<PhysicsBasedCharacterController.CharacterManager>().isGrounded;
            if (NewState == (int)MonsterManager.EnvironmentalState.Walking)
            {
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().gravityMultiplier = 8.0f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedUp = 0.2f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedDown = 0.18f;
                // Makes the model visible again after Digging hid it.
                MonsterPrefabs.SetActive(true);
                WalkFX.enableEmission = true;
                WalkFX.Play();
                DiggingFX.enableEmission = false;
                DiggingFX.GetComponentInChildren<TrailRenderer>().emitting = false;
                SwimmingFX.GetComponentInChildren<TrailRenderer>().emitting = false;
                SwimmingFX.enableEmission = false;
                Debug.Log("Changed to " + EnvironmentalState.Walking.ToString());
            }
            if (NewState == (int)MonsterManager.EnvironmentalState.Swimming)
            {
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().gravityMultiplier = 3.2f;

                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedUp = 0.5f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedDown = 0.8f;
                SwimmingFX.enableEmission = true;
                SwimmingFX.GetComponentInChildren<TrailRenderer>().emitting = true;
                SwimmingFX.Play();
                WalkFX.Stop();
                Debug.Log("Changed to " + EnvironmentalState.Swimming.ToString());
            }
            if (NewState == (int)MonsterManager.EnvironmentalState.Flying)
            {
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().gravityMultiplier = 0.01f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedUp = 0.2f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedDown = 0.18f;
                Debug.Log("Changed to " + EnvironmentalState.Flying.ToString());
            }
            if (NewState == (int)MonsterManager.EnvironmentalState.IceWalking)
            {
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().gravityMultiplier = 8.0f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedUp = 0.8f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedDown = 1.1f;
            }
            if (NewState == (int)MonsterManager.EnvironmentalState.SandSifting)
            {
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().gravityMultiplier = 3.0f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedUp = 0.8f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedDown = 0.5f;
            }
            if (NewState == (int)MonsterManager.EnvironmentalState.Digging)
            {
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().gravityMultiplier = 8.0f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedUp = 0.5f;
                GetComponent<PhysicsBasedCharacterController.CharacterManager>().dampSpeedDown = 0.1f;
                OnDig.Invoke();
                // Hides the model while underground; the Walking branch shows it again.
                MonsterPrefabs.SetActive(false);
                DiggingFX.enableEmission = true;
                DiggingFX.Play();
                DiggingFX.GetComponentInChildren<TrailRenderer>().emitting = true;
                Debug.Log("Changed to " + EnvironmentalState.Digging.ToString());
            }
            CurrentState = NewState;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // A dead monster reads no input, and its state stays where it was.
        if (!isDead)
        {
            // While IsSwimming is true, the block for land, digging and flying keys below is
            // skipped.
            if (IsSwimming == true)
            {
                if (rb.velocity.magnitude >= 0.1f)
                {
                    StepIntival -= Time.deltaTime;
                    // Playback waits for the WalkFX source to be silent, not the swimming source,
                    // so a step sound still playing delays the next splash.
                    if (StepIntival <= 0 && !WalkFX.GetComponent<AudioSource>().isPlaying)
                    {
                        SwimmingFX.GetComponent<AudioSource>().Play();
                        SwimmingFX.GetComponent<AudioSource>().pitch = UnityEngine.Random.RandomRange(0.99f, 1.10f);
                        StepIntival -= Time.deltaTime;
                        StepIntival = StepCount;
                    }
                }

                // Entering water while digging ends the dig and returns to Walking on this frame.
                // On the next frame IsDigging is false, so the state moves on to Swimming.
                if (IsDigging == true)
                {
                    IsDigging = false;
                    NewState = (int)MonsterManager.EnvironmentalState.Walking;
                }
                else
                {
                    NewState = (int)MonsterManager.EnvironmentalState.Swimming;
                }
            }
            if (IsSwimming == false)
            {
                if (IsDigging == true)
                {
                    // Digging ends on P, or as soon as the controller reports the body off the
                    // ground. This returns to Walking and raises OnDig a second time.
                    if (Input.GetKeyDown(KeyCode.P) || GetComponent<PhysicsBasedCharacterController.CharacterManager>().isGrounded == false)
                    {
                        IsDigging = false;
                        NewState = (int)MonsterManager.EnvironmentalState.Walking;
                        OnDig.Invoke();
                        WalkFX.enableEmission = true;
                        WalkFX.Play();
                        if (rb.velocity.magnitude >= 0.1f)
                        {
                            StepIntival -= Time.deltaTime;
                            if (StepIntival <= 0 && !WalkFX.GetComponent<AudioSource>().isPlaying)
                            {
                                WalkFX.GetComponent<AudioSource>().Play();
                                WalkFX.GetComponent<AudioSource>().pitch = UnityEngine.Random.RandomRange(0.99f, 1.10f);
                                StepIntival -= Time.deltaTime;
                                StepIntival = StepCount;
                            }
                        }
                    }

                    // This dig-sound check still runs on the frame digging was just ended above.
                    if (rb.velocity.magnitude >= 0.1f)
                    {
                        StepIntival -= Time.deltaTime;
                        if (StepIntival <= 0 && !WalkFX.GetComponent<AudioSource>().isPlaying)
                        {
                            DiggingFX.GetComponent<AudioSource>().Play();
                            DiggingFX.GetComponent<AudioSource>().pitch = UnityEngine.Random.RandomRange(0.99f, 1.10f);
                            StepIntival -= Time.deltaTime;
                            StepIntival = StepCount;
                        }
                    }
                }
                else
                {
                    // P starts a dig. UpdateState at the end of this same frame applies the
                    // Digging physics, hides the model and raises OnDig.
                    if (Input.GetKeyDown(KeyCode.P) && IsDigging == false)
                    {
                        IsDigging = true;
                        NewState = (int)MonsterManager.EnvironmentalState.Digging;
                        // On this frame the walk sound is handled only for monsters whose
                        // MonsterData says they cannot fly.
                        if (Data.CanFly == false)
                        {
                            if (rb.velocity.magnitude >= 0.1f)
                            {
                                StepIntival -= Time.deltaTime;
                                if (StepIntival <= 0 && !WalkFX.GetComponent<AudioSource>().isPlaying)
                                {
                                    WalkFX.GetComponent<AudioSource>().Play();
                                    WalkFX.GetComponent<AudioSource>().pitch = UnityEngine.Random.RandomRange(0.95f, 1.2f);
                                    StepIntival -= Time.deltaTime;
                                    StepIntival = StepCount;
                                }
                            }
                            else
                            {
                                WalkFX.GetComponent<AudioSource>().Stop();
                            }
                        }
                    }

                    // Touching ground clears IsFlying before the flying block below runs, so a
                    // landing frame is handled as walking.
                    if (GetComponent<PhysicsBasedCharacterController.CharacterManager>().isGrounded == true)
                    {
                        IsFlying = false;
                        IsGrounded = true;
                        if (IsDigging == false)
                        {
                            WalkFX.Play();
                            if (rb.velocity.magnitude >= 0.1f)
                            {
                                WalkFX.enableEmission = true;
                                WalkFX.Play();
                                StepIntival -= Time.deltaTime;
                                if (StepIntival <= 0 && !WalkFX.GetComponent<AudioSource>().isPlaying)
                                {
                                    WalkFX.GetComponent<AudioSource>().Play();
                                    WalkFX.GetComponent<AudioSource>().pitch = UnityEngine.Random.RandomRange(0.95f, 1.2f);
                                    StepIntival -= Time.deltaTime;
                                    StepIntival = StepCount;
                                }
                            }
                            else
                            {
                                WalkFX.GetComponent<AudioSource>().Stop();
                            }
                        }
                        else
                        {
                            WalkFX.Stop();
                        }
                    }
                    // In the air, holding O keeps the Flying state. Each fresh press adds 20 units
                    // per second of upward speed regardless of mass and raises OnFlap, and
                    // releasing O falls back to Walking.
                    if (IsFlying == true)
                    {
                        if (Input.GetKeyUp(KeyCode.O))
                        {
                            NewState = (int)MonsterManager.EnvironmentalState.Walking;
                        }
                        if (Input.GetKeyDown(KeyCode.O))
                        {
                            rb.AddForce(Vector3.up * 20, ForceMode.VelocityChange);
                            OnFlap.Invoke();
                            WalkFX.Stop();
                        }
                        if (Input.GetKey(KeyCode.O))
                        {
                            NewState = (int)MonsterManager.EnvironmentalState.Flying;
                            WalkFX.Stop();
                        }
                    }
                    // Take-off needs IsGrounded, which is set only on frames the controller
                    // reports ground. It runs after the flying block, so on the take-off frame the
                    // mid-air flap above does not add a second push.
                    if (Input.GetKeyDown(KeyCode.O))
                    {
                        if (IsGrounded == true)
                        {
                            rb.AddForce(Vector3.up * 20, ForceMode.VelocityChange);
                            OnFlap.Invoke();
                            IsFlying = true;
                            IsGrounded = false;
                            WalkFX.Stop();
                        }
                    }
                    // On the ground and not digging, the state settles on Walking and the
                    // Animator's Movement float follows the Rigidbody speed. Below 0.1 the float
                    // keeps its last value and the step sound stops.
                    if (IsFlying == false)
                    {
                        if (IsDigging == false)
                        {
                            NewState = (int)MonsterManager.EnvironmentalState.Walking;
                            if (rb.velocity.magnitude >= 0.1f)
                            {
                                animator.SetFloat("Movement", rb.velocity.magnitude);

                                StepIntival -= Time.deltaTime;
                                if (StepIntival <= 0 && !WalkFX.GetComponent<AudioSource>().isPlaying)
                                {
                                    WalkFX.GetComponent<AudioSource>().Play();
                                    WalkFX.GetComponent<AudioSource>().pitch = UnityEngine.Random.RandomRange(0.95f, 1.2f);
                                    StepIntival -= Time.deltaTime;
                                    StepIntival = StepCount;
                                }
                            }
                            else
                            {
                                WalkFX.GetComponent<AudioSource>().Stop();
                            }
                        }
                    }
                }
            }
            // Runs after all input handling, so only the last NewState chosen this frame is
            // applied.
            UpdateState();
        }
    }

}
