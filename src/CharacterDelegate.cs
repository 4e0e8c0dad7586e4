/*
 * Callback contract for reacting when a character collides with a Collider.
 */
using UnityEngine;

public interface CharacterDelegate
{
    void OnCollide(Collider collider);
}
