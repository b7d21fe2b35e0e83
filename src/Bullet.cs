/*
 * Moves a projectile at a fixed velocity and destroys it on its first trigger contact, leaving an
 * explosion prefab behind, or once no camera renders it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float speed;
    public GameObject expolosionPrefab; 

    private new Rigidbody2D rigidbody;
    private void Awake()
    {
        rigidbody = GetComponent<Rigidbody2D>();
    }
    public void SetSpeed(Vector2 direction)
    {
        // The direction is expected to be normalised, so speed alone sets how fast the bullet
        // travels.
        rigidbody.velocity = direction * speed;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        Instantiate(expolosionPrefab, transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
    private void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
