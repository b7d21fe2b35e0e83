/*
 * Destroys the object once its layer-0 animation has played through one time, when normalizedTime
 * reaches 1.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    private Animator animator;
    private AnimatorStateInfo info;
    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    private void Update()
    {
        info = animator.GetCurrentAnimatorStateInfo(0);
        if (info.normalizedTime >= 1)
        {
            Destroy(this.gameObject);
        }
    }
}
