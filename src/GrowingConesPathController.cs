/*
 * Animates a segment's cones. Each time the object is enabled, one frame later every cone gets a
 * random size between minScale and maxScale and starts its own endless loop of shrinking to
 * nothing and growing back to that size. Each phase lasts a fresh random time from its range and
 * is eased through EasyType.MatchedLerpType with its own LerpType. The loops stop when the object
 * is deactivated, as Unity does with all coroutines.
 */
using UnityEngine;
using System.Collections;

public class GrowingConesPathController : MonoBehaviour
{
    [Header("Lerp Type")]
    [SerializeField] private LerpType scalingUpLerpType;
    [SerializeField] private LerpType scalingDownLerpType;

    [Header("References")]
    [SerializeField] private GameObject[] growingCones;

    [Header("Config")]

    [Header("Cone Scale")]
    [SerializeField] private float minScale = 1;
    [SerializeField] private float maxScale = 2;
    [Header("Scaling Up Time")]
    [SerializeField] private float minScalingUpTime = 1;
    [SerializeField] private float maxScalingUpTime = 3;
    [Header("Scaling Down Time")]
    [SerializeField] private float minScalingDownTime = 1;
    [SerializeField] private float maxScalingDownTime = 1.5f;

    private void OnEnable()
    {
        StartCoroutine(ScaleCones());
    }

    private IEnumerator ScaleCones()
    {
        yield return null;

        foreach (var cone in growingCones)
        {
            cone.transform.localScale = Vector3.one * Random.Range(minScale, maxScale);
            StartCoroutine(ScalingCone(cone.transform));
        }
    }

    /// <summary>
    /// Each cycle reads the cone's current scale as the size to return to, so the size chosen in
    /// ScaleCones carries over from cycle to cycle.
    /// </summary>
    private IEnumerator ScalingCone(Transform cone)
    {
        float t = 0;
        while (true)
        {
            t = 0;
            var scalingDownTime = Random.Range(minScalingDownTime, maxScalingDownTime);
            var startScale = cone.localScale;
            var endScale = Vector3.zero;
            while (t < scalingDownTime)
            {
                t += Time.deltaTime;
                float factor = t / scalingDownTime;
                // The plain factor t/time goes through the shrink-phase easing before it drives
                // the Lerp.
                cone.localScale = Vector3.Lerp(startScale, endScale, EasyType.MatchedLerpType(scalingDownLerpType, factor));
                yield return null;
            }

            t = 0;
            var scalingUpTime = Random.Range(minScalingUpTime, maxScalingUpTime);
            while (t < scalingUpTime)
            {
                t += Time.deltaTime;
                float factor = t / scalingUpTime;
                // Grows from zero back to the size read at the start of the cycle.
                cone.localScale = Vector3.Lerp(endScale, startScale, EasyType.MatchedLerpType(scalingUpLerpType, factor));
                yield return null;
            }
        }
    }
}
