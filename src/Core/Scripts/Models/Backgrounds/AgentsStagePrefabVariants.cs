/*
 * An editor-created asset that holds one stage prefab for each journey background that shows
 * agents. The prefabs are assigned in the inspector to private serialized fields and exposed
 * through read-only properties. GetAgentsStagePrefab in EventBackgroundIdExtensions picks among
 * these properties by BackgroundId.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.Backgrounds
{
  [CreateAssetMenu(
      fileName = "AgentsStagePrefabVariants",
      menuName = "RALVALOR/Graphics/AgentsStagePrefabVariants"
    )]
  public class AgentsStagePrefabVariants : ScriptableObject
  {
    /// <summary>
    /// A field left empty in the asset is passed through its property as an unassigned reference.
    /// </summary>
    [SerializeField]
    private GameObject journeyLoadout;

    [SerializeField]
    private GameObject journeyStarted;

    [SerializeField]
    private GameObject journeyEventPrimordialForest;

    [SerializeField]
    private GameObject journeyEventPrimordialSpookyTree;

    [SerializeField]
    private GameObject journeyEventPrimordialStandingStones;

    [SerializeField]
    private GameObject journeyEventPrimordialGloomyMeadow;

    [SerializeField]
    private GameObject journeyEventWaterSunset;

    [SerializeField]
    private GameObject journeyEventWetlandsSunset;

    [SerializeField]
    private GameObject journeyEventMountainSide;

    [SerializeField]
    private GameObject journeyReachedHome;

    [SerializeField]
    private GameObject journeyAllDied;

    /// <summary>
    /// Each property only returns its serialized field, so changing a prefab means editing the
    /// asset, not the code.
    /// </summary>
    public GameObject JourneyLoadout => journeyLoadout;
    public GameObject JourneyEventPrimordialForest => journeyEventPrimordialForest;

    public GameObject JourneyEventPrimordialSpookyTree =>
      journeyEventPrimordialSpookyTree;

    public GameObject JourneyEventPrimordialStandingStones =>
      journeyEventPrimordialStandingStones;

    public GameObject JourneyEventPrimordialGloomyMeadow =>
      journeyEventPrimordialGloomyMeadow;
    public GameObject JourneyEventWaterSunset => journeyEventWaterSunset;
    public GameObject JourneyEventWetlandsSunset => journeyEventWetlandsSunset;
    public GameObject JourneyEventMountainSide => journeyEventMountainSide;
    public GameObject JourneyStarted => journeyStarted;
    public GameObject JourneyReachedHome => journeyReachedHome;
    public GameObject JourneyAllDied => journeyAllDied;
  }
}
