using UnityEngine;

namespace DranoVel
{
    /// <summary>
    /// Singleton that holds the character prefabs and the selected one, kept in PlayerPrefs.
    /// </summary>
    public class CharacterManager : MonoBehaviour
    {
        public static CharacterManager Instance { get; private set; }

        public GameObject[] characters;

        public int SelectedIndex
        {
            get { return PlayerPrefs.GetInt("SelectedCharacter", 0); }
        }

        private void Awake()
        {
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
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
