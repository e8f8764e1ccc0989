/*
 * Collects, through separate setters, whether the mouse is over an agent, a building, a building
 * placement, a caravan, world UI or a locust hive, and exposes each flag for reading.
 * MouseIsOverUI and MouseIsOverColliderOrUI have no setter here and are left to the
 * implementation; the event reports changes to MouseIsOverUI.
 */
namespace RALVALOR.Core.UI
{
    public interface IUIService
    {
        public event MouseIsOverUIChangedHandler OnMouseIsOverUIChanged;

        void MouseOverAgent(bool mouseIsOverAgent);
        void MouseOverBuilding(bool mouseIsOverBuilding);
        void MouseOverPlaceBuilding(bool mouseIsOverPlaceBuilding);
        void MouseOverCaravan(bool mouseIsOverCaravan);
        void MouseOverWorldUI(bool mouseOverWorldUI);
        void MouseOverLocustHive(bool mouseOverLocustHive);

        bool MouseIsOverUI { get; }
        bool MouseIsOverColliderOrUI { get; }
        bool MouseIsOverAgent { get; }
        bool MouseIsOverBuilding { get; }
        bool MouseIsOverPlaceBuilding { get; }
        bool MouseIsOverCaravan { get; }
        bool MouseIsOverWorldUI { get; }

        bool MouseIsOverLocustHive { get; }
    }
}
