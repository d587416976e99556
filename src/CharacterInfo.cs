using UnityEngine;

/// <summary>
/// Sits on each character prefab: where its two trails start.
/// </summary>
public class CharacterInfo : MonoBehaviour
{
    public Transform leftTrail;
    public Transform rightTrail;
}
