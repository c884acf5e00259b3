/*
 * Builds punch states for PunchCursor.ChangeState. Rotate and Power are created by the Zenject
 * container, which fills their constructors from its bindings plus constructorArgs. NotShown gives
 * null, and PunchCursor reads null as the order to hide the cursor.
 */
using ModestTree;
using Zenject;

namespace QuickGolf
{
    /// <summary>
    /// Maps a PunchStates value to its state; NotShown has none and yields null.
    /// </summary>
    public class PunchStateFactory
    {
        private DiContainer container;

        public PunchStateFactory(DiContainer container)
        {
            this.container = container;
        }

        public PunchState Create(PunchStates state, params object[] constructorArgs)
        {
            switch (state)
            {
                case PunchStates.NotShown:
                    return null;
                case PunchStates.Rotate:
                    return container.Instantiate<PunchStateRotate>(constructorArgs);
                case PunchStates.Power:
                    return container.Instantiate<PunchStatePower>(constructorArgs);
            }
            Assert.That(false);
            return null;
        }
    }
}
