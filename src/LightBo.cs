/*
 * Keeps this sprite invisible until a Player-tagged collider enters its trigger, and shows it
 * until that collider leaves; it works the opposite way to BlackBo.
 */
using UnityEngine;

public class LightBo : MonoBehaviour
{
    private SpriteRenderer sr;

    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        // Clearing the alpha here hides the sprite at start, whatever colour the scene gives it.
        sr.color = new Color(sr.color.r,sr.color.g,sr.color.b,0);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 0);
        }
    }
}
