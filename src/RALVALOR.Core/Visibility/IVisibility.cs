/*
 * A shown or hidden state with a change event; Initialize sets the starting status.
 */
namespace RALVALOR.Core.Models.Visibility
{
    public delegate void VisibilityStatusChangedHandler(VisibilityStatus status);
    
    /// <summary>
    /// Hidden is 0, so a default VisibilityStatus value is Hidden.
    /// </summary>
    public enum VisibilityStatus
    {
        Visible = 1,
        Hidden = 0
    }
    
    public interface IVisibility
    {
        event VisibilityStatusChangedHandler OnStatusChanged;
        VisibilityStatus Status { get; }
        void Show();
        void Hide();
        void Initialize(VisibilityStatus status);
    }
}
