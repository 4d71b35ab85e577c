// Stands in for the on-screen joystick of a third-party Unity asset (global Joystick): while held it reports the stick vector on every physics step.
using UnityEngine;
using UnityEngine.Events;

public class Joystick : MonoBehaviour
{
    public class VectorEvent : UnityEvent<Vector2>
    {
    }

    public UnityEvent<Vector2> OnValueChanged = new VectorEvent();

    private Vector2 held = Vector2.zero;

    // The player stand-in's `joy X Y`: holds the stick at v; Hold(Vector2.zero) lets go and reports zero once.
    public void Hold(Vector2 v)
    {
        held = v;
        if (held == Vector2.zero)
        {
            OnValueChanged.Invoke(Vector2.zero);
        }
    }

    private void FixedUpdate()
    {
        if (held != Vector2.zero)
        {
            OnValueChanged.Invoke(held);
        }
    }
}
