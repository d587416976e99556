/*
 * One frame after each enable, gives every pyramid a random size and a random speed for
 * PyramidController.Rotate, which does the spinning.
 */
using UnityEngine;
using System.Collections;

public class RotatingPyramidsPathController : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private GameObject[] pyramids;

    [Header("Config")]
    [SerializeField] private float minScale = 0.7f;
    [SerializeField] private float maxScale = 1.7f;
    [SerializeField] private float minRotatingSpeed = 100;
    [SerializeField] private float maxRotatingSpeed = 200;

    private void OnEnable()
    {
        StartCoroutine(RotatePyramids());
    }

    private IEnumerator RotatePyramids()
    {
        yield return null;

        foreach (var pyramid in pyramids)
        {
            pyramid.transform.localScale =  Vector3.one * Random.Range(minScale, maxScale);
            var rotateSpeed = Random.Range(minRotatingSpeed, maxRotatingSpeed);
            pyramid.GetComponent<PyramidController>().Rotate(rotateSpeed);
        }
    }
}
