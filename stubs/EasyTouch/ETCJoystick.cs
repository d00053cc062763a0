// Stand-in for Easy Touch Controls' joystick: only its two events. The host plays the finger by
// raising them: onMove with the stick's direction while dragging, onTouchUp when the finger lifts.
using UnityEngine;
using UnityEngine.Events;

public class ETCJoystick : MonoBehaviour
{
    public UnityEvent<Vector2> onMove = new UnityEvent<Vector2>();
    public UnityEvent onTouchUp = new UnityEvent();
}
