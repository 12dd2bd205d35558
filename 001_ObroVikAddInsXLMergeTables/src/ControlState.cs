/*
 * Defines three named states for a control: up, focused and pressed.
 */
namespace ObroVik.AddIns.XLMergeTables
{
    internal enum ControlState
    {
        isUp,
        isFocused,
        isPressed,
    }
}
