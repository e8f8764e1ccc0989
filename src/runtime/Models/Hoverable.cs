/*
 * Tracks hover state and raises OnHovered or OnUnhovered only on a real transition; a repeated
 * Hover or Unhover call returns early without raising anything.
 */
using JetBrains.Annotations;

namespace RALVALOR.Core.Models
{
    public class Hoverable : IHoverable
    {
        public event HoveredHandler OnHovered;
        public event UnhoveredHandler OnUnhovered;

        public bool Hovered { get; private set; }

        public void Hover()
        {
            if (Hovered)
            {
                return;
            }

            Hovered = true;
            OnHovered?.Invoke();
        }

        public void Unhover()
        {
            if (!Hovered)
            {
                return;
            }

            Hovered = false;
            OnUnhovered?.Invoke();
        }
    }
}
