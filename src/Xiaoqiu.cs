using UnityEngine;

public class Xiaoqiu : MonoBehaviour
{
    private Vector3 moveDir;
    public float MoveSpeed;
    // Start is called before the first frame update
    void Start()
    {
        moveDir = Vector3.right;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += moveDir.normalized * Time.deltaTime * MoveSpeed;

    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        moveDir = Vector3.Reflect(moveDir, collision.GetContact(0).normal);
    }

}
