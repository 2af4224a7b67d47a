// Stand-in for the NGUI widgets the game uses. A slider whose value changes, set from code or slid
// by the player, sends its functionName to its eventReceiver; a tap on a widget's object sends
// OnPress/OnClick.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UISlider : MonoBehaviour
{
    float current;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";

    public float sliderValue
    {
        get => current;
        set
        {
            if (current == value) return;
            current = value;
            if (eventReceiver) eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>The player moves the slider.</summary>
    public void Slide(float value) => sliderValue = Mathf.Clamp(value, 0, 1);
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
}
