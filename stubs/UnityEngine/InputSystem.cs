// Stand-in for the Unity engine: the input system's gamepad, fed by the example.
namespace UnityEngine.InputSystem
{
    public class ButtonControl
    {
        public float value;

        public float ReadValue() => value;
    }

    public class Gamepad
    {
        public static Gamepad current;
        public readonly ButtonControl leftTrigger = new ButtonControl(), rightTrigger = new ButtonControl();
    }

    public class InputSettings
    {
        public enum BackgroundBehavior { IgnoreFocus }

        public BackgroundBehavior backgroundBehavior;
    }

    public static class InputSystem
    {
        public static readonly InputSettings settings = new InputSettings();
    }
}
