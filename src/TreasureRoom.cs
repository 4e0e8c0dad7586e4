/*
 * Loads saved treasure objects into this room on Start and saves them all again on OnDestroy.
 * Treasures flagged as new are moved to a spawn point and play an arrival animation. Update lets
 * the player drag a treasure with one finger or the mouse. With two fingers, the player drags,
 * pinch-scales and twist-rotates it. The chosen object and its grab offset are shared between the
 * selection and move helpers. Each object is saved when its gesture ends.
 */
using UnityEngine;

public class TreasureRoom : PelnozoMonoBehaviour {
    
    public CharacterAsset newTreasureAsset;
    public GameObject newSpawnLocation;

    /// <summary>
    /// Filled by CaptureSelectionPositionInfo and read by MoveObject. They hold the selected
    /// object's screen depth and the gap between its position and the touch point in the world.
    /// </summary>
    private Vector3 screenPoint;
    private Vector3 offset;
    private GameObject selectedObject;

    private Vector2 lastTouch1Pos;
    private Vector2 lastTouch2Pos;

    protected override void Start () {
        LoadAllTreasure();
    }

	private void OnDestroy () {
	    StoreAllTreasure();
	}

    /// <summary>
    /// Chooses a random candidate from all treasure names and builds a treasure from it. It then
    /// resets the treasure's local position and stores it with storeGlobal set to true.
    /// </summary>
    public static GameObject GrantAwardObject () {
        Candidate candidate = CandidateManager.Instance.GetRandomCandidate(TreasureDao.Instance.GetAllTreasureNames());
        GameObject go = TreasureDao.Instance.CreateTreasure(candidate);
        go.transform.localPosition = Vector3.zero;
        TreasureDao.Instance.StoreTreasure(go, storeGlobal:true);
        return go;
    }

    /// <summary>
    /// Each loaded treasure becomes a child of the room, which lets StoreAllTreasure find it later.
    /// Treasures flagged as new are also placed at the spawn location, stored again and animated.
    /// </summary>
    private void LoadAllTreasure() {
        foreach (GameObject go in TreasureDao.Instance.LoadAllTreasure()) {
            go.transform.parent = this.transform;
            if (go.GetComponent<Treasure>().newTreasure) {
                go.transform.position = newSpawnLocation.transform.position;
                TreasureDao.Instance.StoreTreasure(go, storeGlobal:false);
                Play(newTreasureAsset, go);
            }
        }
    }

    private void StoreAllTreasure() {
        foreach (Treasure treasure in this.transform.GetComponentsInChildren<Treasure>()) {
            TreasureDao.Instance.StoreTreasure(treasure.gameObject, storeGlobal:false);
        }
    }

