// Stand-in of the Unity engine's API (UnityEngine.UI and UnityEngine.SceneManagement), so that the
// scripts in src/ build and run here: only what they call, and what example/ needs to load scenes.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>What builds each scene, by name (stand-in only: example/ fills it).</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>Swaps the scene for the named one; static fields keep their values.</summary>
        public static void LoadScene(string sceneName)
        {
            GameObject.scene.Clear();
            scenes[sceneName]();
        }
    }
}
