using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer events need an EventSystem, and for a sprite a collider plus a Physics2DRaycaster on the
/// camera.
/// </summary>
public class HoverCircle : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public MakeTheCircleGoRound CircleGame;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Set on every Play so hover flags reach the running game.
    /// </summary>
    internal void SetGameScript(MakeTheCircleGoRound circleGame)
    {
        CircleGame = circleGame;
    }

    

    public void OnPointerEnter(PointerEventData eventData)
    {
        CircleGame.CursorInCircle = true;
        Debug.Log("enter");
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CircleGame.CursorInCircle = false;
    }
}
