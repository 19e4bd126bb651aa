/*
 * Moves focus between AndroidTVSelectedItem components on Android TV and disables itself on other
 * platforms. After inputWaitTime it resets input, takes the first already-selected item and turns
 * input on. Each frame, a direction press starts SelectNewButton toward the linked neighbour. If
 * that link is missing or inactive and isDirectNull is false, it falls back to a nearest-item
 * search by position. Ok deselects the item and clicks it. The same loop moves focus away from an
 * item that has become inactive and restores Selected two seconds after it is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class AndroidTVSelector : MonoBehaviour {

    /// <summary>
    /// Delay in seconds before OnStart enables input.
    /// </summary>
    public float inputWaitTime = 1f;

    /// <summary>
    /// Pool used by the position searches; LoadOtherItems can append to it.
    /// </summary>
    public List<AndroidTVSelectedItem> items;
    public GameObject[] otherItemsRoot;
    
    public AndroidTVSelectedItem selectedItem;

    public bool InputActive
    {
        get
        {
            return inputActive;
        }
        set
        {
            inputActive = value;
        }
    }

    void Awake()
    {
        if (PlatformChecker.PlatformType != PlatformTypes.ANDROID_TV)
        {
            // The timer is set only here, on the disabled path; on Android TV it starts at 0, so
            // the auto-check runs as soon as input is active.
            selectedItemAutoCheckerWaitTimer = Time.time;
            enabled = false;
        }
    }
    void Start()
    {
        StartCoroutine(OnStart());
    }

    IEnumerator OnStart()
    {
        yield return new WaitForSeconds(inputWaitTime);
        GIUInputController.Instance.ResetInput();
        // If no item is already selected, selectedItem keeps its assigned value, and Update does
        // nothing while that is null.
        foreach(AndroidTVSelectedItem item in items)
        {
            if (item.Selected)
            {
                selectedItem = item;
                break;
            }
        }

        InputActive = true;
    }
    void Update()
    {
        // Input waits until an item is selected.
        if (InputActive && selectedItem != null)
        {
            // Each direction is checked on its own, so two presses in one frame start two
            // coroutines.
            if (GIUInputController.Instance.InputActive(GIUInputController.ButtunType.Left))
            {
                float time = 0f;
                if (selectedItem.nextButtons.LeftArrow != null)
                {
                    selectedItem.nextButtons.LeftArrow.ClickOkButton();
                    time = .5f;
                }
                StartCoroutine(SelectNewButton(selectedItem.nextButtons.Left, time, -1, 0));
            }
            if (GIUInputController.Instance.InputActive(GIUInputController.ButtunType.Right))
            {
                float time = 0f;
                if (selectedItem.nextButtons.RightArrow != null)
                {
                    selectedItem.nextButtons.RightArrow.ClickOkButton();
                    time = .5f;
                }
                StartCoroutine(SelectNewButton(selectedItem.nextButtons.Right, time, 1, 0));
            }
            if (GIUInputController.Instance.InputActive(GIUInputController.ButtunType.Up))
            {
                StartCoroutine(SelectNewButton(selectedItem.nextButtons.Up, 0, 0, 1));
            }
            if (GIUInputController.Instance.InputActive(GIUInputController.ButtunType.Down))
            {
                StartCoroutine(SelectNewButton(selectedItem.nextButtons.Down, 0, 0, -1));
            }
            if (GIUInputController.Instance.InputActive(GIUInputController.ButtunType.Ok))
            {
                // Clearing Selected here lets the auto-check below restore it two seconds later.
                selectedItem.Selected = false;
                if (selectedItem.buttonClick != null)
                {
                    selectedItem.ClickOkButton();
                }
            }

            if(selectedItem != null && Time.time > selectedItemAutoCheckerWaitTimer)
            {
                if (!selectedItem.gameObject.activeSelf)
                {
                    // Xpos is 0 and Ypos is -1, so if the Right link cannot be used, the fallback
                    // searches downward. A new attempt starts each frame while the item stays
                    // inactive, and each one waits 0.5 s.
                    StartCoroutine(SelectNewButton(selectedItem.nextButtons.Right, 0.5f, 0, -1, true));
                }
                // One restore is queued at a time while unselected.
                if (!selectedItem.Selected && !reActivating)
                {
                    reActivating = true;
                    StartCoroutine(ReActivatedSelectedItem(2f));
                }
            }
        }
    }

    /// <summary>
    /// Setting Selected again also restarts the item's scale curve and may trigger its auto-click.
    /// </summary>
    IEnumerator ReActivatedSelectedItem(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        selectedItem.Selected = true;
        reActivating = false;
    }
    void OnDisable()
    {
        // Deactivating the object stops its coroutines, so a pending restore is queued again once active.
        reActivating = false;
    }
    IEnumerator SelectNewButton(AndroidTVSelectedItem newItem, float waitTime, int Xpos, int Ypos,bool autoCheckDisableItem=false)
    {
        yield return new WaitForSeconds(waitTime);
        // An auto-check move goes ahead only if the current item is still inactive after the wait;
        // ordinary moves always go ahead.
        if (!selectedItem.gameObject.activeSelf || !autoCheckDisableItem)
        {
            if (newItem != null && newItem.gameObject.activeSelf)
            {
                selectedItem.Selected = false;
                selectedItem = newItem;
                newItem.Selected = true;
            }
            else
            {
                // With isDirectNull set, an unusable link leaves focus where it is.
                if (!selectedItem.nextButtons.isDirectNull)
                {
                    AndroidTVSelectedItem goodItem = null;
                    // Horizontal presses fall back to GetHorizontalItem: left searches leftward and
                    // right searches rightward.
                    if (Xpos != 0)
                    {
                        if (Xpos < 0)
                        {
                            goodItem = GetHorizontalItem(selectedItem, false);
                        }
                        else
                        {
                            goodItem = GetHorizontalItem(selectedItem, true);
                        }
                    }
                    else
                    {
                        // Ypos below 0 searches down; 0 or above searches up.
                        if (Ypos < 0)
                            goodItem = GetVerticalItem(selectedItem, false);
                        else
                        {
                            goodItem = GetVerticalItem(selectedItem, true);
                        }
                    }
                    // If neither search finds an item, the current selection stays.
                    if (goodItem != null)
                    {
                        selectedItem.Selected = false;
                        selectedItem = goodItem;
                        goodItem.Selected = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps the items whose Y distance from oldItem is smallest, with exact ties kept together.
    /// Among those it picks the closest one strictly to the requested side. The 10000 start means
    /// anything 10000 or more units away is never considered.
    /// </summary>
    AndroidTVSelectedItem GetHorizontalItem(AndroidTVSelectedItem oldItem, bool right)
    {
        List<AndroidTVSelectedItem> tempItems = new List<AndroidTVSelectedItem>();
        float item_y_min = 10000f;
        foreach (AndroidTVSelectedItem item in items)
        {
            if (item != null && item.gameObject.activeSelf)
            {
                if (Mathf.Abs(item.transform.position.y - oldItem.transform.position.y) == item_y_min && (item != oldItem))
                {
                    tempItems.Add(item);
                    continue;
                }
                if (Mathf.Abs(item.transform.position.y - oldItem.transform.position.y) < item_y_min && (item != oldItem))
                {
                    tempItems.Clear();
                    item_y_min = Mathf.Abs(item.transform.position.y - oldItem.transform.position.y);
                    tempItems.Add(item);
                    continue;
                }
            }
        }

        AndroidTVSelectedItem tempItem = null;
        float item_x_min = 10000f;
        foreach (AndroidTVSelectedItem item in tempItems)
        {
            if (item != null && item.gameObject.activeSelf)
            {
                // The distance is tested before the side, but the bound only tightens for items on
                // the requested side. So with the old item at x 100 and row items at 80 and 140,
                // right picks 140 and left picks 80.
                if (Mathf.Abs(item.transform.position.x - oldItem.transform.position.x) < item_x_min)
                {
                    if (right)
                    {
                        if (!(oldItem.transform.position.x - item.transform.position.x < 0)) continue;
                    }
                    else
                    {
                        if (!(oldItem.transform.position.x - item.transform.position.x > 0)) continue;
                    }
                    item_x_min = Mathf.Abs(item.transform.position.x - oldItem.transform.position.x);
                    tempItem = item;
                }
            }
        }
        return tempItem;
    }
    /// <summary>
    /// Works like GetHorizontalItem with the axes swapped. For an old item at (0,0) and items at
    /// (0,50), (0,-30) and (20,10), only the first two share the nearest column. Up gives (0,50)
    /// and down gives (0,-30), while (20,10) is never a candidate.
    /// </summary>
    AndroidTVSelectedItem GetVerticalItem(AndroidTVSelectedItem oldItem, bool up)
    {
        List<AndroidTVSelectedItem> tempItems = new List<AndroidTVSelectedItem>();
        float item_x_min = 10000f;
        foreach (AndroidTVSelectedItem item in items)
        {
            if (item != null && item.gameObject.activeSelf)
            {
                if (Mathf.Abs(item.transform.position.x - oldItem.transform.position.x) == item_x_min && (item != oldItem))
                {
                    tempItems.Add(item);
                    continue;
                }
                if (Mathf.Abs(item.transform.position.x - oldItem.transform.position.x) < item_x_min && (item != oldItem))
                {
                    tempItems.Clear();
                    item_x_min = Mathf.Abs(item.transform.position.x - oldItem.transform.position.x);
                    tempItems.Add(item);
                    continue;
                }
            }
        }

        AndroidTVSelectedItem tempItem = null;
        float item_y_min = 10000f;
        foreach (AndroidTVSelectedItem item in tempItems)
        {
            if (item != null && item.gameObject.activeSelf)
            {
                if (Mathf.Abs(item.transform.position.y - oldItem.transform.position.y) < item_y_min)
                {
                    if (up)
                    {
                        // For up, the item must have a strictly greater Y than the old item; for
                        // down, a strictly smaller one.
                        if (!(oldItem.transform.position.y - item.transform.position.y < 0)) continue;
                    }
                    else
                    {
                        if (!(oldItem.transform.position.y - item.transform.position.y > 0)) continue;
                    }
                    item_y_min = Mathf.Abs(item.transform.position.y - oldItem.transform.position.y);
                    tempItem = item;
                }
            }
        }
        return tempItem;
    }

    void LoadAndroidTVSelectItemsInOtherRoot()
    {
        if (otherItemsRoot.Length > 0)
        {
            for (int i = 0; i < otherItemsRoot.Length; i++)
            {
                if (otherItemsRoot[i] == null)
                    continue;

                AndroidTVSelectedItem[] temp = otherItemsRoot[i].GetComponentsInChildren<AndroidTVSelectedItem>();
                foreach (AndroidTVSelectedItem tempItem in temp)
                {
                    // The Contains check skips components already in the list; new ones go at the
                    // end.
                    if (!items.Contains(tempItem))
                        items.Add(tempItem);
                }
            }
        }
    }
    /// <summary>
    /// The caller must run this with StartCoroutine; the roots are scanned after 2 s.
    /// </summary>
    public IEnumerator LoadOtherItems()
    {
        yield return new WaitForSeconds(2f);
        LoadAndroidTVSelectItemsInOtherRoot();
    }
    public AndroidTVSelectedItem GetSelectedItem()
    {
        return selectedItem;
    }
    public void SetSelect(AndroidTVSelectedItem item)
    {
        // Pass a non-null item.
        if (selectedItem != null)
            selectedItem.Selected = false;
        selectedItem = item;
        // Selecting restarts the item's curve timer and may fire its auto-click.
        selectedItem.Selected = true;
    }
    /// <summary>
    /// Disabling each item stops its Update, so the scale stays at its last value.
    /// </summary>
    public void StopAllAnimation()
    {
        foreach(AndroidTVSelectedItem item in items)
        {
            item.enabled = false;
        }
    }

    /// <summary>
    /// The auto-check in Update runs only once Time.time is past this value.
    /// </summary>
    float selectedItemAutoCheckerWaitTimer;

    /// <summary>
    /// Update reads input only while this is true; OnStart sets it.
    /// </summary>
    bool inputActive;

    /// <summary>
    /// Stays true while a restore is pending, so only one restore runs at a time.
    /// </summary>
    bool reActivating;

    public void SelectedItemAutoCheckWait(float sec)
    {
        // With sec at 3, neither moving away from an inactive item nor restoring a selection
        // happens for the next 3 s.
        selectedItemAutoCheckerWaitTimer = Time.time + sec;
    }
}
