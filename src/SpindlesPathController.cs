/*
 * One frame after each enable, gives every spindle a random size and passes a random speed to
 * SpindleController.Rotate.
 */
using UnityEngine;
using System.Collections;

public class SpindlesPathController : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private GameObject[] spindles;

    [Header("Config")]
    [SerializeField] private float minScale = 1;
    [SerializeField] private float maxScale = 1.8f;
    [SerializeField] private float minRotatingSpeed = 100;
    [SerializeField] private float maxRotatingSpeed = 200;

    private void OnEnable()
    {
        StartCoroutine(RotateSpindles());
    }

    private IEnumerator RotateSpindles()
    {
        yield return null;

        foreach (var spindle in spindles)
        {
            spindle.transform.localScale = Vector3.one * Random.Range(minScale, maxScale);
            spindle.GetComponent<SpindleController>().Rotate(Random.Range(minRotatingSpeed, maxRotatingSpeed));
        }
    }
}
