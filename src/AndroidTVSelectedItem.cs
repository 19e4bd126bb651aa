/*
 * A focusable Android TV item. Setting Selected stores the current time, and while selected,
 * Update grows the X and Y scale by a shared curve evaluated at the time since selection, negated.
 * Deselecting resets the scale and puts the UIButton back to state 0. With isSelectedAutoClick
 * set, selecting also fires selectedClick after 0.05 s. ClickOkButton sets the button state to 1
 * and invokes buttonClick. NextButtons holds the neighbours the selector moves to, and StringEvent
 * is a UnityEvent that carries a string.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class AndroidTVSelectedItem : MonoBehaviour {

    public NextButtons nextButtons;

    public bool thisDefaultSelected;
    public bool isSelectedAutoClick;

    public StringEvent buttonClick;
    public StringEvent selectedClick;

    AnimationCurve curve;
    float timer;

    public bool Selected
    {
        get
        {
            return selected;
        }
        set
        {
            selected = value;

            // Resetting the timer restarts the scale curve from 0 every time focus changes.
            timer = Time.time;

            if(!value)
            {
                gameObject.transform.localScale = Vector3.one;

                SetSpriteActive(false);
            }
            else if (isSelectedAutoClick && gameObject.activeSelf)
                StartCoroutine(AutoClick());
        }
    }
    IEnumerator AutoClick()
    {
        yield return new WaitForSeconds(0.05f);
        // The listener's own method name is the argument; without persistent listeners nothing
        // fires.
        if (selectedClick != null && selectedClick.GetPersistentEventCount() > 0)
            selectedClick.Invoke(selectedClick.GetPersistentMethodName(0));
    }
    public void ClickOkButton()
    {
        SetSpriteActive(true);
        timer = Time.time;
        // The first persistent listener's method name is passed, or an empty string with none.
        buttonClick.Invoke(buttonClick.GetPersistentEventCount() > 0 ? buttonClick.GetPersistentMethodName(0) : "");
    }
    private void SetSpriteActive(bool active)
    {
        // An object without a UIButton leaves both the visual state and spriteActive unchanged.
        UIButton sprite = GetComponent<UIButton>();
        if (sprite != null)
        {
            spriteActive = active;
            if (active)
                sprite.SetState(1);
            else
                sprite.SetState(0);
        }
    }
    void Awake()
    {
        if (PlatformChecker.PlatformType == PlatformTypes.ANDROID_TV)
        {
            // The curve is set only on Android TV, the only platform on which Update reads it.
            curve = GIUInputController.Instance.androidTvAnimationCurve;

            if (thisDefaultSelected)
            {
                // The flag is cleared so the default selection happens once.
                thisDefaultSelected = false;
                Selected = true;
            }
        }
    }
    void Update()
    {
        if (PlatformChecker.PlatformType == PlatformTypes.ANDROID_TV && (Selected))
        {
            // The offset is 0 at selection and then goes negative, so 0.5 s later the curve is
            // evaluated at -0.5.
            float focusTimeOffset = timer - Time.time;
            // Only X and Y grow; Z stays at 1.
            gameObject.transform.localScale = Vector3.one + new Vector3(
                curve.Evaluate(focusTimeOffset), curve.Evaluate(focusTimeOffset), 0f);
        }
    }
    bool spriteActive;
    bool selected;
}
[System.Serializable]
public class NextButtons
{
    /// <summary>
    /// When true, the selector does not fall back to a position search if a direction link is
    /// missing or inactive.
    /// </summary>
    [HideInInspector]
    public bool isDirectNull;

    public AndroidTVSelectedItem Up;
    public AndroidTVSelectedItem Down;
    public AndroidTVSelectedItem Left;
    public AndroidTVSelectedItem Right;

    /// <summary>
    /// Arrow items are clicked on a left or right press, and the move then waits 0.5 s.
    /// </summary>
    [HideInInspector]
    public AndroidTVSelectedItem LeftArrow;
    [HideInInspector]
    public AndroidTVSelectedItem RightArrow;

    /// <summary>
    /// This is a shallow copy: the clone refers to the same item components.
    /// </summary>
    public NextButtons Clone()
    {
        return new NextButtons()
        {
            Up = this.Up,
            Down = this.Down,
            Left = this.Left,
            Right = this.Right,
            LeftArrow = this.LeftArrow,
            RightArrow = this.RightArrow,
            isDirectNull = this.isDirectNull,
        };
    }
}
[System.Serializable]
public class StringEvent : UnityEvent<string>
{

}
