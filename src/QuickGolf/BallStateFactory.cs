/*
 * Maps a BallStates value to a concrete BallState created by the Zenject container. The container
 * injects the state's bound dependencies, such as its Settings block, and uses constructorArgs for
 * any remaining parameters.
 */
using ModestTree;
using Zenject;

namespace QuickGolf
{
    public class BallStateFactory
    {
        private DiContainer container;

        public BallStateFactory(DiContainer container)
        {
            this.container = container;
        }

        public BallState Create(BallStates state, params object[] constructorArgs)
        {
            switch (state)
            {
                case BallStates.Dead:
                    return container.Instantiate<BallStateDead>(constructorArgs);
                case BallStates.Punched:
                    return container.Instantiate<BallStatePunched>(constructorArgs);
                case BallStates.Start:
                    return container.Instantiate<BallStateStart>(constructorArgs);
            }
            // This is reached only for an enum value that has no case above, and the assertion
            // then fails.
            Assert.That(false);
            return null;
        }
    }
}