    /// <summary>
    /// The offset keeps the grabbed point under the finger while dragging. Without it, the object's
    /// centre would jump to the touch point.
    /// </summary>
    private void CaptureSelectionPositionInfo (GameObject selection, Vector2 position) {
        screenPoint = Camera.main.WorldToScreenPoint(selection.transform.position);
        offset = selection.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, Camera.main.WorldToScreenPoint(selection.transform.position).z));
    }

    /// <summary>
    /// Projects the screen point at the depth recorded on selection, so the object keeps its
    /// distance from the camera while moving.
    /// </summary>
    private void MoveObject (GameObject selection, Vector2 position) {
        Vector3 curScreenPoint = new Vector3(position.x, position.y, screenPoint.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
           
        Vector3 newPos = curPosition + offset;
        if (newPos - selection.transform.position != Vector3.zero) {
            selection.transform.position = newPos;
        }
    }

    /// <summary>
    /// Touch input is checked first. The mouse branch runs only when no fingers are down.
    /// </summary>
    protected override void Update () {
        if (Input.touchCount == 1) {
            if (Input.touches[0].phase == TouchPhase.Began) {
                selectedObject = SelectGameObject(Input.touches[0].position);
            } else if (Input.touches[0].phase == TouchPhase.Moved) {
                if (selectedObject != null) {
                    MoveObject(selectedObject, Input.touches[0].position);
                }
            } else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled) {
                TreasureDao.Instance.StoreTreasure(selectedObject, storeGlobal:false);
                selectedObject = null;
            }
        } else if (Input.touchCount == 2) {
            // A second finger landing picks again, using the midpoint of the two fingers.
            if (Input.touches[0].phase == TouchPhase.Began || Input.touches[1].phase == TouchPhase.Began) {
                selectedObject = SelectGameObject(Input.touches[0].position, Input.touches[1].position);
            } else if ((Input.touches[0].phase == TouchPhase.Moved || Input.touches[1].phase == TouchPhase.Moved) && selectedObject != null) {
                Vector2 touch1Pos    = Input.touches[0].position;
                Vector2 touch2Pos    = Input.touches[1].position;
                // Subtracting deltaPosition gives each finger's position in the previous frame.
                Vector2 touch1Offset = Input.touches[0].position - Input.touches[0].deltaPosition;
                Vector2 touch2Offset = Input.touches[1].position - Input.touches[1].deltaPosition;

                Vector2 currentPos = Vector2.Lerp(touch1Pos, touch2Pos, 0.5f);
                MoveObject(selectedObject, currentPos);

                float currentDist = Vector2.Distance(touch1Pos, touch2Pos);
                float offsetDist = Vector2.Distance(touch1Offset, touch2Offset);
                // Ratio of the finger spacing now to the spacing last frame. For example, 200 px
                // now against 100 px before gives 2, which doubles x and y scale. The z scale is
                // always reset to 1.
                float distDelta = currentDist / offsetDist;
                selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * distDelta, 
                                                                  selectedObject.transform.localScale.y * distDelta,
                                                                  1.0f);

                // compute angle between offset
                Vector2 offsetPos = Vector2.Lerp(touch1Offset, touch2Offset, 0.5f);
                // The rotation compares the direction from the midpoint to the second finger, now
                // and last frame.
                Vector2 currentVector = touch2Pos - currentPos;
                Vector2 offsetVector = touch2Offset - offsetPos;
                float angle = Vector2.Angle(offsetVector, currentVector);

                // compute angle direction
                var cross = Vector3.Cross(offsetVector, currentVector);
                // Vector2.Angle is unsigned from 0 to 180, so the cross product's sign picks the
                // turn direction; a negative z (a clockwise twist) is turned into 360 minus the angle.
                if (cross.z < 0) {
                    angle = 360.0f - angle;
                }
                // Adds the twist since last frame, so rotation builds up over the whole gesture.
                selectedObject.transform.localEulerAngles = new Vector3(selectedObject.transform.localEulerAngles.x,
                                                                        selectedObject.transform.localEulerAngles.y,
                                                                        selectedObject.transform.localEulerAngles.z + angle);
            } else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled ||
                       Input.touches[1].phase == TouchPhase.Ended || Input.touches[1].phase == TouchPhase.Canceled) {
                TreasureDao.Instance.StoreTreasure(selectedObject, storeGlobal:false);
                selectedObject = null;
            }

        // handle any mouse input
        } else {
            // A press selects, holding the button drags, and release saves the object and clears
            // the selection.
            if (Input.GetMouseButtonDown(0)) {
                selectedObject = SelectGameObject(Input.mousePosition);
            } else if (Input.GetMouseButton(0) && selectedObject != null) {
                MoveObject(selectedObject, Input.mousePosition);
            } else if (Input.GetMouseButtonUp(0) && selectedObject != null) {
                TreasureDao.Instance.StoreTreasure(selectedObject, storeGlobal:false);
                selectedObject = null;
            }
        }
    }

    /// <summary>
    /// If a second point is given, the ray starts from the midpoint of the two touches.
    /// </summary>
    private GameObject SelectGameObject (Vector2 touch1, Vector2? touch2=null) {
        GameObject rv = null;
        Vector3 touchPos = touch1;
        if (touch2.HasValue) {
            touchPos = Vector2.Lerp(touch1, (Vector2)touch2, 0.5f);
        }
        Ray ray = Camera.main.ScreenPointToRay(touchPos);
        RaycastHit hit;
        if (Physics.Raycast (ray, out hit)) {
            rv = hit.transform.gameObject;
            // Only hits on an object with a Treasure component count, so other colliders select
            // nothing.
            if (rv.GetComponent<Treasure>() == null) {
                rv = null;
            }
        }
        if (rv != null) {
            CaptureSelectionPositionInfo(rv, touchPos);
        }
        return rv;
    }
}
