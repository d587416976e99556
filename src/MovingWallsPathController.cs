/*
 * One frame after each enable, gives every moving wall a random size and speed and starts it
 * shuttling between the world positions of leftWall and rightWall.
 */
using UnityEngine;
using System.Collections;

public class MovingWallsPathController : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Transform leftWall;
    [SerializeField] private Transform rightWall;
    [SerializeField] private GameObject[] movingWalls;

    [Header("Config")]
    [SerializeField] private float minWallMovingSpeed = 20;
    [SerializeField] private float maxWallMovingSpeed = 40;
    [SerializeField] private float minScale = 1;
    [SerializeField] private float maxScale = 2;

    private void OnEnable()
    {
        StartCoroutine(MoveTheWalls());
    }

    private IEnumerator MoveTheWalls()
    {
        yield return null;

        foreach (var wall in movingWalls)
        {
            var movingSpeed = Random.Range(minWallMovingSpeed, maxWallMovingSpeed);
            // Scaled before Move, so the wall's bounds, which decide where it stops, reflect its
            // new size.
            wall.transform.localScale = Vector3.one * Random.Range(minScale, maxScale);
            wall.GetComponent<MovingWallController>().Move(leftWall.position, rightWall.position, movingSpeed);
        }
    }
}
