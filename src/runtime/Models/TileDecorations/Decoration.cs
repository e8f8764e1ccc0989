/*
 * Holds a tile decoration's id, center, type and state, raising an event when it is destroyed and
 * on every visibility change; ToDto snapshots it for persistence.
 */
using System;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util.UniRx;
using UniRx;

namespace RALVALOR.Core.Models.TileDecorations {
    public class Decoration : IDecoration {
        public bool Destroyed { get; private set; }
        public Position Center { get; set; }
        public int Id { get; set; }
        public DecorationType Type { get; set; }
        public bool IsVisible { get; private set; } = true;

        /// <summary>
        /// Destroyed is set before OnDestroyed fires, so handlers already see the new state.
        /// </summary>
        public virtual void Destroy() {
            Destroyed = true;
            
            OnDestroyed?.Invoke();
        }

        public void SetVisibility(bool visible) {
            IsVisible = visible;
            OnHiddenChanged?.Invoke(visible);
        }

        public DecorationDto ToDto() => new(Id, Center.ToDto(), Type);

        public event DecorationDestroyedHandler? OnDestroyed;
        public event DecorationVisibilityChangedHandler? OnHiddenChanged;
    }
}
