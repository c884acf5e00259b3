using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// Empty MonoBehaviour that lets plain classes run coroutines.
    /// </summary>
    public class AsyncProcessor : MonoBehaviour
    {
    }
}
