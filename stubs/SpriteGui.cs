// Stand-in for the sprite and GUI package: its UIButton and PackedSprite components.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public int shownState;

    public void SetState(int state)
    {
        shownState = state;
    }
}

public class PackedSprite : MonoBehaviour
{
    public float width;
    public float height;
}
