/*
 * Eases the camera toward the Player-tagged object plus positionOffset each frame, after movement
 * for that frame has run.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private Transform target;
    [Range(0,1)]
    public float smoothTime;
    public Vector3 positionOffset; 

    private void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    /// <summary>
    /// Must persist between frames, because SmoothDamp keeps the camera's current speed in it.
    /// </summary>
    Vector3 velocity = Vector3.zero;  
    private void LateUpdate()
    {
        Vector3 p = target.position + positionOffset;
        transform.position = Vector3.SmoothDamp(transform.position, p, ref velocity, smoothTime);
            //current是当前位置, target是目标位置, 
            //ref()是引用变量,当值被改变时引用该值的变量会跟着改变, 如果更新的时候设置为velocity, 那么SmoothDamp里面的修改也会更改velocity值.
            //smoothTime: 越小速度越快, 越大越慢, 直接影响动画时间, 也影响速度
    }
}
