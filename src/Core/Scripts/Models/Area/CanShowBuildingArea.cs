/*
 * Tracks whether a building area is shown and raises OnStatusChanged only on a real change, so
 * calling Show twice or Hide while hidden does nothing.
 */
namespace RALVALOR.Core.Models.Area
{
  public class CanShowBuildingArea : ICanShowBuildingArea
  {
    private bool _shown = false;
    public event BuildingAreaStatusChangedHandler? OnStatusChanged;

    public void Show()
    {
      if (!_shown)
      {
        ChangeStatus();
      }
    }

    public void Hide()
    {
      if (_shown)
      {
        ChangeStatus();
      }
    }

    /// <summary>
    /// The flag is flipped first, so handlers receive the new state.
    /// </summary>
    private void ChangeStatus()
    {
      _shown = !_shown;
      OnStatusChanged?.Invoke(_shown);
    }
  }
}
