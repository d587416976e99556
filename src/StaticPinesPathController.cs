/*
 * One frame after each enable, gives every pine a random size and a random turn about the vertical
 * axis.
 */
using UnityEngine;
using System.Collections;

public class StaticPinesPathController : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private GameObject[] scallingPines;

    [Header("Config")]
    [SerializeField] private float minPineScale = 0.55f;
    [SerializeField] private float maxPineScale = 1.15f;

    private void OnEnable()
    {
        StartCoroutine(ScalingPines());
    }

    private IEnumerator ScalingPines()
    {
        yield return null;

        foreach (var pine in scallingPines)
        {
            pine.transform.localScale = Vector3.one * Random.Range(minPineScale, maxPineScale);
            // The int overload excludes 360, so the angle is a whole degree from 0 to 359.
            pine.transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        }
    }
}
