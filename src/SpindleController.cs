/*
 * Rotate spins rotater about world z at speed degrees per second, with forward or back picked at
 * random once per call, and each call starts another spin.
 */
using System.Collections;
using UnityEngine;

public class SpindleController : MonoBehaviour
{
    [SerializeField] private Transform rotater;

    public void Rotate(float speed)
    {
        StartCoroutine(Rotating(speed));
    }

    IEnumerator Rotating(float speed)
    {
        Vector3 dir = Random.value <= 0.5f ? Vector3.forward : Vector3.back;
        while (true)
        {
            rotater.eulerAngles += dir * speed * Time.deltaTime;
            yield return null;
        }
    }
}
