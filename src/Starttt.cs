/*
 * Plays the AudioSource AOP when Op is called.
 */
using UnityEngine;

public class Starttt : MonoBehaviour
{
    public AudioSource AOP;
    public void Op()
    {
        AOP.Play();
    }
}
