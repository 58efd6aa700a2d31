/*
 * Drives one draggable tile. Hovering lifts it and plays a sound, and dragging makes it follow the
 * area under the cursor with a guide preview. Releasing over an empty object named "Area" places
 * it there, passes its Element to that area's TileLogic and sets GM.LockPlayer. LateUpdate eases
 * position and rotation each frame toward StartPos or ToMoveTo, depending on placed, dragging and
 * hovering state. OnPlaceTile runs a timed sequence that places the tile without mouse input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tile : MonoBehaviour
{
    public TileGameManager GM;
    public int Element;
    public bool IsDragging;
    public bool IsPlaced = false;
    public bool IsHovering = false;
    public bool HasSelected;
    public Vector3 StartPos;
    public Vector3 ToMoveTo;
    public Quaternion ToRotateTo;
    public float smoothTime;
    public LayerMask CurrentmaskLayer;
    public LayerMask IgnoremaskLayer;
    AudioSource Audio;
    public ParticleSystem PS;
    public float ConstantPitch;
    public bool isTileLocked;
    public GameObject GuideTile;
    void Start()
    {
        Audio = GetComponent<AudioSource>();
    }

    private void OnMouseOver() {

        // Sound plays only when a hover begins, since OnMouseOver fires every frame while
        // IsHovering stays true.
        if (!IsHovering && !IsPlaced && !Audio.isPlaying){
            Audio.pitch = ConstantPitch;
            Audio.Play();
        }

        IsHovering = true;
    }

    private void OnMouseExit() {
        IsHovering = false;
        if (!IsPlaced && !Audio.isPlaying){
            Audio.pitch = 0.8f;
            Audio.Play();
        }
    }

    void OnMouseDown(){  
        // The collider stays off while dragging so the mouse raycasts pass through the tile and
        // hit the area beneath.
        if (!GM.LockPlayer && !isTileLocked){
            IsDragging = true;
            GetComponent<BoxCollider>().enabled = false;
            Camera.main.GetComponent<FocusLevelCamera>().AddNonPlayerTargets(gameObject);
            // Log base 2 of a single-bit mask gives its layer index, e.g. a mask value of 256
            // gives layer 8.
            gameObject.layer = (int)Mathf.Log(IgnoremaskLayer.value, 2);
            IsHovering = false;
            }
    }

    void OnMouseDrag(){
        if (!GM.LockPlayer && !isTileLocked)
        {
            GetComponent<BoxCollider>().enabled = false;
            IsDragging = true;

            IsHovering = false;
        }
    }

    void OnMouseUp(){

        // Placement needs a raycast hit on an Area whose TileLogic has nothing placed. A locked
        // tile dropped there shakes the camera instead, and any other release lets the tile ease
        // back to StartPos.
        if (IsDragging && !IsPlaced){

            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)){
                if (hit.collider.name == "Area" &&hit.collider.GetComponent<TileLogic>().HasPlaced == false){

                    if (!isTileLocked)
                    {
                        StartPos = hit.transform.position;
                        ToRotateTo = hit.transform.rotation;
                        hit.collider.GetComponent<TileLogic>().PlacedTile = this;
                        hit.collider.GetComponent<TileLogic>().OnPlacedTile(Element);
                        transform.SetParent(hit.transform);
                        IsPlaced = true;
                        GM.LockPlayer = true;
                        GM.AvalableTiles.Remove(hit.collider.gameObject);
                        // Placement plays 0.3 below the hover pitch, e.g. 1.0 becomes 0.7.
                        Audio.pitch = ConstantPitch - 0.3f;
                        Audio.Play();
                    }
                    else
                    {
                        Camera.main.GetComponent<SimpleCameraShake>().ShakeCaller(0.5f, 2f);
                    }

                    
                }
            }
            
            // The collider, camera target and layer are restored on every release, placed or not.
            GetComponent<BoxCollider>().enabled = true;
            Camera.main.GetComponent<FocusLevelCamera>().RemoveTarget(this.gameObject);
            gameObject.layer = (int)Mathf.Log(CurrentmaskLayer.value, 2);
            }
            
            IsDragging = false;
            IsHovering = false;
    }

    void LateUpdate()
    {
        RaycastHit hit;

        if (!IsPlaced){
            if (!IsDragging){
                if (!IsHovering){
                    // Slerp by smoothTime*deltaTime covers a fraction of the remaining gap each
                    // frame, so the motion slows near the target; smoothTime 10 at 60 fps covers
                    // about a sixth per frame.
                    transform.position = Vector3.Slerp(transform.position, StartPos, smoothTime * Time.deltaTime);
                }
                else{
                    transform.position = Vector3.Slerp(transform.position, StartPos + new Vector3(0,0.1f,0), smoothTime * Time.deltaTime);
                }
            }
            else{

                 GetComponent<BoxCollider>().enabled = false;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)){
                    if (hit.collider.name == "Area"){
                            ToMoveTo = hit.collider.gameObject.transform.position;
                            ToRotateTo = hit.transform.rotation;
                            GuideTile.SetActive(true);
                            GuideTile.transform.position = ToMoveTo;
                            GuideTile.transform.rotation = ToRotateTo;
                            // The light shows 0.5 over an area and 0 elsewhere, where the target
                            // falls back to 0.5 above the camera's PlayerPoint.
                            GetComponent<Light>().intensity = 0.5f;
                    }else{
                        GuideTile.SetActive(false);
                        ToMoveTo = Camera.main.GetComponent<FocusLevelCamera>().PlayerPoint.transform.position + new Vector3(0,0.5f,0);
                        GetComponent<Light>().intensity = 0f;
                    }

                    transform.position = Vector3.Slerp(transform.position, ToMoveTo + new Vector3(0,0.7f,0), smoothTime * 0.25f * Time.deltaTime);
                    transform.rotation = Quaternion.Slerp(transform.rotation, ToRotateTo, smoothTime * 1.1f * Time.deltaTime);
                }
                // This move runs even when the raycast misses, toward the last ToMoveTo; on a hit,
                // position eases twice in the same frame.
                transform.position = Vector3.Slerp(transform.position, ToMoveTo + new Vector3(0,0.7f,0), smoothTime * 0.25f * Time.deltaTime);
            }
        }else{

                transform.position = Vector3.Slerp(transform.position, StartPos, smoothTime * 0.1f * Time.deltaTime);
                transform.rotation = Quaternion.Slerp(transform.rotation, ToRotateTo, smoothTime * 0.6f * Time.deltaTime);
                // The light equals the distance still left to StartPos, so it fades to 0 as the
                // tile settles.
                float distance = Vector3.Distance(transform.position, StartPos);
                GuideTile.SetActive(false);
                GetComponent<Light>().intensity = distance;
        }
    }

    public void OnPlaceTile(GameObject Area){
        StartCoroutine(OnPlaceTileSequence(Area));
    }

    IEnumerator OnPlaceTileSequence(GameObject Area){

        // Lift by 0.1, then after 1 s head for the player point, then after another 1 s hover 0.5
        // above the area while the guide shows for 0.25 s, then settle and place.
        StartPos += new Vector3(0,0.1f,0);
        yield return new WaitForSeconds(1f);

        StartPos = Camera.main.GetComponent<FocusLevelCamera>().PlayerPoint.transform.position + new Vector3(0,0.5f,0);
        yield return new WaitForSeconds(1f);

        StartPos = Area.transform.position + new Vector3(0,0.5f,0);
        GuideTile.SetActive(true);
        GuideTile.transform.position = ToMoveTo;
        GuideTile.transform.rotation = ToRotateTo;
        GetComponent<Light>().intensity = 0.5f;
        yield return new WaitForSeconds(0.25f);
        GuideTile.SetActive(false);

         StartPos = Area.transform.position;
            ToRotateTo = Area.transform.rotation;
            // Same placement as a mouse drop, except that HasPlaced is not checked and the area
            // stays in GM.AvalableTiles.
            Area.GetComponent<TileLogic>().PlacedTile = this;
            Area.GetComponent<TileLogic>().OnPlacedTile(Element);
            transform.SetParent(Area.transform);
            IsPlaced = true;
            GM.LockPlayer = true;
            Audio.pitch = ConstantPitch - 0.3f;
            Audio.Play();
    }

        public void SetStartPos(Vector3 pos){
            StartPos = pos;
        }
}
