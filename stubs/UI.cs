// Stand-in of Unity's API for running the game's scripts here, not the engine: UI, scenes and the virtual camera.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        internal static int activeIndex;

        /// <summary>Makes the build index active and destroys every object that DontDestroyOnLoad did not keep.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            activeIndex = sceneBuildIndex;
            foreach (GameObject o in Engine.objects.ToArray())
                if (!o.kept) Engine.Kill(o);
        }

        public static Scene GetActiveScene() => new Scene(activeIndex);
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : Behaviour
    {
        public Transform Follow;
    }
}
