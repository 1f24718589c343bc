/*
 * Invokes collisionEvent each time this object's 2D collider starts touching another.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider2D))]
public class CollisionEvent : MonoBehaviour
{
    public UnityEvent collisionEvent;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        collisionEvent.Invoke();
    }
}
