/*
 * Runs a tap-to-fly mode for the sidekick's gross-motion object. Activation moves the character to
 * a start point and registers this handler as the sidekick's delegate. The move's completion
 * callback, OnReady, turns on physics and camera follow. After that, FixedUpdate applies gravity
 * and a constant leftward drift, clamps height, and tilts the character by vertical speed. Taps
 * add upward velocity. Collisions with Death-tagged objects end the challenge, and collisions with
 * buttons press them.
 */
using UnityEngine;

public class TapHandler : GameplayCartridge, CharacterDelegate {

    public GameObject supportCrew;
    public Transform startPosition;
    public Vector3   gravity;
    public float     maxSpeed = 9.8f;       // units per second

    private Transform characterTransform;
    private bool alive;
    private Vector3 velocity = Vector3.zero;

    /// <summary>
    /// The move completes by sending "OnReady" to this object. Until then `alive` stays false and
    /// FixedUpdate does nothing.
    /// </summary>
    public override void OnActivate () {
        characterTransform = Sidekick.GetInstance().grossMotionObject.transform;
        StartCoroutine(ObjectUtil.Move(characterTransform, startPosition.position, null, 1f, instant: true, zDiff: 0.5f,
                                       callbackObj: this.gameObject, callbackMethod: "OnReady"));

        Sidekick.GetInstance().SetDelegate(this);
    }

    public override void OnDeactivate () {
        alive = false;
        CameraScript.Instance.FollowObject(null);

        // Reset grossMotionObject scale. It doesn't change if the user dies midair
        characterTransform.localScale = Vector3.one;
    }

    public void OnReady () {
        alive = true;
        velocity = Vector3.zero;
        CameraScript.Instance.FollowObject(Sidekick.GetInstance().grossMotionObject);
    }

    protected override void Update () {
        if (! alive || this.GetGameController().IsPaused()) {
            return;
        }

        if (Input.GetMouseButtonDown(0)) {
            Propel(new Vector3(-9.8f, 7f, 0f));
        }
    }

    private void FixedUpdate () {
        if (characterTransform == null || ! alive || GetGameController().IsPaused()) {
            return;
        }

        // In FixedUpdate, Time.deltaTime is the fixed step. Only upward speed is capped at
        // maxSpeed, so falling speed grows without limit.
        velocity = velocity + (gravity * Time.deltaTime);
        velocity.y = Mathf.Min(maxSpeed, velocity.y);

        // Horizontal speed is forced to 5 units per second leftward on every step, whatever x the
        // velocity held before.
        velocity.x = -5;

        Vector3 nextPosition = characterTransform.position + (velocity * Time.deltaTime);

        // Keeps the character between y = -4.5 and y = 24. The support crew follows only its x.
        Vector3 validPosition = new Vector3(nextPosition.x, Mathf.Clamp(nextPosition.y, -4.5f, 24f), nextPosition.z);

        characterTransform.position = validPosition;
        supportCrew.transform.position = new Vector3(validPosition.x, supportCrew.transform.position.y, supportCrew.transform.position.z);

        // Maps vertical speed to a z rotation: 90 when level, toward 0 when rising, toward 180
        // when falling. With maxSpeed 9.8 and y = -4.9, the angle is Lerp(90, 180, 0.5) = 135.
        // Lerp clamps its t, so any faster fall stays at 180.
        float angle = velocity.y < 0f ? Mathf.Lerp( 90, 180, -(velocity.y/maxSpeed) ) 
                                      : Mathf.Lerp( 90,   0,  (velocity.y/maxSpeed) );

        characterTransform.rotation = Quaternion.Euler(0f, 0f, angle);
    }

    public void Propel (Vector3 force) {
        // Clearing downward speed first makes every tap give the full lift. For example, y = -3
        // becomes 0 and then +7.
        if (velocity.y < 0) {
            velocity.y = 0;
        }
        velocity = velocity + force;
    }

    /// <summary>
    /// Called through the sidekick delegate. Button components take priority over the Death tag.
    /// </summary>
    public void OnCollide (Collider collider) {
        if (collider.gameObject.GetComponent<Button>()) {
            collider.gameObject.GetComponent<Button>().OnMouseDown();
        } else if (collider.gameObject.CompareTag("Death")) {
            alive = false;
            ((MatchingGameController)GetGameController()).ChallengeFailed();
        }
    }
}
