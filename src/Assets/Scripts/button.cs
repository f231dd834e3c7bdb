using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

// game button: touch down and touch up each send an event, and its icon shows one of its sprites

public class button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    //settings
    public bool interactable = true;
    public Image swapSpriteGraphics;
    public Sprite[] sprites;

    //events
    public UnityEvent pointerDown = new UnityEvent();
    public UnityEvent pointerUp = new UnityEvent();
    //-------------------------------------------------------------------------

    public void OnPointerDown(PointerEventData eventData)
    {
        if (interactable) pointerDown.Invoke();
    }
    //-------------------------------------------------------------------------

    public void OnPointerUp(PointerEventData eventData)
    {
        if (interactable) pointerUp.Invoke();
    }
    //-------------------------------------------------------------------------

    public void swapSprite(int number)
    {
        swapSpriteGraphics.sprite = sprites[number];
    }
    //-------------------------------------------------------------------------

    // turn touches on and off
    public void setActive(bool active)
    {
        interactable = active;
    }
}
