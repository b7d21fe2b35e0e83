/*
 * Turns this object each frame so its local x axis points at the mouse cursor in world space.
 */
using UnityEngine;

public class Ice : MonoBehaviour
{
    private void Update()
    {
        Vector2 MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 IceVector = new Vector2(transform.position.x, transform.position.y);
        float anglez = AimAngle(MousePos, IceVector);
        transform.rotation = Quaternion.Euler(0, 0, anglez);
    }
    private float AimAngle(Vector2 a, Vector2 b)
    {
        // For example, a cursor straight above gives Atan2(positive, 0) = 90 degrees.
        return Mathf.Atan2(a.y - b.y, a.x - b.x) * Mathf.Rad2Deg;
    }
}
