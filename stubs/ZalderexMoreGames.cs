// Stand-in for the cross-promotion SDK: its loader and panel, plain components.
using UnityEngine;

namespace ZalderexMoreGames
{
    public class MoreGamePanelLoader : MonoBehaviour
    {
    }

    public class MoreGamesPanelController : MonoBehaviour
    {
    }
}
