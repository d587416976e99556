/*
 * Each time the object is enabled, gives every rock in scallingRocks a new random scale, one frame
 * later, with each axis drawn separately from its own min/max range.
 */
using System.Collections;
using UnityEngine;

public class StaticRocksPathController : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private GameObject[] scallingRocks;

    [Header("Config")]
    [SerializeField] private float minScaleY = 1.5f;
    [SerializeField] private float maxScaleY = 3;
    [SerializeField] private float minScaleX = 1.0f;
    [SerializeField] private float maxScaleX = 3;
    [SerializeField] private float minScaleZ = 1.0f;
    [SerializeField] private float maxScaleZ = 2f;

    private void OnEnable()
    {
        StartCoroutine(ScalingRocks());
    }

    private IEnumerator ScalingRocks()
    {
        yield return null;
        foreach (var rock in scallingRocks)
        {
            // With the defaults, x falls between 1 and 3, y between 1.5 and 3, and z between 1 and
            // 2.
            var newScaleX = Random.Range(minScaleX, maxScaleX);
            var newScaleY = Random.Range(minScaleY, maxScaleY);
            var newScaleZ = Random.Range(minScaleZ, maxScaleZ);
            rock.transform.localScale = new Vector3(newScaleX, newScaleY, newScaleZ);
        }
    }
}
