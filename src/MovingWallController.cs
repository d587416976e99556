/*
 * Moves a wall sideways between two limits, with its outer edge stopping at each limit. Move picks
 * the first direction at even odds and starts the matching coroutine, which runs until the object
 * is deactivated.
 */
using UnityEngine;
using System.Collections;

public class MovingWallController : MonoBehaviour
{
    private Renderer render;

    public void Move(Vector3 limitLeft, Vector3 limitRight, float speed)
    {
        // Cached on the first call and reused by later calls.
        if (render == null)
        {
            render = GetComponent<Renderer>();
        }

        // Random.value lies in 0..1, so each direction comes up about half the time.
        if (Random.value <= 0.5f)
        {
            StartCoroutine(MoveRightFirst(limitLeft, limitRight, speed));
        }
        else
        {
            StartCoroutine(MoveLeftFirst(limitLeft, limitRight, speed));
        }
    }

    private IEnumerator MoveRightFirst(Vector3 limitLeft, Vector3 limitRight, float speed)
    {
        float t = 0;
        var startPos = transform.position;
        // Vector3.Distance measures the full 3D gap to the limit, while the wall moves along x
        // only.
        var distance = Vector3.Distance(transform.position, limitRight);
        // Stops half the wall's width short, so its edge reaches the limit rather than its center.
        // Example: center at x 0, limit at x 10 and width 2 give an end at x 9.
        var endPos = startPos + Vector3.right * (distance - render.bounds.size.x / 2);
        // Set once from this first leg and used for every later leg, so each leg lasts the same
        // time whatever its length.
        var movingTime = distance / speed;
        while (t < movingTime)
        {
            t += Time.deltaTime;
            float factor = t / movingTime;
            transform.position = Vector3.Lerp(startPos, endPos, factor);
            yield return null;
        }

        // From then on, the wall goes to the other limit and back to where that leg began, so it
        // shuttles between the two edge positions.
        while (true)
        {
            t = 0;
            startPos = transform.position;
            distance = Vector3.Distance(transform.position, limitLeft);
            endPos = startPos + Vector3.left * (distance - render.bounds.size.x / 2);
            while (t < movingTime)
            {
                t += Time.deltaTime;
                float factor = t / movingTime;
                transform.position = Vector3.Lerp(startPos, endPos, factor);
                yield return null;
            }

            t = 0;
            while (t < movingTime)
            {
                t += Time.deltaTime;
                float factor = t / movingTime;
                transform.position = Vector3.Lerp(endPos, startPos, factor);
                yield return null;
            }
        }
    }

    private IEnumerator MoveLeftFirst(Vector3 limitLeft, Vector3 limitRight, float speed)
    {
        float t = 0;
        var startPos = transform.position;
        var distance = Vector3.Distance(transform.position, limitLeft);
        // Mirrors MoveRightFirst: the left limit comes first, then the right-hand shuttle.
        var endPos = startPos + Vector3.left * (distance - render.bounds.size.x / 2);
        var movingTime = distance / speed;
        while (t < movingTime)
        {
            t += Time.deltaTime;
            float factor = t / movingTime;
            transform.position = Vector3.Lerp(startPos, endPos, factor);
            yield return null;
        }

        while (true)
        {
            t = 0;
            startPos = transform.position;
            distance = Vector3.Distance(transform.position, limitRight);
            endPos = startPos + Vector3.right * (distance - render.bounds.size.x / 2);
            while (t < movingTime)
            {
                t += Time.deltaTime;
                float factor = t / movingTime;
                transform.position = Vector3.Lerp(startPos, endPos, factor);
                yield return null;
            }

            t = 0;
            while (t < movingTime)
            {
                t += Time.deltaTime;
                float factor = t / movingTime;
                transform.position = Vector3.Lerp(endPos, startPos, factor);
                yield return null;
            }
        }
    }
}
