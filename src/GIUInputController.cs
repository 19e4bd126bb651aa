/*
 * Turns configured key codes and, on Android TV, analog axes into one-shot button presses. Awake
 * removes the more-games panels on Android TV, builds three latch lists and publishes the
 * instance. A coroutine started in Start polls Up, Right, Down and Left each frame on latch list 2
 * and raises VerticalInputEvent for Up or Down. Other callers query InputActive, which maps a
 * ButtunType to its InputKeyCode and checks keys before axes; latched axis names keep a held stick
 * from firing again until it drops below 0.3.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalderexMoreGames;

public class GIUInputController : MonoBehaviour {
    public AnimationCurve androidTvAnimationCurve;
    public InputKeyCode okButton;
    public InputKeyCode backButton;
    public InputKeyCode rightButton;
    public InputKeyCode leftButton;
    public InputKeyCode upButton;
    public InputKeyCode downButton;
    public InputKeyCode jumpButton;
    /// <summary>
    /// Assigned in Awake, so it stays null until a controller has awoken and points at the last one
    /// to do so.
    /// </summary>
    private static GIUInputController instance;
    /// <summary>
    /// Indexed by buttonAxisId; each list holds axis names that have already fired and are still
    /// held past the threshold.
    /// </summary>
    private LinkedList<string>[] buttonAxis;

    public enum ButtunType {
        Ok,
        Back,
        Right,
        Left,
        Up,
        Down,
        Jump
    }
    /// <summary>
    /// Starts as an empty delegate, so it is not null unless a caller assigns null.
    /// </summary>
    public System.Action VerticalInputEvent = delegate() {};

    public static GIUInputController Instance {
        get {
            return instance;
        }
    }
    
    void Awake () {
        if (PlatformChecker.PlatformType == PlatformTypes.ANDROID_TV)
        {
            MoreGamePanelLoader androidTvPanelLoader = FindObjectOfType<MoreGamePanelLoader>();

            if (androidTvPanelLoader)
            {
                Destroy(androidTvPanelLoader.gameObject);
            }

            MoreGamesPanelController androidTvPanelController = FindObjectOfType<MoreGamesPanelController>();

            if (androidTvPanelController)
            {
                Destroy(androidTvPanelController.gameObject);
            }
        }

        // Any buttonAxisId passed to InputActive must be 0, 1 or 2, or indexing buttonAxis throws.
        buttonAxis = new LinkedList<string>[ 3 ];

        for(int i = 0; i < buttonAxis.Length; i ++) {
            buttonAxis[ i ] = new LinkedList<string>();
        }
        instance = this;
    }


    void Start() {
        StartCoroutine(InputEvents());
    }

    IEnumerator InputEvents() {
        // Skips the first frame before polling begins.
        yield return null;

        while( true ) {

            yield return null;

            // Up and Down share latch list 2 and raise the same event, so handlers cannot tell the
            // direction from the event alone.
            if(InputActive(ButtunType.Up, 2)) {

                if( VerticalInputEvent != null && !VerticalInputEvent.Target.Equals("null")) {

                    VerticalInputEvent();

                }
            }
            // Right and Left are still polled so their axis latches on list 2 get set and cleared,
            // though nothing is raised.
            if( InputActive( ButtunType.Right, 2 ) ) { }
            if(InputActive(ButtunType.Down, 2)) {

                if( VerticalInputEvent != null && !VerticalInputEvent.Target.Equals("null")) {

                    VerticalInputEvent();

                }
            }
            if(InputActive(ButtunType.Left, 2)) { }
        }
    }

    public void ResetInput() {
        // Clears only latch list 0, so axes held there can fire again; lists 1 and 2 keep their
        // latches.
        buttonAxis[0] = new LinkedList<string>();
    }

    public bool InputActive(ButtunType type, int buttonAxisId = 0) {

        List<KeyCode> keyCodes = new List<KeyCode>();
        List<string> unityAxisInputNames = new List<string>();
        // Zero means no axis direction; Ok and Back keep it, so only their key codes are checked.
        int axisOrientation = 0;

        switch (type) {
            case ButtunType.Ok:
                keyCodes = okButton.keyCodes;
                unityAxisInputNames = okButton.unityAxisInputNames;
                break;
            case ButtunType.Back:
                keyCodes = backButton.keyCodes;
                unityAxisInputNames = backButton.unityAxisInputNames;
                break;
            case ButtunType.Right:
                keyCodes = rightButton.keyCodes;
                unityAxisInputNames = rightButton.unityAxisInputNames;
                axisOrientation = 1;
                break;
            case ButtunType.Left:
                keyCodes = leftButton.keyCodes;
                unityAxisInputNames = leftButton.unityAxisInputNames;
                axisOrientation = -1;
                break;
            case ButtunType.Up:
                keyCodes = upButton.keyCodes;
                unityAxisInputNames = upButton.unityAxisInputNames;
                axisOrientation = 1;
                break;
            case ButtunType.Down:
                keyCodes = downButton.keyCodes;
                unityAxisInputNames = downButton.unityAxisInputNames;
                axisOrientation = -1;
                break;
            case ButtunType.Jump:
                keyCodes = jumpButton.keyCodes;
                unityAxisInputNames = jumpButton.unityAxisInputNames;
                axisOrientation = 1;
                break;
        }

        return InputActive(keyCodes, unityAxisInputNames, axisOrientation, buttonAxisId);
    }

    private bool InputActive(List<KeyCode> keyCodes, List<string> unityAxisInputNames, int axisOrientation, int buttonAxisId) {

        // A configured key pressed this frame wins at once and leaves the axis latches unchanged.
        foreach (KeyCode keyCode in keyCodes)
		{
			if (UnityEngine.Input.GetKeyDown(keyCode))
			{
				return true;
			}
		}


        if( PlatformChecker.PlatformType == PlatformTypes.ANDROID_TV && axisOrientation != 0 && unityAxisInputNames != null ) {

            foreach (string unityAxisInputName in unityAxisInputNames)

			{

				// For Down (orientation -1): -0.5 matches sign and size and fires once; -0.5 next
				// frame is already latched, so nothing; -0.1 unlatches it so it can fire again.
				float axisValue = UnityEngine.Input.GetAxis(unityAxisInputName);

				// Fires on the first frame an axis reaches 0.3 in the matching sign, then latches
				// that name so holding it does not repeat.
				if(NegativeNumber(axisValue) == NegativeNumber(axisOrientation) && Mathf.Abs(axisValue) >= 0.3f && !buttonAxis[buttonAxisId].Contains(unityAxisInputName)) 
				{

					buttonAxis[buttonAxisId].AddLast(unityAxisInputName);
					return true;	
				}
				else if(Mathf.Abs(axisValue) < 0.3f && buttonAxis[buttonAxisId].Contains(unityAxisInputName)) {

				    // Dropping below 0.3 in either direction releases the latch for this name.
				    RemoveAllInputByName(unityAxisInputName, buttonAxisId);
				}
			}
		}

        return false;
    }

    private void RemoveAllInputByName(string name, int buttonAxisId) {
        // LinkedList.Remove drops only the first match, so it loops until Remove returns false to
        // clear every copy.
        while (buttonAxis[buttonAxisId].Remove(name)) {
        }
    }

    private bool NegativeNumber(float number) {
        // Zero counts as non-negative, so it shares a sign with positive orientations.
        return number < 0;
    }
}

/// <summary>
/// Serializable so Unity shows and saves each button's key and axis lists in the inspector.
/// </summary>
[Serializable]
public class InputKeyCode {
    public List<KeyCode> keyCodes;
    public List<string> unityAxisInputNames;
}
