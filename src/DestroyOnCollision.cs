/*
 * Destroys its own GameObject on the first 2D physics collision it receives, whatever it hits.
 */
using UnityEngine;

public class DestroyOnCollision : MonoBehaviour
{
    void OnCollisionEnter2D (Collision2D other) 
    {
		Destroy(gameObject);
    }
}
