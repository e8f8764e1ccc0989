/*
 * Unity asset holding one serialized GameSettings instance, created from the RALVALOR/GameSettings
 * asset menu.
 */
using UnityEngine;

namespace RALVALOR.Core
{
  [CreateAssetMenu(fileName = "GameSettings", menuName = "RALVALOR/GameSettings")]
  public class ScriptableGameSettings : ScriptableObject
  {
    [SerializeField]
    private GameSettings gameSettings = new();

    public GameSettings GameSettings
    {
      get { return gameSettings; }
    }
  }
}
