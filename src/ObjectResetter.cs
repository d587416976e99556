/*
 * Recycles track behind the player. When a collider enters this trigger, the segment it belongs to
 * is deactivated and GameManager places one more segment ahead.
 */
using UnityEngine;

public class ObjectResetter : MonoBehaviour
{
    /// <summary>
    /// The last segment deactivated, kept so that several colliders of one segment entering in turn
    /// cause only one new segment.
    /// </summary>
    private GameObject currentObject;

    private void OnTriggerEnter(Collider other)
    {
        // A top-level collider counts as its own segment; otherwise its direct parent is taken as
        // the segment.
        if (other.transform.parent == null)
        {
            if (other.gameObject != currentObject)
            {
                currentObject = other.gameObject;
                other.gameObject.SetActive(false);
                GameManager.Instance.CreateNextEnvironmentPath();
            }
        }
        else
        {
            var parent = other.transform.parent.gameObject;
            if (parent != currentObject)
            {
                currentObject = parent;
                parent.SetActive(false);
                GameManager.Instance.CreateNextEnvironmentPath();
            }
        }
    }
}
