/*
 * Scores a tile dropped onto one board area. OnPlacedTile stores the tile's element, plays a sound
 * and starts Interaction, which rates the placed element against each neighbouring area that holds
 * a tile. CalculateTypeAdvantage adds to, subtracts from or keeps TotalPoints and counts combos,
 * and a same-element neighbour starts SpecialInteraction, which scans every area under the same
 * parent for bonus points. After half a second, the total is multiplied by the combo count when
 * there is one, the bonus is added and the result goes to the manager's AddPoints, which credits
 * the player whose turn it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TileLogic : MonoBehaviour
{
    /// <summary>
    /// -1 marks an empty area; the manager's AI treats any other value as a filled neighbour.
    /// </summary>
    public int TileElement=-1;

    public bool HasPlaced;
    private AudioSource SFX;
    public List<GameObject> SurroundingTileAreas;
    public TileGameManager manager;
    /// <summary>
    /// Must be set before OnPlacedTile, since the advantage coroutines lift and lower its StartPos.
    /// </summary>
    public Tile PlacedTile;
    public int TotalPoints;
    /// <summary>
    /// comboCounter counts winning pairings and SpecialPoints the bonus from same-element matches;
    /// both start at 0 and only grow while scoring.
    /// </summary>
    private int comboCounter,SpecialPoints;

    private void Start()
    {
        // SFX is fetched here, so OnPlacedTile relies on Start having run first.
        SFX = GetComponent<AudioSource>();
    }
    public void OnPlacedTile(int Element)
    {
        TileElement=Element;
        // If the sound is still playing it is not restarted; otherwise it plays at a pitch from 1
        // to 1.1.
        if (!SFX.isPlaying)
        {
            SFX.pitch = Random.Range(1, 1.1f);
            SFX.Play();
        }
        HasPlaced = true;
        StartCoroutine(Interaction());
        
        
        
    }
    /// <summary>
    /// Each CalculateTypeAdvantage call runs up to its first yield at once, so TotalPoints,
    /// comboCounter and SpecialPoints are complete before the 0.5-second wait; only child 0 of each
    /// neighbouring area is rated.
    /// </summary>
    IEnumerator Interaction()
    {
        foreach (GameObject Target in SurroundingTileAreas)
        {
           if (Target.transform.childCount >= 1)
            {
                StartCoroutine(CalculateTypeAdvantage(Target.transform.GetChild(0).GetComponent<Tile>()));
            }
            
        }

        yield return new WaitForSeconds(0.5f);
        // Red next to green and midnight blue gives TotalPoints 2 and comboCounter 2, so 4 plus
        // the bonus; red next to green and gray gives (1 minus 1) times 1, which is 0. A negative
        // total with a combo stays negative.
        if (comboCounter != 0)
        {
            TotalPoints *= comboCounter;
            TotalPoints += SpecialPoints;
            AddPointsToScore();
            Debug.Log("Combo Count "+comboCounter);
        }
        else
        {
            Debug.Log("Special Point " + SpecialPoints);
            TotalPoints += SpecialPoints;
            
            AddPointsToScore();
        }
        
    }
    
    /// <summary>
    /// Rates the placed element against one neighbour: a win adds 1 and a combo, a loss subtracts
    /// 1, other pairs add 0. Same elements add 0 but start SpecialInteraction; midnight blue on
    /// midnight blue also counts a combo, as does blue against midnight blue, with no point.
    /// </summary>
    IEnumerator CalculateTypeAdvantage(Tile JoinedTile)
    {
        int JoinedElement=JoinedTile.Element;
        if (TileElement == 0)              //red
        {

            if (JoinedElement == 0)            //red
            {
                TotalPoints += 0;
                StartCoroutine(SpecialInteraction(JoinedTile, PlacedTile));
            }
            if (JoinedElement == 1)            //blue
            {
                TotalPoints--;
            }
            if (JoinedElement == 2)            //green
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 3)            //yellow
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 4)            //midnight blue
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 5)            //gray
            {
                TotalPoints--;
            }
            if (JoinedElement == 6)            //white
            {
                TotalPoints += 0;
            }


        }
        if (TileElement == 1)              //blue
        {

            if (JoinedElement == 0)            //red
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 1)            //blue
            {
                TotalPoints += 0;
                StartCoroutine(SpecialInteraction(JoinedTile, PlacedTile));
            }
            if (JoinedElement == 2)            //green
            {
                TotalPoints--;
            }
            if (JoinedElement == 3)            //yellow
            {
                TotalPoints--;
            }
            if (JoinedElement == 4)            //midnight blue
            {
                TotalPoints += 0;
                comboCounter++;
            }
            if (JoinedElement == 5)            //gray
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 6)            //white
            {
                TotalPoints += 0;
            }
        }
        if (TileElement == 2)              //green
        {

            if (JoinedElement == 0)            //red
            {
                TotalPoints--;
            }
            if (JoinedElement == 1)            //blue
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 2)            //green
            {
                TotalPoints += 0;
                StartCoroutine(SpecialInteraction(JoinedTile, PlacedTile));
            }
            if (JoinedElement == 3)            //yellow
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 4)            //midnight blue
            {
                TotalPoints--;
            }
            if (JoinedElement == 5)            //gray
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 6)            //white
            {
                TotalPoints += 0;
            }
        }
        if (TileElement == 3)              //yellow
        {

            if (JoinedElement == 0)            //red
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 1)            //blue
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 2)            //green
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 3)            //yellow
            {
                TotalPoints += 0;
                StartCoroutine(SpecialInteraction(JoinedTile, PlacedTile));
            }
            if (JoinedElement == 4)            //midnight blue
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 5)            //gray
            {
                TotalPoints--;
            }
            if (JoinedElement == 6)            //white
            {
                TotalPoints++;
                comboCounter++;
            }
        }
        if (TileElement == 4)              //midnight blue
        {

            if (JoinedElement == 0)            //red
            {
                TotalPoints--;
            }
            if (JoinedElement == 1)            //blue
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 2)            //green
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 3)            //yellow
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 4)            //midnight blue
            {
                TotalPoints += 0;
                StartCoroutine(SpecialInteraction(JoinedTile, PlacedTile));
                comboCounter++;
            }
            if (JoinedElement == 5)            //gray
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 6)            //white
            {
                TotalPoints += 0;
            }
        }
        if (TileElement == 5)              //gray
        {

            if (JoinedElement == 0)            //red
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 1)            //blue
            {
                TotalPoints--;
            }
            if (JoinedElement == 2)            //green
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 3)            //yellow
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 4)            //midnight blue
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 5)            //gray
            {
                TotalPoints += 0;
                StartCoroutine(SpecialInteraction(JoinedTile, PlacedTile));
            }
            if (JoinedElement == 6)            //white
            {
                TotalPoints--;
            }
        }
        if (TileElement == 6)              //white
        {

            if (JoinedElement == 0)            //red
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 1)            //blue
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 2)            //green
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 3)            //yellow
            {
                TotalPoints--;
            }
            if (JoinedElement == 4)            //midnight blue
            {
                TotalPoints += 0;
            }
            if (JoinedElement == 5)            //gray
            {
                TotalPoints++;
                comboCounter++;
            }
            if (JoinedElement == 6)            //white
            {
                TotalPoints += 0;
                StartCoroutine(SpecialInteraction(JoinedTile, PlacedTile));
            }
        }

       

    
        // Lifts both tiles' StartPos and lowers them by the same amount after 0.5 seconds, so
        // overlapping calls for several neighbours still bring the offsets back to zero.
        JoinedTile.StartPos += new Vector3(0, 0.05f, 0);
        PlacedTile.StartPos += new Vector3(0, 0.1f, 0);
        yield return new WaitForSeconds(0.5f);
        JoinedTile.StartPos += new Vector3(0, -0.05f, 0);
        PlacedTile.StartPos += new Vector3(0, -0.1f, 0);

    }
    /// <summary>
    /// Lifts both tiles by 0.3 for 1.2 seconds; the PlacedTile parameter hides the field of the
    /// same name. The scan runs before the first yield, so SpecialPoints is ready for Interaction's
    /// total.
    /// </summary>
    IEnumerator SpecialInteraction(Tile JoinedTile,Tile PlacedTile)
    {

        JoinedTile.StartPos += new Vector3(0, 0.3f, 0);
        PlacedTile.StartPos += new Vector3(0, 0.3f, 0);
        // GetComponentsInChildren covers every area under the same parent, this one included, and
        // only areas with a child count.
        foreach (TileLogic Target in transform.parent.GetComponentsInChildren<TileLogic>())
        {
            if (Target.transform.childCount >= 1)
            {
                CalculateTypeAdvantageSpecialCase(Target.TileElement);
            }
        }
        yield return new WaitForSeconds(1.2f);
        JoinedTile.StartPos += new Vector3(0, -0.3f, 0);
        PlacedTile.StartPos += new Vector3(0, -0.3f, 0);

    }
    /// <summary>
    /// Adds 1 to SpecialPoints when this area's element beats Element, using the same pairs as the
    /// manager's AiCalculateTypeAdvantage; a blue area adds 1 for each red, midnight blue or gray
    /// area scanned.
    /// </summary>
    void CalculateTypeAdvantageSpecialCase(int Element)
    {
        
        if (TileElement == 0)              //red
        {

            if (Element == 2)            //green
            {
                SpecialPoints++;
            }
            if (Element == 4)            //midnight blue
            {
                SpecialPoints++;
            }
        }
        if (TileElement == 1)              //blue
        {

            if (Element == 0)            //red
            {
                SpecialPoints++;
            }
            if (Element == 4)            //midnight blue
            {
                SpecialPoints++;
            }
            if (Element == 5)            //gray
            {
                SpecialPoints++;
            }
        }
        if (TileElement == 2)              //green
        {

            if (Element == 1)            //blue
            {
                SpecialPoints++;
            }
           
            if (Element == 5)            //gray
            {
                SpecialPoints++;
            }
        }
        if (TileElement == 3)              //yellow
        {

            
            if (Element == 1)            //blue
            {
                SpecialPoints++;
            }

            if (Element == 6)            //white
            {
                SpecialPoints++;
            }
        }
        if (TileElement == 4)              //midnight blue
        {

            if (Element == 2)            //green
            {
                SpecialPoints++;
            }
            
            if (Element == 4)            //midnight blue
            {
                SpecialPoints++;
            }
        }
        if (TileElement == 5)              //gray
        {

            if (Element == 0)            //red
            {
                SpecialPoints++;
            }
           
            if (Element == 3)            //yellow
            {
                SpecialPoints++;
            }
        }
        if (TileElement == 6)              //white
        {

            if (Element == 5)            //gray
            {
                SpecialPoints++;

            }
        }
        
    }

    /// <summary>
    /// Sends the whole TotalPoints; the manager adds it to the current player's score and then
    /// switches the turn.
    /// </summary>
    void AddPointsToScore()
    {
        manager.AddPoints(TotalPoints);
    }

}
