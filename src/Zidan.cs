/*
 * A projectile that flies straight toward where the Player-tagged object was when it started,
 * bounces off solid colliders, and reacts to trigger hits according to the other object's tag.
 */
using UnityEngine;

public class Zidan : MonoBehaviour
{
    private GameManager gameManager;
    private Vector3 direction;
    public float speed;
    public GameObject MidCircle;
    public int Hp = 1;
    private Transform target;
    public AudioSource Bo;
    private void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        gameManager = FindObjectOfType<GameManager>();
    }
    void Start()
    {

        // The aim is fixed once here; the bullet does not follow the player afterwards.
        direction = (target.position - new Vector3(transform.position.x, transform.position.y)).normalized;

        gameManager = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += direction * speed * Time.deltaTime;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        direction = Vector2.Reflect(direction, collision.GetContact(0).normal);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Ice")
        {
            Hp--;
            // With Hp at 1, it takes two Ice hits: the first leaves Hp at 0, and the second drops
            // it to -1 and destroys the bullet.
            if (Hp < 0)
            {
                Bo.Play();
                // Destroy takes effect at the end of the frame, so AddB below still runs.
                Destroy(gameObject);
                gameManager.AddB();
            }

        }

        if (collision.tag == "Player")
        {

           
            Destroy(gameObject);
            gameManager.LoseLife();
        }
        if (collision.tag == "Baner")
        {

          
            Destroy(gameObject);
        }
    }
}
