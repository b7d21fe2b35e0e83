/*
 * Drives the player. It sets velocity from the input axes, feeds the animator, teleports to
 * signTranform, and fires a bomb with the R key. The bomb is armed by GameManager through FangB,
 * and firing it costs 12 through Jianshao.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public Transform signTranform;
    private Transform playerTransform;
    public bool Boom;
    public GameObject Kaig;
    public GameObject Baner;
    public float moveSpeed;

    private Rigidbody2D rb;
    private Vector2 MoveDirection;
    private float moveX;
    private float moveY;

    private Animator anim;

    private void Start()
    {
        playerTransform = GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();
        Baner.SetActive(false);
        anim = GetComponent<Animator>();
    }
    public void Mov()        //运动
    {
        moveX = Input.GetAxis("Horizontal");
        moveY = Input.GetAxis("Vertical");
        // Normalising keeps diagonal speed equal to straight speed: input (1,1) becomes
        // (0.707,0.707). Any nonzero input gives the full moveSpeed.
        MoveDirection = new Vector2(moveX , moveY).normalized;
        rb.velocity = new Vector2(MoveDirection.x * moveSpeed , MoveDirection.y * moveSpeed);
    }

    public void Update()
    {
        if (Boom)
        {
            if (Input.GetKeyDown(KeyCode.R))
            {
                Kaig.GetComponent<GameManager>().Jianshao();
                Boom = false;
                Baner.SetActive(true);
                // Invoke runs on scaled time, so the banner hides 3 seconds later and stays up
                // while the game is paused.
                Invoke("Yinc",3);
            }
        }
        PlayerAnim();
    }

    public void FangB()
    {
        Boom = true;
    }

    public void Yinc()
    {
        Baner.SetActive(false);
    }

    private void PlayerAnim()
    {
        anim.SetFloat("IX",moveX);
        anim.SetFloat("IY", moveY);
        // Because the direction is normalised, this is 0 when idle and 1 when moving.
        anim.SetFloat("Speed", MoveDirection.sqrMagnitude);
    }

    public void Trans()           //传送
    {
        playerTransform.position = signTranform.position;
    }    
}
