/*
 * Runs a two-hand tile-placing match. A mode is stored by SetGameMode, and changestate(0) shuffles
 * and deals the stored tiles into two hands. Play then alternates between the two turn states
 * until no open board area is left when points arrive, and the higher score wins. Each board area
 * reports its points through AddPoints, which credits whoever's turn CurrentState names and flips
 * the turn. In every mode except PVP, entering player 2's turn runs the computer move at once: it
 * picks a hand tile into PlaceTile and an open area from AvalableTiles, then removes both from
 * their lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TileGameManager : MonoBehaviour
{
    /// <summary>
    /// Values match the integers passed to changestate and kept in CurrentState: 0 deals the hands,
    /// 1 and 2 are the turns, 3 to 5 are the results and 6 shows the elements panel.
    /// </summary>
    private enum GameState 
    {
        Drawstage = 0,
        P1Turn = 1,
        P2Turn = 2,
        P1Win = 3,
        P1Lose = 4,
        Draw = 5,
        ElementHelper = 6
    }

    
    /// <summary>
    /// Values match the integer given to SetGameMode and kept in CurrentGameMode; every value other
    /// than 0 hands player 2's turn to AiMove, and 4 also scripts some of those moves.
    /// </summary>
    private enum GameMode
    {
        PVP = 0,
        PVE_Easy=1,
        PVE_Medium=2,
        PVE_Hard=3,
        Tutorial=4
    }

    #region/* Gameobjects */
    /// <summary>
    /// Full tile set that DrawInteraction deals: the first seven go to player 1 and the rest to
    /// player 2, so P2Hand needs at least Count minus 7 slot children.
    /// </summary>
    [SerializeField]
    private List<GameObject> StoreTiles=new List<GameObject>();
    [SerializeField]
    private List<GameObject> P1Tiles=new List<GameObject>();
    /// <summary>
    /// Player 2's hand; AiMove picks from it and AiAction removes the placed tile, so its Count
    /// also drives the tutorial script.
    /// </summary>
    [SerializeField]
    private List<GameObject> P2Tiles=new List<GameObject>();

    public GameObject P1Hand, P2Hand;
    public GameObject P1TurnVisual, P2TurnVisual;
    #endregion

    /// <summary>
    /// Reset to 13 at each deal and lowered by one per scored placement in AddPoints.
    /// </summary>
    public int tilesLeft;
    public int Player1Score, Player2Score;
    public bool LockPlayer;
    public TutorialManager TM;
    /// <summary>
    /// Set by AiCalculateTypeAdvantage to 1 when PlaceTile's element beats the neighbour element
    /// just checked, otherwise 0.
    /// </summary>
    private int CheckTypeAmount;
    public int Amount;
    private int RandomIndex;
    /// <summary>
    /// Reset to the player 2 hand size before each rule-based computer move and lowered once per
    /// SelectHand call; CheckTilesAround compares it with Count minus 1.
    /// </summary>
    private int LoopCounter;
    public int CurrentState;
    public int CurrentGameMode;
    /// <summary>
    /// Hand tile the computer move will place; set by SelectHand, TutorialCheckTile or the
    /// easy-mode loop before AiAction or OnPlaceTile uses it.
    /// </summary>
    private GameObject PlaceTile;
    /// <summary>
    /// Board areas still open; each needs a TileLogic component, and the match is resolved when
    /// this list is empty as points arrive.
    /// </summary>
    public List<GameObject> AvalableTiles;
    public Vector3 StartPos;
    public Quaternion StartRostation;
    public GameObject ElementalGems;
    #region /* UI */
    //Draw UI
    public GameObject DrawPhaseUI;
    public GameObject P1TurnUI, P2TurnUI;
    public GameObject OverlayUI, WinUI, LooseUI, DrawUI;
    public GameObject MainMenuUI,ElementsUI;

    public TMP_Text P1Text,P2Text;
    #endregion
    void Start()
    {
        // Only the menu is shown at start; nothing is dealt until changestate(0) is called.
        MainMenuUI.SetActive(true);
    }
    public void SetGameMode(int ModeValue)
    {
        
            CurrentGameMode = ModeValue;
    }

    /// <summary>
    /// Switches UI, hand locks and follow-up actions for the given state value; each block tests a
    /// single value, so one block runs and values outside 0 to 6 change nothing.
    /// </summary>
    public void changestate(int State)
    {
        

        if (State == (int)GameState.Drawstage)
        {
            tilesLeft = 13;
            CurrentState = State;
            Debug.Log("Drawstage "+CurrentState.ToString());
            // Input stays locked while tiles are dealt; DrawInteraction ends by moving to player
            // 1's turn.
            LockPlayer = true;
            
            DrawPhaseUI.SetActive(true);
            
            if (CurrentGameMode == (int)GameMode.Tutorial)
            {
                MainMenuUI.SetActive(false);
            }
            
            

            P1TurnUI.SetActive(false);
            P2TurnUI.SetActive(false);
            OverlayUI.SetActive(false);
            WinUI.SetActive(false);
            LooseUI.SetActive(false);
            DrawUI.SetActive(false);
            
            P1TurnVisual.SetActive(false);
            P2TurnVisual.SetActive(false);
            // Dealing runs as a coroutine, so this call returns before any tile has moved.
            drawstage();
        }

        if (State == (int)GameState.P1Turn)
        {
            CurrentState = (int)GameState.P1Turn;
            Debug.Log("Player 1 Turn " + CurrentState.ToString());
            LockPlayer = false;

            DrawPhaseUI.SetActive(false);

            P1TurnUI.SetActive(true);
            P2TurnUI.SetActive(false);
            OverlayUI.SetActive(true);
            WinUI.SetActive(false);
            LooseUI.SetActive(false);
            DrawUI.SetActive(false);

            P1TurnVisual.SetActive(true);
            P2TurnVisual.SetActive(false);

            P1Text.text = Player1Score.ToString();
            P2Text.text = Player2Score.ToString();

            // Unlocks player 1's hand and locks player 2's; the next block sets the same locks for
            // the computer modes.
            if (CurrentGameMode == (int)GameMode.PVP) 
            {
                foreach (GameObject Tiles in P1Tiles)
                {
                    Tiles.GetComponent<Tile>().isTileLocked = false;
                }
                foreach (GameObject Tiles in P2Tiles)
                {
                    Tiles.GetComponent<Tile>().isTileLocked = true;
                }
            }

            if (CurrentGameMode != (int)GameMode.PVP&&CurrentGameMode!= (int)GameMode.Tutorial)
            {
                foreach (GameObject Tiles in P1Tiles)
                {
                    Tiles.GetComponent<Tile>().isTileLocked = false;
                }
                foreach (GameObject Tiles in P2Tiles)
                {
                    Tiles.GetComponent<Tile>().isTileLocked = true;
                }
            }
            // In the tutorial, the hand keeps the locks the deal gave it until 11 or fewer areas
            // stay open; at exactly 10 open areas the tutorial manager moves to step 6.
            if (CurrentGameMode == (int)GameMode.Tutorial)
            {
                if (AvalableTiles.Count <= 11)
                {
                    foreach (GameObject Tiles in P1Tiles)
                    {
                        Tiles.GetComponent<Tile>().isTileLocked = false;
                    }
                    foreach (GameObject Tiles in P2Tiles)
                    {
                        Tiles.GetComponent<Tile>().isTileLocked = true;
                    }
                }
                if(AvalableTiles.Count == 10)
                {
                    TM.ChangeState(6);
                    
                }
            }

        }

        if (State == (int)GameState.P2Turn)
        {
            CurrentState = (int)GameState.P2Turn;

            DrawPhaseUI.SetActive(false);

            P1TurnUI.SetActive(false);
            P2TurnUI.SetActive(true);
            OverlayUI.SetActive(true);
            WinUI.SetActive(false);
            LooseUI.SetActive(false);
            DrawUI.SetActive(false);
            Debug.Log("Player 2 Turn" + CurrentState.ToString());
            LockPlayer = false;

            P1TurnVisual.SetActive(false);
            P2TurnVisual.SetActive(true);

            P1Text.text = Player1Score.ToString();
            P2Text.text = Player2Score.ToString();

            if (CurrentGameMode == (int)GameMode.PVP)
            {
                foreach (GameObject Tiles in P1Tiles)
                {
                    Tiles.GetComponent<Tile>().isTileLocked = true;
                }
                foreach (GameObject Tiles in P2Tiles)
                {
                    Tiles.GetComponent<Tile>().isTileLocked = false;
                }
            } 
            // Every non-PVP mode, tutorial included, locks both hands and runs the computer move
            // inside this call, so its placement starts before changestate returns.
            if(CurrentGameMode != (int)GameMode.PVP)
            {
                foreach (GameObject Tiles in P1Tiles)
                {
                    Tiles.GetComponent<Tile>().isTileLocked = true;
                }
                foreach (GameObject Tiles in P2Tiles)
                {
                    Tiles.GetComponent<Tile>().isTileLocked = true;
                }
                AiMove();
            }

        }

        // The result states lock input and show only their own panel; WinCondition picks which one
        // is entered.
        if (State == (int)GameState.P1Win)
        {
            CurrentState = State;
            DrawPhaseUI.SetActive(false);
            P1TurnUI.SetActive(false);
            P2TurnUI.SetActive(false);
            OverlayUI.SetActive(false);
            WinUI.SetActive(true);
            LooseUI.SetActive(false);
            DrawUI.SetActive(false);
            Debug.Log("Player 1 Win");
            LockPlayer = true;
        }

        if (State == (int)GameState.P1Lose)
        {
            CurrentState = State;
            DrawPhaseUI.SetActive(false);
            P1TurnUI.SetActive(false);
            P2TurnUI.SetActive(false);
            OverlayUI.SetActive(false);
            WinUI.SetActive(false);
            LooseUI.SetActive(true);
            DrawUI.SetActive(false);
            Debug.Log("Player 1 Lose");
            LockPlayer = true;
        }

        if (State == (int)GameState.Draw)
        {
            CurrentState = State;
            DrawPhaseUI.SetActive(false);
            P1TurnUI.SetActive(false);
            P2TurnUI.SetActive(false);
            OverlayUI.SetActive(false);
            WinUI.SetActive(false);
            LooseUI.SetActive(false);
            DrawUI.SetActive(true);
            Debug.Log("Draw");
            LockPlayer = true;
        }
        // This is the only state that turns ElementsUI on, and no state in this class turns it
        // off.
        if (State == (int)GameState.ElementHelper)
        {
            CurrentState = State;
            DrawPhaseUI.SetActive(false);
            P1TurnUI.SetActive(false);
            P2TurnUI.SetActive(false);
            OverlayUI.SetActive(false);
            WinUI.SetActive(false);
            LooseUI.SetActive(false);
            DrawUI.SetActive(false);
            ElementsUI.SetActive(true);
            Debug.Log("ElementsUI");
            LockPlayer = true;
        }

    }

    void drawstage()
    {
        StartCoroutine(DrawInteraction());
    }
    /// <summary>
    /// Picks a hand tile and an open area for player 2 by mode; medium and hard run the same steps,
    /// and the tutorial scripts the seven- and six-tile moves, playing by rule only once the hand
    /// is down to five.
    /// </summary>
    void AiMove()
    {
        if (CurrentGameMode == (int)GameMode.PVE_Easy)
        {
            int ItemsLeft = P2Tiles.Count;
            RandomIndex = Random.RandomRange(0, P2Tiles.Count - 1);

            // There is no break, so PlaceTile ends as the last match, the tile at index Count
            // minus 1 minus RandomIndex: with 7 tiles and RandomIndex 2, assignments stop once
            // ItemsLeft drops below 2, leaving index 4.
            foreach (GameObject Target in P2Tiles)
            {
                ItemsLeft--;
                if (RandomIndex - ItemsLeft <= 0)
                {

                    PlaceTile = Target;
                    Debug.Log("Placed Tile name " + PlaceTile.name);
                }
            }
            ItemsLeft = AvalableTiles.Count - 1;
            RandomIndex = Random.RandomRange(0, AvalableTiles.Count - 1);

            // Counts down from the last index, so the area taken is at index Count minus 1 minus
            // RandomIndex; with 10 areas and RandomIndex 3 that is index 6.
            foreach (GameObject TileToPlace in AvalableTiles)
            {
                Debug.Log(TileToPlace.name + " number selected on logic tile = " + RandomIndex);
                if (RandomIndex == ItemsLeft)
                {
                    PlaceTile.GetComponent<Tile>().OnPlaceTile(TileToPlace);
                    Debug.Log("onPlaceTile " + PlaceTile.name);
                    P2Tiles.Remove(PlaceTile);
                    AvalableTiles.Remove(TileToPlace);
                    // The break is required because the list was just changed, and continuing the
                    // foreach would throw on its next step.
                    break;
                }
                ItemsLeft--;
            }
        }
        if (CurrentGameMode == (int)GameMode.PVE_Medium)
        {
            // CheckTypeAmount and LoopCounter must be reset first: SelectHand lowers LoopCounter
            // and CheckTilesAround compares against it.
            CheckTypeAmount = 0;
            LoopCounter = P2Tiles.Count;
            SelectHand();
            CheckTilesAround();
        }
        if (CurrentGameMode == (int)GameMode.PVE_Hard)
        {
            CheckTypeAmount = 0;
            LoopCounter = P2Tiles.Count;
            SelectHand();
            CheckTilesAround();
        }
        if (CurrentGameMode == (int)GameMode.Tutorial)
        {
            if (P2Tiles.Count <= 5)
            {
                CheckTypeAmount = 0;
                LoopCounter = P2Tiles.Count;
                SelectHand();
                CheckTilesAround();
            }
            
            // Scripted tutorial moves: with seven tiles the computer plays an element 0 tile, and
            // with six an element 2 tile, each on the first open area touching an area that
            // already holds an element.
            if(P2Tiles.Count == 7)
            {
                TM.ChangeState(5);
                TutorialCheckTile(0);
            }
            else if (P2Tiles.Count == 6)
            {
                TM.ChangeState(6);
                TutorialCheckTile(2);
            }
        }
    }
    /// <summary>
    /// Outside the tutorial, StoreTiles is shuffled in place with a Fisher–Yates pass, so the
    /// tutorial always deals in inspector order; tiles are then dealt one every 0.2 seconds.
    /// </summary>
    IEnumerator DrawInteraction()
    {
        if (CurrentGameMode != (int)GameMode.Tutorial)
        {
            int n = StoreTiles.Count;


            while (n > 1)
            {
                n--;
                // k runs over 0 to n inclusive because the int overload of Random.Range excludes
                // its upper bound, so each position from the end gets a uniform pick among tiles
                // not yet fixed.
                int k = Random.Range(0, n + 1);
                GameObject value = StoreTiles[k];
                StoreTiles[k] = StoreTiles[n];
                StoreTiles[n] = value;
            }
        }
        yield return new WaitForSeconds(0.5f);
        
                Amount = 0;
                foreach (GameObject Target in StoreTiles)
                {
                    yield return new WaitForSeconds(0.2f);
                    // Slots follow deal order: Amount 0 to 6 fills P1Hand children 0 to 6, and
                    // from 7 on the tile fills P2Hand child Amount minus 7, so the eighth tile
                    // goes to P2Hand child 0.
                    if (Amount < 7)
                    {
                        P1Tiles.Add(Target);
                        Target.transform.SetParent(P1Hand.transform.GetChild(Amount));
                        
                        if (CurrentGameMode == (int)GameMode.Tutorial)
                        {
                            // Tutorial tiles are dealt unlocked; in other modes player 1's hand
                            // stays locked until changestate(1) unlocks it.
                            Target.GetComponent<Tile>().isTileLocked=false;
                        }
                        else
                        {
                            Target.GetComponent<Tile>().isTileLocked = true;
                        }
                        // The recorded start position is the slot itself, while the tile is placed
                        // 4 units above it.
                        Target.GetComponent<Tile>().SetStartPos(P1Hand.transform.GetChild(Amount).transform.position);
                        Target.transform.position = P1Hand.transform.GetChild(Amount).transform.position + new Vector3(0, 4, 0);
                        Target.transform.rotation = P1Hand.transform.GetChild(Amount).transform.rotation;
                        Target.transform.localScale = new Vector3(1, 1, 1);

                    }
                    else
                    {

                        if(CurrentGameMode !=(int)GameMode.PVP)
                        {
                            Target.transform.Rotate(0, 180, 0);
                        }
                        
                        P2Tiles.Add(Target);
                        Target.transform.SetParent(P2Hand.transform.GetChild(Amount - 7));
                        
                        Target.GetComponent<Tile>().isTileLocked = true;
                    Target.GetComponent<Tile>().SetStartPos(P2Hand.transform.GetChild(Amount - 7).transform.position);
                    Target.transform.position = P2Hand.transform.GetChild(Amount - 7).transform.position + new Vector3(0, 4, 0);
                    Target.transform.rotation = P2Hand.transform.GetChild(Amount - 7).transform.rotation;
                    
                        // The rotation was just reset to the slot's, so this turns player 2's
                        // tiles 180 degrees about Y in every mode but PVP.
                        if (CurrentGameMode !=(int)GameMode.PVP)
                        {
                            Target.transform.Rotate(0, 180, 0);
                        }
                        Target.transform.localScale = new Vector3(1, 1, 1);

                    }
                    Amount++;
                    // Each tile gets a reference to this manager and a random pitch from 1 to 1.2,
                    // and the deal sound replays per tile at a pitch from 0.7 to 1.2.
                    Target.GetComponent<Tile>().GM = this;

                    Target.GetComponent<Tile>().ConstantPitch = Random.Range(1f, 1.2f);
                    GetComponent<AudioSource>().pitch = Random.Range(0.7f, 1.2f);
                    GetComponent<AudioSource>().Play();
                }
                
                // Entering player 1's turn ends the deal, and this happens only after the last
                // tile's 0.2-second wait.
                changestate((int)GameState.P1Turn);

                CurrentState = (int)GameState.P1Turn;
            
        
    }


    /// <summary>
    /// Waits 2 seconds, then three exclusive comparisons pick the result from player 1's side;
    /// scores of 5 to 7 mean player 1 loses.
    /// </summary>
    IEnumerator WinCondition()
    {
        yield return new WaitForSeconds(2);
        if (Player1Score < Player2Score)
        {
            changestate((int)GameState.P1Lose);
        }
        if (Player1Score > Player2Score)
        {
            changestate((int)GameState.P1Win);
        }
        if (Player1Score == Player2Score)
        {
            changestate((int)GameState.Draw);
        }
    }
    /// <summary>
    /// Credits the points to whoever's turn CurrentState names, then switches turn; the score is
    /// added first so the new state's score text already shows it.
    /// </summary>
    public void AddPoints(int Points)
    {
        if (CurrentState == (int)GameState.P1Turn)
        {
            // Any negative result shakes the main camera, which must carry a SimpleCameraShake
            // component.
            if (Points <= -1)
            {
                Camera.main.GetComponent<SimpleCameraShake>().ShakeCaller(0.2f, 0.5f);

            }
            
            Player1Score += Points;
          
            // When player 1 scores in a computer mode, this call already runs the computer's
            // placement before tilesLeft is lowered and the empty-board check below runs.
            changestate((int)GameState.P2Turn);
            tilesLeft--;
            // The match is resolved only when no open area is left in AvalableTiles at the moment
            // points arrive.
            if (AvalableTiles.Count == 0)
            {
                StartCoroutine(WinCondition());
            }
        }
        else if (CurrentState == (int)GameState.P2Turn)
        {
            if (Points <= -1)
            {
                Camera.main.GetComponent<SimpleCameraShake>().ShakeCaller(0.2f, 0.5f);
              
            }
            Player2Score += Points;
            
            changestate((int)GameState.P1Turn);
            tilesLeft--;
            if (AvalableTiles.Count == 0)
            {
                StartCoroutine(WinCondition());
            }
        }
    }
    /// <summary>
    /// Chooses PlaceTile from player 2's hand for the medium, hard and late tutorial moves, and
    /// lowers LoopCounter to record one more selection.
    /// </summary>
    void SelectHand()
    {
        
                LoopCounter--;
                int ItemsLeft = P2Tiles.Count;
                RandomIndex = Random.RandomRange(0, P2Tiles.Count - 1);

                foreach (GameObject Target in P2Tiles)
                {
                    ItemsLeft--;
                    if (RandomIndex - ItemsLeft <= 0)
                    {

                        PlaceTile = Target;
                        Debug.Log("Placed Tile name " + PlaceTile.name);
                    break;
                    }
                }      
    }

    /// <summary>
    /// Scans open areas in list order and places PlaceTile on the first one next to a filled area
    /// whose element it beats. It returns right after AiAction, because that call removes from the
    /// list being enumerated.
    /// </summary>
    void CheckTilesAround()
    {
        int ItemsLeft = AvalableTiles.Count;
        foreach (GameObject TileToPlace in AvalableTiles)
        {
            ItemsLeft--;
            
            foreach (GameObject CurrTarget in TileToPlace.GetComponent<TileLogic>().SurroundingTileAreas)
            {
                if (CurrTarget.GetComponent<TileLogic>().TileElement != -1)
                {
                    int Element = CurrTarget.GetComponent<TileLogic>().TileElement;
                    AiCalculateTypeAdvantage(Element);
                    Debug.Log("surrounding Tiles "+ CurrTarget.name+" and element "+Element);
                    
                    if (CheckTypeAmount > 0)
                    {
                        AiAction(TileToPlace);
                        LoopCounter = P2Tiles.Count;

                        return;
                    }
                    else
                    {
                        CheckTypeAmount = 0;
                        
                    }
                    

                }
            }
            // On the last open area with no advantage found, LoopCounter equals Count minus 1
            // after AiMove's reset and a single SelectHand call, so the tile is placed here;
            // otherwise a new hand tile is chosen.
            if (ItemsLeft == 0)
            {
                if (LoopCounter == P2Tiles.Count-1)
                {
                    LoopCounter = P2Tiles.Count;
                    AiAction(TileToPlace);
                    return;
                }
                SelectHand();

                
            }


        }
    }

    /// <summary>
    /// Takes the last hand tile of the given element as PlaceTile, then places it on the first open
    /// area that touches an area already holding an element; if no such area exists, nothing is
    /// placed.
    /// </summary>
    void TutorialCheckTile(int ElementToChose)
    {
        foreach (GameObject tile in P2Tiles)
        {

            if(tile.GetComponent<Tile>().Element== ElementToChose)
            {
                PlaceTile = tile;
            }
        }
        foreach (GameObject TileToPlace in AvalableTiles)
        {
           
            foreach (GameObject CurrTarget in TileToPlace.GetComponent<TileLogic>().SurroundingTileAreas)
            {
                if (CurrTarget.GetComponent<TileLogic>().TileElement != -1)
                {
                    AiAction(TileToPlace);
                    return;

                    
                }
            }
           


        }
    }

    /// <summary>
    /// Each branch tests distinct values, so the result is 0 or 1, and the pairs are the ones that
    /// raise comboCounter in TileLogic.CalculateTypeAdvantage: red (0) against green (2) gives 1,
    /// red against blue (1) gives 0.
    /// </summary>
    void AiCalculateTypeAdvantage(int Element)
    {
        int PlaceTileElement = PlaceTile.GetComponent<Tile>().Element;
        int Amount = 0;
        if (PlaceTileElement == 0)          //red
        {
            if (Element == 2)       //green
            {
                Amount++;
            }
            if (Element == 4)       //midnightblue
            {
                Amount++;
            }
        }
        if (PlaceTileElement == 1)          //blue
        {
            if (Element == 0)       //red
            {
                Amount++;
            }
            if (Element == 4)       //midnightblue
            {
                Amount++;
            }
            if (Element == 5)       //gray
            {
                Amount++;
            }
        }
        if (PlaceTileElement == 2)          //green
        {
            if (Element == 1)       //blue
            {
                Amount++;
            }
            if (Element == 5)       //gray
            {
                Amount++;
            }

        }
        if (PlaceTileElement == 3)          //yellow
        {
            if (Element == 1)       //blue
            {
                Amount++;
            }
            if (Element == 6)       //white
            {
                Amount++;
            }
        }
        if (PlaceTileElement == 4)          //midnightblue
        {
            if (Element == 2)       //green
            {
                Amount++;
            }
            if (Element == 4)       //midnightblue
            {
                Amount++;
            }
        }
        if (PlaceTileElement == 5)          //gray
        {
            if (Element == 0)       //red
            {
                Amount++;
            }
            if (Element == 3)       //yellow
            {
                Amount++;
            }
        }
        if (PlaceTileElement == 6)          //white
        {
            if (Element == 5)       //gray
            {
                Amount++;
            }
        }

        CheckTypeAmount = Amount;

    }

    /// <summary>
    /// Places the chosen tile through its OnPlaceTile and drops both the tile and the area from
    /// their lists; emptying AvalableTiles is what lets AddPoints end the match.
    /// </summary>
    void AiAction(GameObject CurrTile)
    {
        
        PlaceTile.GetComponent<Tile>().OnPlaceTile(CurrTile);
        Debug.Log("onPlaceTile " + PlaceTile.name);
        P2Tiles.Remove(PlaceTile);
        AvalableTiles.Remove(CurrTile);
    }

    public void RestartGame()
    {
        // Reloads the scene at build index 0, which resets all state held here.
        SceneManager.LoadSceneAsync(0);
    }

    void ElemetHelper()
    {
        StartCoroutine(ElementHelperInteraction());
    }
    /// <summary>
    /// Moves this object once, 20 percent of the way to a point 1 unit up (a 0.2-unit step), then
    /// waits 0.5 seconds; the condition holds whenever the offset is nonzero.
    /// </summary>
    IEnumerator ElementHelperInteraction()
    {
        Vector3 targetPosition = transform.position+new Vector3(0, 1, 0);
        if (targetPosition != transform.position)
        {

            transform.position = Vector3.Lerp(transform.position, targetPosition, 0.2f);

        }
        yield return new WaitForSeconds(0.5f);
    }
}
