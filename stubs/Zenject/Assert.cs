// Stand-in for ModestTree.Assert, the assertion helper shipped with Zenject.
using System;

namespace ModestTree
{
    public static class Assert
    {
        public static void That(bool condition)
        {
            if (!condition) throw new InvalidOperationException("Assert hit!");
        }
    }
}
