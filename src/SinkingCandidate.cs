/*
 * Moves with negated speed and counts as off-screen below y = -5.
 */
using UnityEngine;

public class SinkingCandidate : UnderSeaCandidate {

    public override void SetSpeed (float speed) {
        base.SetSpeed(-speed);
    }

    protected override bool IsOffScreen () {
        return transform.position.y < -5f;
    }
}
