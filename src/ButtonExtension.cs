/*
 * Turns a held pointer into a repeating event: pointer down sets a flag, pointer up clears it, and
 * Update invokes onPress once every frame while the flag is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonExtension : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    //按住时每帧调用
    public UnityEvent onPress = new UnityEvent();
    private bool isPress;

    public void OnPointerDown(PointerEventData eventData)
    {
        isPress = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPress = false;
    }

    void Update()
    {
        if (isPress)
        {
            onPress.Invoke();
        }
    }
}
