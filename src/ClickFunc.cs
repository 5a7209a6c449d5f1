/*
 * Forwards UI pointer down, drag and up events on this object to a NewPlayerCtrl, which is taken
 * from NewGameCtrl.Instance.PlayerCtrl when none is assigned by the time the object is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickFunc : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public NewPlayerCtrl touch; 
    void OnEnable()
    {
        if (touch == null)
        {
            touch = NewGameCtrl.Instance.PlayerCtrl;
        }
    }
    /// <summary>
    /// OnEnable only fills touch while it is null, so when NewGameCtrl.ChangePlaySkin swaps in a
    /// new player this call is the way to point the events at it.
    /// </summary>
    public void SetPlayer(NewPlayerCtrl player)
    {
        touch = player;
    }
    public void OnDrag(PointerEventData eventData)
    {
       
        touch.OnDrag();
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        touch.OnDown();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        touch.OnUp();
    }

    void Start()
    {
    }
}
