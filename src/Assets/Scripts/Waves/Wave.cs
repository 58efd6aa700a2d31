/*
 * Moves one wave from the creator's StartArea to its FinishArea, growing and shrinking its height
 * and briefly showing a barrel effect. Start turns the percentage settings into distances from the
 * finish. Each frame WaveUpdate steps the wave forward, grows or shrinks it, and hands off to
 * Barrel and WaveRefresh by remaining distance. WaveRefresh also lowers the creator's
 * CurrentWaveAmount.
 */
using UnityEngine;

public class Wave : MonoBehaviour
{
    public WaveCreator Creator;

    public float CurrentWavePos;

    [Tooltip("Wave logic")]
    public float WaveSpeed;
    public float WaveHeight;

    [Range(0, 50)]
    public float PercentageToStartWave = 5;
    [Range(0, 50)]
    public float PercentageToFinishWave = 20;
    private float HeightPercentageStart;
    private float HeightPercentageFinish;
    /// <summary>
    /// True until Barrel has started for the current run; WaveRefresh sets it again, so the barrel
    /// fires once per pass.
    /// </summary>
    private bool Hasntstopped;
    private bool IsGrowing;

    [Tooltip("Barrel Init")]
    public float BarrelTime;
    public GameObject BarrelOBJ;
    public GameObject ParticleOBJ;
    public float DistanceBetweenStartandFinish;
    public float WaveGrowth;
    public float WaveShrink;

    private Vector3 CurrentPos;
    [SerializeField] private float BarrelTimer;
    

    private void Start()
    {
        WaveRefresh();
        Hasntstopped = true;
        DistanceBetweenStartandFinish = Vector3.Distance(Creator.StartArea.transform.position, Creator.FinishArea.transform.position);
        foreach (Transform particles in ParticleOBJ.transform)
        {
            if (particles.GetComponent<ParticleSystem>() != null)
            {
                particles.GetComponent<ParticleSystem>().enableEmission = true;
                particles.GetComponent<ParticleSystem>().Play();
            }
        }
        BarrelOBJ.transform.GetChild(0).gameObject.SetActive(false);
        // Y and Z start at zero, so the wave begins flat and WaveStart grows it; X is set to
        // WaveHeight and kept afterwards.
        transform.localScale = new Vector3(WaveHeight, 0, 0);
        IsGrowing = true;
        // These are distances from the finish, not fractions: with a 100-unit run, 20 percent
        // gives 20 units and 5 percent gives 5.
        HeightPercentageFinish = (DistanceBetweenStartandFinish / 100) * PercentageToFinishWave;
        HeightPercentageStart = (DistanceBetweenStartandFinish / 100) * PercentageToStartWave;
    }
    private void Update()
    {
        WaveUpdate();
    }
    void WaveUpdate()
    {
        // The Lerp fraction, WaveSpeed divided by the remaining distance, moves the wave a fixed
        // WaveSpeed units per frame: at 50 units away with WaveSpeed 0.5 the fraction is 0.01, a
        // step of 0.5.
        CurrentPos = Vector3.Lerp(transform.position, Creator.FinishArea.position,WaveSpeed / CurrentWavePos);
        transform.position = CurrentPos;
        CurrentWavePos = Vector3.Distance(transform.position, Creator.FinishArea.position);
        if (IsGrowing == true)
        {
            WaveStart();
        }
        if (IsGrowing == false)//And Shrinking
        {
            WaveFinish();
        }
        // Resetting within 2 units keeps the remaining distance above zero for the next frame's
        // Lerp fraction.
        if (CurrentWavePos <= 2)
        {
            WaveRefresh();
        }
        // With a 100-unit run and PercentageToFinishWave 20, the barrel starts once 80 units or
        // less remain, that is, after the first 20 units.
        if (CurrentWavePos <= DistanceBetweenStartandFinish - HeightPercentageFinish)
        {
            Barrel();
        }
    }
    void WaveFinish()
    {
        if (CurrentWavePos <= HeightPercentageFinish)
        {
            // A small fixed fraction pulls height a little toward zero each frame; the current
            // value is read from the world scale.
            var Shrink = Mathf.SmoothStep(transform.lossyScale.y, 0, WaveShrink / 1000);
            transform.localScale = new Vector3(transform.localScale.x, Shrink, Shrink);
        }
    }
    void WaveStart()
    {
        // Growth continues until fewer than HeightPercentageStart units remain, and only then does
        // IsGrowing flip so WaveFinish can shrink the wave.
        if (CurrentWavePos >= HeightPercentageStart)
        {
            var Grow = Mathf.SmoothStep(transform.lossyScale.y, WaveHeight, WaveGrowth / 1000);
            transform.localScale = new Vector3(transform.localScale.x, Grow, Grow);
        }
        else
        {
            IsGrowing = false;
        }
    }
    void WaveRefresh()
    {
        transform.position = Creator.StartArea.position;
        CurrentWavePos = Vector3.Distance(transform.position, Creator.FinishArea.position);
        Creator.CurrentWaveAmount--;
        transform.LookAt(Creator.FinishArea);
        Hasntstopped = true;
        IsGrowing = true;
        BarrelOBJ.transform.GetChild(0).gameObject.SetActive(false);
        foreach (Transform particles in BarrelOBJ.transform.GetChild(1))
        {
            if (particles.GetComponent<ParticleSystem>() != null)
            {
                particles.GetComponent<ParticleSystem>().enableEmission = false;
            }
        }
        foreach (Transform particles in ParticleOBJ.transform)
        {
            if (particles.GetComponent<ParticleSystem>() != null)
            {
                particles.GetComponent<ParticleSystem>().enableEmission = false;
            }
        }
    }
    /// <summary>
    /// The first call of a pass starts BarrelTimer and turns on the barrel's first child and all
    /// particles. Later calls count the timer down and, once it drops below zero, hide and silence
    /// them again on every frame until WaveRefresh.
    /// </summary>
    void Barrel()
    {
        if (Hasntstopped)
        {
            BarrelTimer = BarrelTime;
            BarrelOBJ.transform.GetChild(0).gameObject.SetActive(true);
            foreach (Transform particles in BarrelOBJ.transform.GetChild(1))
            {
                if (particles.GetComponent<ParticleSystem>() != null)
                {
                    particles.GetComponent<ParticleSystem>().enableEmission = true;
                    particles.GetComponent<ParticleSystem>().Play();
                }
            }
            foreach (Transform particles in ParticleOBJ.transform)
            {
                if (particles.GetComponent<ParticleSystem>() != null)
                {
                    particles.GetComponent<ParticleSystem>().enableEmission = true;
                    particles.GetComponent<ParticleSystem>().Play();
                }
            }
            Hasntstopped = false;
        }
        if (!Hasntstopped)
        {
            if(BarrelTimer >= 0)
            {
                BarrelTimer -= Time.deltaTime;
            }
            else
            {
                BarrelOBJ.transform.GetChild(0).gameObject.SetActive(false);
                foreach (Transform particles in BarrelOBJ.transform.GetChild(1))
                {
                    if (particles.GetComponent<ParticleSystem>() != null)
                    {
                        particles.GetComponent<ParticleSystem>().enableEmission = false;
                    }
                }
                foreach (Transform particles in ParticleOBJ.transform)
                {
                    if (particles.GetComponent<ParticleSystem>() != null)
                    {
                        particles.GetComponent<ParticleSystem>().enableEmission = false;
                    }
                }
            }
            
        }
    }
}
