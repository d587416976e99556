/*
 * OnEnable shrinks the thorn to zero scale. Grow then waits, checking every frame, until
 * PlayerController.Instance is within distance, and eases the scale to newScale over scalingTime
 * along the lerpType curve from EasyType.
 */
using System.Collections;
using UnityEngine;

public class ThornController : MonoBehaviour
{
    private void OnEnable()
    {
        transform.localScale = Vector3.zero;
    }

    public void Grow(float distance, Vector3 newScale, float scalingTime, LerpType lerpType)
    {
        StartCoroutine(Growing(distance, newScale, scalingTime, lerpType));
    }

    IEnumerator Growing(float distance, Vector3 newScale, float scalingTime, LerpType lerpType)
    {
        yield return null;
        // Gives each thorn a random yaw of 0 to 359 whole degrees.
        transform.localEulerAngles = Vector3.up * Random.Range(0, 360);
        while (true)
        {
            float dis = Vector3.Distance(transform.position, PlayerController.Instance.transform.position);
            if (dis <= distance)
            {
                float t = 0;
                Vector3 startScale = transform.localScale;
                // For example, with scalingTime 0.5 the factor reaches about 0.5 after 0.25 s,
                // then the curve maps it; the loop then ends and growth happens once.
                while (t < scalingTime)
                {
                    t += Time.deltaTime;
                    float factor = t / scalingTime;
                    transform.localScale = Vector3.Lerp(startScale, newScale, EasyType.MatchedLerpType(lerpType, factor));
                    yield return null;
                }
                yield break;
            }
            yield return null;
        }
    }
}
