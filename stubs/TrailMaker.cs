// Stand-in for the game's trail renderer script (Unity is not available here); draws nothing.
using UnityEngine;

public class TrailMaker : MonoBehaviour
{
    public bool emit;
    public void Clear() { } // nothing drawn, nothing to clear
}
