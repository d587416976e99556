/*
 * One frame after each enable, gives every thorn its own random travel distance, size, duration
 * and easing. These go to ThornController.Grow, which carries out the motion.
 */
using System.Collections;
using UnityEngine;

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
        yield return null;

        foreach (var thorn in growingThorns)
        {
            float distance = Random.Range(minDistance, maxDistance);
            Vector3 scale = Vector3.one * Random.Range(minScale, maxScale);
            float time = Random.Range(minScalingTime, maxScalingTime);
            // The int overload excludes its upper bound, so any index of lerpTypes can be picked.
            LerpType lerpType = lerpTypes[Random.Range(0, lerpTypes.Length)];
            thorn.GetComponent<ThornController>().Grow(distance, scale, time, lerpType);
        }
    }
}
