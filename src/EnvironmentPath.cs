using System;
using System.Collections.Generic;
using UnityEngine;

namespace BeltezaGames
{
    /// <summary>
    /// One environment: its segment prefabs (or, in GameManager's pool, their copies) and its
    /// ground colour.
    /// </summary>
    [Serializable]
    public class EnvironmentPath
    {
        public List<GameObject> listPath = new List<GameObject>();
        public Color groundColor;
    }
}
