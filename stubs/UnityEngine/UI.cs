// Stand-in for the Unity engine (UnityEngine.UI), not the engine: just the types the add-on uses.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
