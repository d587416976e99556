/*
 * Rotate spins the object about y at speed degrees per second, with up or down chosen at random;
 * each call adds another spin.
 */
using System.Collections;
using UnityEngine;

public class PyramidController : MonoBehaviour
{
    public void Rotate(float speed)
    {
        StartCoroutine(Rotating(speed));
    }

    IEnumerator Rotating(float speed)
    {
        Vector3 dir = Random.value <= 0.5f ? Vector3.up : Vector3.down;
        while (true)
        {
            transform.eulerAngles += dir * speed * Time.deltaTime;
            yield return null;
        }
    }
}
