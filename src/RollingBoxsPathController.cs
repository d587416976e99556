/*
 * Rolls a row of boxes along the path, with each box tipping 90 degrees over a bottom edge at a
 * time. All boxes roll together, and the next roll waits until isRotating shows that the last one
 * is done. A cycle is eight rolls: two one way, four the other way, then two the first way again,
 * so each box ends a cycle where it began; rotateDirection picks which way comes first. OnEnable
 * records each box's starting pose once and OnDisable puts it back, so a segment enabled again
 * starts from that layout.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RollingBoxsPathController : MonoBehaviour
{
    [SerializeField] private RotateDirection rotateDirection;

    [Header("References")]
    [SerializeField] private GameObject[] rollingBoxs;
    private Renderer render;
    private bool isRotating;

    [Header("Config")]
    [SerializeField] private float minRotatingTime = 1;
    [SerializeField] private float maxRotatingTime = 2;
    private List<Vector3> listOriginalPos = new List<Vector3>();
    private List<Vector3> listOriginalAngles = new List<Vector3>();

    private void OnEnable()
    {
        if(render == null)
        {
            // The first box's size stands for all boxes when pivots are worked out.
            render = rollingBoxs[0].GetComponent<Renderer>();
        }

        // Recorded only on the first enable, so the saved layout is the one from before any roll.
        if (listOriginalPos.Count == 0)
        {
            for (int i = 0; i < rollingBoxs.Length; i++)
            {
                listOriginalPos.Add(rollingBoxs[i].transform.localPosition);
                // Angles are saved in world space and positions in local space, and OnDisable
                // restores them the same way.
                listOriginalAngles.Add(rollingBoxs[i].transform.eulerAngles);
            }   
        }
        
        StartCoroutine(RotatingBoxs());
    }

    private void OnDisable()
    {
        for (int i = 0; i < rollingBoxs.Length; i++)
        {
            rollingBoxs[i].transform.localPosition = listOriginalPos[i];
            rollingBoxs[i].transform.eulerAngles = listOriginalAngles[i];
        }
    }

    private IEnumerator RotatingBoxs()
    {
        yield return null;

        // This loop never exits, so the loop after it runs only for the other direction.
        if (rotateDirection == RotateDirection.RightThenLeft)
        {
            while (true)
            {
                // One random duration per eight-roll cycle, shared by every roll in that cycle.
                var rotatingTime = UnityEngine.Random.Range(minRotatingTime, maxRotatingTime);

                for (int i = 0; i < 4; i++)
                {
                    if(i == 0 || i == 3)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            foreach (var cube in rollingBoxs)
                            {
                                // The pivot is the box's lower-left edge, turned about the forward
                                // axis.
                                var pivotPoint = cube.transform.position + Vector3.left * render.bounds.size.x / 2 + Vector3.down * render.bounds.size.y / 2;
                                StartCoroutine(DoRotate(cube.transform, pivotPoint, Vector3.forward, 90, rotatingTime));
                            }
                            // StartCoroutine runs each DoRotate up to its first yield, so
                            // isRotating is already true here. All boxes use the same step count
                            // and start in the same frame, so they finish together.
                            while (isRotating)
                            {
                                yield return null;
                            }  
                        }
                    }
                    else if(i == 1 || i == 2)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            foreach (var cube in rollingBoxs)
                            {
                                // The pivot is the box's lower-right edge, turned about the back
                                // axis, mirroring the roll above.
                                var pivotPoint = cube.transform.position + Vector3.right * render.bounds.size.x / 2 + Vector3.down * render.bounds.size.y / 2;
                                StartCoroutine(DoRotate(cube.transform, pivotPoint, Vector3.back, 90, rotatingTime));
                            }
                            while (isRotating)
                            {
                                yield return null;
                            }
                        }
                    }
                }
            }
        }

        // The same eight rolls, with the two directions swapped.
        while (true)
        {
            var rotatingTime = UnityEngine.Random.Range(minRotatingTime, maxRotatingTime);

            for (int i = 0; i < 4; i++)
            {
                if (i == 0 || i == 3)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        foreach (var cube in rollingBoxs)
                        {
                            var pivotPoint = cube.transform.position + Vector3.right * render.bounds.size.x / 2 + Vector3.down * render.bounds.size.y / 2;
                            StartCoroutine(DoRotate(cube.transform, pivotPoint, Vector3.back, 90, rotatingTime));
                        }
                        while (isRotating)
                        {
                            yield return null;
                        }
                    }
                }
                else if (i == 1 || i == 2)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        foreach (var cube in rollingBoxs)
                        {
                            var pivotPoint = cube.transform.position + Vector3.left * render.bounds.size.x / 2 + Vector3.down * render.bounds.size.y / 2;
                            StartCoroutine(DoRotate(cube.transform, pivotPoint, Vector3.forward, 90, rotatingTime));
                        }
                        while (isRotating)
                        {
                            yield return null;
                        }
                    }
                }
            }
        }
    }

    

    private IEnumerator DoRotate(Transform trans, Vector3 pivotPoint, Vector3 axis, float angle, float rotateTime)
    {
        // Shared by every running roll; the last one to finish clears it.
        isRotating = true;
        // One step a frame, 30 steps for each second of rotateTime, so the roll takes rotateTime
        // at 30 fps.
        float tStep = Mathf.Ceil(rotateTime * 30);
        // Each step turns an equal share of angle about the pivot.
        float tAngle = angle / tStep;
        // Example: rotateTime 1.5 gives 45 steps of 2 degrees, and 1.01 rounds up to 31 steps.
        for (int i = 0; i < tStep; i++)
        {
            trans.RotateAround(pivotPoint, axis, tAngle);
            yield return null;
        }

        // Snaps local x and y to one decimal and the z angle to a whole degree, and sets the x and
        // y angles to zero, so float drift from many small turns does not build up across rolls.
        double x = Math.Round(trans.localPosition.x, 1);
        double y = Math.Round(trans.localPosition.y, 1);
        trans.localPosition = new Vector3((float)x, (float)y, trans.localPosition.z);
        double angleZ = Math.Round(trans.eulerAngles.z, 0);
        trans.eulerAngles = new Vector3(0, 0, (float)angleZ);
        isRotating = false;
    }
}
