// Stand-in for Unity's UI components.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Button : Component
{
    public bool interactable = true;
}
