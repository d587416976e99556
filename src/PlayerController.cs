/*
 * Drives the player craft through a run. GameManager state events call PlayerPrepare, PlayerLiving
 * or PlayerDie, and the static PlayerStateChanged event reports each change. PlayerPrepare copies
 * the mesh, material, collider mesh and trail offsets from the selected character and creates the
 * explosion particle, so it must run before PlayerLiving or PlayerDie touch meshRender,
 * meshCollider or playerExplode. While Living, Update steers toward the half of the screen being
 * pressed, tilts the craft and moves it forward at MovingSpeed, which coroutines raise as the
 * score grows. Entering a "Finish" trigger kills the player and asks GameManager for a revive or a
 * game over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DranoVel;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Backing field for PlayerState. Update and the coroutines read it directly and skip the
    /// setter's change check.
    /// </summary>
    PlayerState playerState;

    /// <summary>
    /// Starts as an empty lambda, so the setter can invoke it without a null check even when
    /// nothing has subscribed.
    /// </summary>
    public static event Action<PlayerState> PlayerStateChanged = (t) => { };
    public static PlayerController Instance { get; private set; }

    public PlayerState PlayerState
    {
        get => playerState;
        // Fires PlayerStateChanged only when the value actually changes, so setting the same state
        // twice raises one event.
        private set
        {
            if (value != playerState)
            {
                playerState = value;
                PlayerStateChanged(playerState);
            }
        }
    }
    /// <summary>
    /// The trail objects are shown only while Living, and PlayerPrepare moves them to the selected
    /// character's trail offsets.
    /// </summary>
    [Header("Player References")]
    [SerializeField] private GameObject lefTrail;
    [SerializeField] private GameObject rightTrail;
    [SerializeField] private GameObject playerExplodePrefab;

    MeshRenderer meshRender;
    MeshCollider meshCollider;
    ParticleSystem playerExplode;

    /// <summary>
    /// MovingSpeed starts at minForwardSpeed and grows by forwardSpeedIncreaseAmount up to
    /// maxForwardSpeed; with 85, 5 and 200 that is 23 raises.
    /// </summary>
    [Header("Player Config")]
    [SerializeField] float minForwardSpeed = 85f;
    [SerializeField] float maxForwardSpeed = 200f;
    [SerializeField] float forwardSpeedIncreaseAmount = 5f;
    [SerializeField] int distanceToIncreaseForwardSpeed = 300;
    [SerializeField] float movingLeftAndRightSpeed = 30;
    /// <summary>
    /// Tilt speed in degrees per second around z, clamped to plus or minus limitZAngle.
    /// </summary>
    [SerializeField] float turingSpeed = 25f;
    /// <summary>
    /// Sideways position bounds on x that the steering in Update clamps to.
    /// </summary>
    [SerializeField] float limitLeft = -95f;
    [SerializeField] float limitRight = 95f;
    [SerializeField] float limitZAngle = 20f;
    [SerializeField] float flashingTime = 1f;

    public float MovingSpeed { get; private set; }

    /// <summary>
    /// Score at the last speed raise, so one multiple of distanceToIncreaseForwardSpeed cannot
    /// raise the speed on several frames.
    /// </summary>
    float oldScore;

    void OnEnable()
    {
        GameManager.GameStateChanged += GameManager_GameStateChanged;
    }

    void OnDisable()
    {
        GameManager.GameStateChanged -= GameManager_GameStateChanged;
    }

    private void GameManager_GameStateChanged(GameState state)
    {
        // The Revive state also runs PlayerDie: the craft explodes and hides while the player
        // decides whether to revive.
        if (state == GameState.Prepare)
        {
            PlayerPrepare();
        }
        else if (state == GameState.Playing)
        {
            PlayerLiving();
        }
        else if (state == GameState.Revive)
        {
            PlayerDie();
        }
    }

    private void Awake()
    {
        // The newest instance wins: an existing one has its whole GameObject destroyed at once and
        // is replaced.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(Instance.gameObject);
            Instance = this;
        }
    }

    private void OnDestroy()
    {
        // Clears the reference only when it still points here, so destroying an old instance does
        // not null out its replacement.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Set while the button is held, so any running FixRotation coroutine stops as soon as steering
    /// resumes.
    /// </summary>
    private bool stopFixRotation;

    void Update()
    {
        if (playerState == PlayerState.Living)
        {
            if (Input.GetMouseButton(0))
            {
                stopFixRotation = true;
                // Viewport x runs from 0 to 1, so below 0.5 means the left half of the screen is
                // held.
                float x = Camera.main.ScreenToViewportPoint(Input.mousePosition).x;
                float z = transform.eulerAngles.z;
                // eulerAngles.z is reported in 0..360; mapping it to -180..180 turns 350 into -10,
                // so it can be compared with plus or minus limitZAngle.
                z = z > 180 ? z - 360 : z;
                if (x < 0.5f)
                {
                    // One step can overshoot limitLeft; on the next held frame the else branch
                    // snaps x back onto the limit.
                    if (transform.position.x > limitLeft)
                    {
                        transform.position += Vector3.left * movingLeftAndRightSpeed * Time.deltaTime;
                    }
                    else
                    {
                        transform.position = new Vector3(limitLeft, transform.position.y, transform.position.z);
                    }
                    // Steering left tilts toward positive z and steering right toward negative z.
                    // The snap also zeroes x and y rotation.
                    if (z < limitZAngle)
                    {
                        transform.eulerAngles += new Vector3(0, 0, turingSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.eulerAngles = new Vector3(0, 0, limitZAngle);
                    }
                }
                else
                {
                    if (transform.position.x < limitRight)
                    {
                        transform.position += Vector3.right * movingLeftAndRightSpeed * Time.deltaTime;
                    }
                    else
                    {
                        transform.position = new Vector3(limitRight, transform.position.y, transform.position.z);
                    }
                    if (z > -limitZAngle)
                    {
                        transform.eulerAngles -= new Vector3(0, 0, turingSpeed * Time.deltaTime);
                    }
                    else
                    {
                        transform.eulerAngles = new Vector3(0, 0, -limitZAngle);
                    }
                }
            }
            // When the button is released, the craft starts easing its tilt back to level.
            if (Input.GetMouseButtonUp(0))
            {
                StartCoroutine(FixRotation());
            }
            // Forward motion runs on every Living frame, whether or not there is input.
            transform.position += Vector3.forward * MovingSpeed * Time.deltaTime;
        }
    }

    void PlayerPrepare()
    {
        PlayerState = PlayerState.Prepare;

        meshRender = GetComponent<MeshRenderer>();
        meshCollider = GetComponent<MeshCollider>();
        // The selected character in CharacterManager supplies the mesh, material, collider mesh
        // and trail offsets.
        CharacterInfo ci = CharacterManager.Instance.characters[CharacterManager.Instance.SelectedIndex].GetComponent<CharacterInfo>();
        Mesh mesh = ci.GetComponent<MeshFilter>().sharedMesh;
        GetComponent<MeshFilter>().mesh = mesh;
        meshRender.material = ci.GetComponent<Renderer>().sharedMaterial;
        meshCollider.sharedMesh = mesh;
        lefTrail.transform.localPosition = ci.leftTrail.localPosition;
        rightTrail.transform.localPosition = ci.rightTrail.localPosition;

        MovingSpeed = minForwardSpeed;
        // A new explosion instance is created on each PlayerPrepare call and stays inactive until
        // PlayerExplodeParticle activates it.
        playerExplode = Instantiate(playerExplodePrefab, Vector3.zero, Quaternion.identity).GetComponent<ParticleSystem>();
        playerExplode.gameObject.SetActive(false);
        meshRender.enabled = false;
        lefTrail.SetActive(false);
        rightTrail.SetActive(false);
    }

    void PlayerLiving()
    {
        PlayerState = PlayerState.Living;
        meshRender.enabled = true;
        lefTrail.SetActive(true);
        rightTrail.SetActive(true);
        // FlashingPlayer turns the collider off for flashingTime, so there are no trigger hits
        // right after spawning.
        StartCoroutine(FlashingPlayer());
        StartCoroutine(IncreaseForwardSpeed());
    }

    void PlayerDie()
    {
        PlayerState = PlayerState.Die;
        SoundManager.Instance.PlaySound(SoundManager.Instance.gameOver, true, 1);
        StartCoroutine(PlayExplodeParticle());
        meshRender.enabled = false;
        lefTrail.SetActive(false);
        rightTrail.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        // The Living check makes a Finish trigger hit after death do nothing.
        if (other.CompareTag("Finish") && playerState == PlayerState.Living)
        {
            StartCoroutine(SetGameState());
        }
    }

    IEnumerator SetGameState()
    {
        ShareManager.Instance.CreateScreenshot();
        // Waits one frame after the screenshot request before PlayerDie hides the mesh and trails.
        yield return null;
        PlayerDie();
        // A player who has already been revived once goes to game over; otherwise the revive offer
        // is shown.
        if (GameManager.Instance.IsRevived)
        {
            GameManager.Instance.GameOver();
        }
        else
        {
            GameManager.Instance.Revive();
        }
    }

    IEnumerator PlayExplodeParticle()
    {
        playerExplode.gameObject.SetActive(true);
        playerExplode.transform.position = transform.position;
        playerExplode.Play();
        // Deactivates the explosion after its start lifetime, so the next death can reuse the same
        // instance.
        yield return new WaitForSeconds(playerExplode.main.startLifetimeMultiplier);
        playerExplode.gameObject.SetActive(false);
    }

    /// <summary>
    /// Over 0.5 seconds, interpolates the raw z angle toward 0 or 360, whichever is the near level
    /// angle: z=340 (that is -20) runs 340 to 360, and z=15 runs 15 to 0. Holding the button again
    /// aborts it through stopFixRotation.
    /// </summary>
    IEnumerator FixRotation()
    {
        stopFixRotation = false;
        float zAngle = transform.eulerAngles.z;
        zAngle = zAngle > 180 ? zAngle - 360 : zAngle;

        float t = 0;
        float rotatingTime = 0.5f;
        float startZ = transform.eulerAngles.z;
        float endZ = 0;
        if (zAngle < 0)
        {
            endZ = 360;
        }
        else
        {
            endZ = 0;
        }
        while (t < rotatingTime)
        {
            if (stopFixRotation)
            {
                yield break;
            }

            // On the last step t can pass rotatingTime; Mathf.Lerp clamps a factor above 1, so z
            // lands exactly on endZ.
            t += Time.deltaTime;
            float factor = t / rotatingTime;
            Vector3 newRotation = transform.eulerAngles;
            newRotation.z = Mathf.Lerp(startZ, endZ, factor);
            transform.eulerAngles = newRotation;
            yield return null;
        }
    }

    /// <summary>
    /// Checks once per frame while Living. With distanceToIncreaseForwardSpeed 300, speed rises at
    /// scores 300, 600 and so on. Once the speed reaches maxForwardSpeed it is clamped and the
    /// coroutine ends.
    /// </summary>
    IEnumerator IncreaseForwardSpeed()
    {
        while (playerState == PlayerState.Living)
        {
            if (MovingSpeed < maxForwardSpeed)
            {
                if (ScoreManager.Instance.Score % distanceToIncreaseForwardSpeed == 0 && oldScore != ScoreManager.Instance.Score)
                {
                    MovingSpeed += forwardSpeedIncreaseAmount;
                    oldScore = ScoreManager.Instance.Score;
                }
            }
            else
            {
                MovingSpeed = maxForwardSpeed;
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Toggles the renderer about every 0.03 s for flashingTime seconds. turn flips sign on each
    /// pass, so the first pass hides the mesh. The mesh and collider are both back on at the end.
    /// </summary>
    IEnumerator FlashingPlayer()
    {
        meshCollider.enabled = false;
        float t = 0;
        float startTime = Time.time;
        float turn = 1;
        while (t < flashingTime)
        {
            t = Time.time - startTime;
            turn = turn * (-1);
            if (turn < 0)
            {
                meshRender.enabled = false;
            }
            else
            {
                meshRender.enabled = true;
            }
            yield return new WaitForSeconds(0.03f);
        }
        meshRender.enabled = true;
        meshCollider.enabled = true;
    }
}
