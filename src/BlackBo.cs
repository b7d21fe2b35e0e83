/*
 * Hides this sprite while a Player-tagged collider is inside its trigger and shows it again on
 * exit, changing only the alpha so the colour is kept.
 */
using UnityEngine;

public class BlackBo : MonoBehaviour
{
    private SpriteRenderer sr;
    private void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player"){
            sr.color = new Color(sr.color.r,sr.color.g,sr.color.b,0);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player"){
            sr.color = new Color(sr.color.r,sr.color.g,sr.color.b,1);
        }
    }
}
