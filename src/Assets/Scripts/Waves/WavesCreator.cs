/*
 * Spawns wave prefabs at StartArea under ActiveWaves, one per WaveSetTimer seconds, while
 * CurrentWaveAmount is below WaveSetAmount. Each Wave lowers CurrentWaveAmount when it restarts,
 * which reopens the timed branch; the child-count check then caps how many waves exist.
 */
using UnityEngine;

public class WaveCreator : MonoBehaviour
{
    [Header("Areas")]
    [Tooltip("Equip to the starting area")]
    public Transform StartArea;
    [Tooltip("Equip to the finishing area")]
    public Transform FinishArea;
    [Tooltip("Equip the wave Prefab")]
    public GameObject WavePrefab;
    public GameObject ActiveWaves;


    public float WaveSetTimer;
    public int WaveSetAmount;
    public int CurrentWaveAmount;
    public float CountDown;

    // Start is called before the first frame update
    void Start()
    {
        if (ActiveWaves.transform.childCount < WaveSetAmount) //Starter
        {
            CurrentWaveAmount = ActiveWaves.transform.childCount;
            CountDown = WaveSetTimer;
        }
    }

    private void LateUpdate()
    {
        CountDown -= Time.deltaTime;
        if (CountDown <= 0 && CurrentWaveAmount < WaveSetAmount)
        {
            if (ActiveWaves.transform.childCount < WaveSetAmount)
            {
                SpawnWaves();
            }
            CurrentWaveAmount++;
            CountDown = WaveSetTimer;
        }
    }

    void SpawnWaves()
    {
        GameObject wave = Instantiate(WavePrefab,StartArea);
        wave.transform.SetParent(ActiveWaves.transform);
        wave.name = "Wave (" + ActiveWaves.transform.childCount.ToString() + ")";
        // The wave needs Creator in its Start, which runs after this method returns; its height is
        // then nudged by up to 0.2 either way.
        wave.GetComponent<Wave>().Creator = this;
        wave.GetComponent<Wave>().WaveHeight += Random.Range(-0.2f, 0.2f);
    }
}
