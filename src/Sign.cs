/*
 * Shows Panel only while an object tagged Player is inside this trigger and Qidong is true; Yin
 * and Xian let other scripts suppress and restore that panel.
 */
using UnityEngine;

public class Sign : MonoBehaviour
{
    public GameObject Panel;
    private bool isPlayer;
    public bool Qidong;
    void Start()
    {
        Panel.SetActive(false);
        this.Qidong = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Qidong == true)
        {
            if (isPlayer == true)
            {
                Panel.SetActive(true);

            }
            else
            {
                Panel.SetActive(false);
            }
        }
        else
        {
            Panel.SetActive(false);
        }

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isPlayer = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isPlayer = false;
            // Hides the panel at once on exit rather than waiting for the next Update.
            Panel.SetActive(false);
        }
    }

    /// <summary>
    /// Clearing Qidong hides Panel from the next Update on, even with the player still inside.
    /// </summary>
    public void Yin()
    {
        Qidong = false;
    }
    public void Xian()
    {
        Qidong = true;
    }
}
