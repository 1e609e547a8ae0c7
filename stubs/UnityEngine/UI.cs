// Stand-in for Unity's UI package: the components that the game's scripts and views use.
namespace UnityEngine.UI;

public class Slider : Behaviour
{
    public float value;
    internal override string shows { get { return "slider " + value; } }
}

public class Image : Behaviour
{
    public Sprite sprite;
    internal override string shows { get { return enabled && sprite != null ? "image " + sprite.name : null; } }
}

public class ScrollRect : Behaviour
{
    public float horizontalNormalizedPosition;
}

public class Text : Behaviour
{
    public string text;
    internal override string shows { get { return "\"" + text + "\""; } }
}

// onClick is what a press runs; the views wire it.
public class Button : Behaviour
{
    public System.Action onClick;
    internal override string shows { get { return "button"; } }
}
