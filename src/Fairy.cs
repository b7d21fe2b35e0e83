/*
 * A fairy at one of the windows. Starty arms it through Init when a round starts and GameManager
 * disarms it through Initt when the round ends. While armed and shown it waits fireDelaySeconds,
 * fires one Zidan prefab from its own position (Zidan aims itself at the Player) and hides itself
 * through GameManager.HideFairy, so that GameManager can show another hidden fairy.
 */
using UnityEngine;

public class Fairy : MonoBehaviour
{
    public GameObject zidanPrefab;
    public float fireDelaySeconds;

    private GameManager gameManager;
    private bool armed;
    private float timer;

    /// <summary>
    /// Whether the fairy is shown; GameManager counts and picks fairies by it.
    /// </summary>
    public bool IsActive => gameObject.activeSelf;

    private void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    public void Init()
    {
        armed = true;
        timer = 0;
    }

    /// <summary>
    /// Between rounds GameManager keeps every fairy shown, so a disarmed fairy only stands there.
    /// </summary>
    public void Initt()
    {
        armed = false;
    }

    private void Update()
    {
        if (armed)
        {
            timer += Time.deltaTime;
            if (timer >= fireDelaySeconds)
            {
                timer = 0;
                Instantiate(zidanPrefab, transform.position, Quaternion.identity);
                gameManager.HideFairy(gameObject);
            }
        }
    }
}
