/*
 * Aims the weapon at the mouse and, while the left button is held, fires bullets at most once per
 * interval. Shoot does the aiming, cooldown and firing, and Update only refreshes the cursor
 * position. The cooldown subtracts Time.deltaTime on each Shoot call, so it tracks real time only
 * when Shoot is called once per frame.
 */
using UnityEngine;

public class Pistol : MonoBehaviour
{
    public float interval;
    public GameObject bulletPrefab;

    private Transform muzzlePos;
    private Vector2 mousePos;
    private Vector2 direction;
    private float timer;
    private bool isDown;
    public GameObject Shiled;
    public GameObject Biaoshi;
    private void Start()
    {
        Shiled.SetActive(false);
        Biaoshi.SetActive(false);
        // Needs a child named Muzzle, because Fire spawns bullets at that child's position.
        muzzlePos = transform.Find("Muzzle");
    }
    private void Update()
    {
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    public void Shoot()
    {
        direction = (mousePos - new Vector2(transform.position.x, transform.position.y)).normalized;
        transform.right = direction;

        // The cooldown is clamped to exactly 0 so the equality test below can fire. With an
        // interval of 0.2, a held button fires about five times a second.
        if (timer != 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                timer = 0;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            isDown = true;
            Shiled.SetActive(true);
            Biaoshi.SetActive(false);
        }
        if (Input.GetMouseButtonUp(0))
        {
            isDown = false;
            Shiled.SetActive(false);
            Biaoshi.SetActive(true);
        }

        if (isDown && timer == 0)
        {
            Fire();
            timer = interval;
        }
    }

    private void Fire()
    {
        var bullet = Instantiate(bulletPrefab, muzzlePos.position, Quaternion.identity);
        bullet.GetComponent<Bullet>().SetSpeed(direction);
    }
}
