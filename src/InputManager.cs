/*
 * Records the available input methods as flags when the scene starts. The query methods take a
 * Button and answer from this state.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{

    public InputSchemaType InputSchema;

    [System.Flags]
    public enum InputSchemaType
    {
        _None = 0 << 0,

        Mouse = 1,
        MultiTouch = 2,
        /// <summary>
        /// TwoInOne equals Mouse | MultiTouch, so a device reporting both ends up with this value.
        /// </summary>
        TwoInOne = 3,

        UniTouch = 4,

        GamePad = 8,
        Keyboard = 16
    }
    
    void Start()
    {
        if (Input.mousePresent)
        {
            // Flags are OR-ed into any value already set in the inspector.
            InputSchema = InputSchema | InputSchemaType.Mouse;
        }

        if (Input.multiTouchEnabled)
        {
            InputSchema = InputSchema | InputSchemaType.MultiTouch;
        }
    }

    void OnGUI()
    {
    }

    /// <summary>
    /// Answers true while no touch is active, and false otherwise.
    /// </summary>
    public bool IsOver(Button button)
    {
        if (Input.touchCount < 1)
        {
            return true;
        }


        return false;
    }

    public bool IsDown(Button button)
    {
        return false;
    }




    public bool WasOverTriggered(Button button)
    {
        return false;
    }

    public bool WasOutTriggered(Button button)
    {
        return false;
    }

    public bool WasDownTriggered(Button button)
    {
        return false;
    }

    public bool WasUpTriggered(Button button)
    {
        return false;
    }

    public bool WasClickTriggered(Button button)
    {
        return false;
    }


}
