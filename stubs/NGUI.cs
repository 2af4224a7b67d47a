// Stand-in for the NGUI widgets the game uses. The host sets a slider's value as the player would
// and sends its functionName to its eventReceiver; a tap on a widget's object sends OnPress/OnClick.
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
    public float sliderValue;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";

    /// <summary>The player moves the slider.</summary>
    public void Slide(float value)
    {
        sliderValue = Mathf.Clamp(value, 0, 1);
        if (eventReceiver) eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
}
