using UnityEngine;

public class Rollight : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, -2f);
    }
}
