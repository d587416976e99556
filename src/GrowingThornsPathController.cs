using System.Collections;
using UnityEngine;
using System;

public class GrowingThornsPathController : MonoBehaviour
{
    [SerializeField] private LerpType[] lerpTypes;

    [Header("References")]
    [SerializeField] private GameObject[] growingThorns;

    [Header("Config")]
    [SerializeField] private float minScale = 1;
    [SerializeField] private float maxScale = 2;
    [SerializeField] private float minScalingTime = 1;
    [SerializeField] private float maxScalingTime = 2;
    [SerializeField] private float minDistance = 200;
    [SerializeField] private float maxDistance = 250;

    private void OnEnable()
    {
        StartCoroutine(GrowThorns());
    }

    private IEnumerator GrowThorns()
    {
        // Waits one frame after enable before starting the thorns.
        yield return null;

        foreach (var thorn in growingThorns)
        {
            float distance = UnityEngine.Random.Range(minDistance, maxDistance);
            Vector3 scale = Vector3.one * UnityEngine.Random.Range(minScale, maxScale);
            float time = UnityEngine.Random.Range(minScalingTime, maxScalingTime);
            // The int overload of Random.Range excludes the max, so every entry can be picked; an
            // empty array throws.
            LerpType lerpType = lerpTypes[UnityEngine.Random.Range(0, lerpTypes.Length)];
            thorn.GetComponent<ThornController>().Grow(distance, scale, time, lerpType);
        }
    }
}
