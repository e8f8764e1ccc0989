/*
 * Binds a behaviour to a fixed context so a ticking system can evaluate or abort it without
 * supplying the context itself.
 */
using UniRx;
using RALVALOR.Core.Models;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.BehaviourTree
{
    public readonly struct ContextualizedBehaviour<T> : IContextualizedBehaviour, ITickable where T : class, ISubject
    {
        private readonly IBehaviour<T> _behaviour;
        private readonly Context<T> _context;

        public ContextualizedBehaviour(IBehaviour<T> behaviour, Context<T> context)
        {
            _behaviour = behaviour;
            _context = context;
        }

        /// <summary>
        /// The tick argument is ignored and the Result from Evaluate is discarded; each tick simply
        /// re-evaluates against the stored context.
        /// </summary>
        public void Tick(Tick tick) => _behaviour.Evaluate(_context);

        public void Abort() => _behaviour.Abort(_context);
    }
}
