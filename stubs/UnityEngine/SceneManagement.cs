// Stand-in for Unity's UnityEngine.SceneManagement; the scenes are the ones the host registered with EngineLoop.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // as in Unity, the scene is loaded at the end of the frame
        public static void LoadScene(int sceneBuildIndex) { EngineLoop.sceneToLoad = sceneBuildIndex; }
    }
}

// Stand-in for Unity IAP: levelManager only has "using" it, and a namespace exists in an assembly only with a type in it
namespace UnityEngine.Purchasing
{
    internal class purchasingNamespace { }
}

// Stand-in for Unity's Standard Assets image effects: the blur on the main camera is only turned on and off
namespace UnityStandardAssets.ImageEffects
{
    /// <summary>
    /// Draws no blur, unlike the Standard Assets Blur.
    /// </summary>
    public class Blur : UnityEngine.Behaviour { }
}
