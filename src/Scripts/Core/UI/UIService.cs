/*
 * Decides whether the mouse is over screen UI rather than over in-world objects. Callers report
 * hovering over agents, buildings, building placement, caravans, world UI and locust hives through
 * the MouseOver methods, and each report stores a flag and raises OnMouseIsOverUIChanged.
 * Initialize also polls the EventSystem every frame, so pointer changes that no world object
 * reports still raise the event. MouseIsOverUI counts as UI only when the EventSystem pointer
 * check is true and no world flag is set.
 */
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace RALVALOR.Core.UI
{
    public class UIService: IUIService, IInitializable
    {
        public event MouseIsOverUIChangedHandler OnMouseIsOverUIChanged;

        public void Initialize()
        {
            // Only changes in the raw pointer check pass DistinctUntilChanged, but the handler
            // passes MouseIsOverUI, which is recomputed at that moment and so also reflects the
            // world flags.
            Observable.EveryUpdate().Select(_ => IsPointerOverGameObject).DistinctUntilChanged().Subscribe(_ =>
                {
                    OnMouseIsOverUIChanged?.Invoke(MouseIsOverUI);
                })
                .AddToProject();
        }

        /// <summary>
        /// Raises the event on every call, even if the flag did not change; the other MouseOver
        /// methods behave the same way.
        /// </summary>
        public void MouseOverAgent(bool mouseIsOverAgent)
        {
            MouseIsOverAgent = mouseIsOverAgent;
            OnMouseIsOverUIChanged?.Invoke(MouseIsOverUI);
        }

        public void MouseOverBuilding(bool mouseIsOverBuilding)
        {
            MouseIsOverBuilding = mouseIsOverBuilding;
            OnMouseIsOverUIChanged?.Invoke(MouseIsOverUI);
        }

        public void MouseOverPlaceBuilding(bool mouseIsOverPlaceBuilding)
        {
            MouseIsOverPlaceBuilding = mouseIsOverPlaceBuilding;
            OnMouseIsOverUIChanged?.Invoke(MouseIsOverUI);
        }

        public void MouseOverCaravan(bool mouseIsOverCaravan)
        {
            MouseIsOverCaravan = mouseIsOverCaravan;
            OnMouseIsOverUIChanged?.Invoke(MouseIsOverUI);
        }

        public void MouseOverWorldUI(bool mouseOverWorldUI)
        {
            MouseIsOverWorldUI = mouseOverWorldUI;
            OnMouseIsOverUIChanged?.Invoke(MouseIsOverUI);
        }

        public void MouseOverLocustHive(bool mouseOverLocustHive)
        {
            MouseIsOverLocustHive = mouseOverLocustHive;
            OnMouseIsOverUIChanged?.Invoke(MouseIsOverUI);
        }

        public bool MouseIsOverAgent { get; private set; }

        public bool MouseIsOverBuilding { get; private set; }

        public bool MouseIsOverPlaceBuilding { get; private set; }

        public bool MouseIsOverCaravan { get; private set; }

        public bool MouseIsOverWorldUI { get; private set; }

        public bool MouseIsOverLocustHive { get; private set; }

        /// <summary>
        /// Any world hover flag overrides the pointer check, so world-space UI under the cursor
        /// does not count as screen UI.
        /// </summary>
        public bool MouseIsOverUI =>
            !MouseIsOverAgent
            && !MouseIsOverBuilding
            && !MouseIsOverPlaceBuilding
            && !MouseIsOverCaravan
            && !MouseIsOverWorldUI
            && !MouseIsOverLocustHive
            && IsPointerOverGameObject;

        /// <summary>
        /// True when any world flag is set or the pointer is over an EventSystem object.
        /// </summary>
        public bool MouseIsOverColliderOrUI =>
            MouseIsOverAgent
            || MouseIsOverBuilding
            || MouseIsOverPlaceBuilding
            || MouseIsOverCaravan || MouseIsOverWorldUI
            || MouseIsOverLocustHive
            || IsPointerOverGameObject;

        /// <summary>
        /// False when no EventSystem exists in the scene, so no pointer hover is reported then.
        /// </summary>
        private static bool IsPointerOverGameObject =>
            EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
    }
}
