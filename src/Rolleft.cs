using UnityEngine;

public class Rolleft : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, 2f);
    }
}
