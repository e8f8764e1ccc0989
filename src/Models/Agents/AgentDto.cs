/*
 * Holds an agent's saved state as a Unity-serializable record, filled once through the full
 * constructor and read back through read-only properties. Unity's serializer cannot store a null
 * Nullable value or a null nested class. So the optional movement and animation are each kept as a
 * value plus a has-flag, and their properties turn a false flag back into null. The parameterless
 * constructor leaves every field at its default or initializer so the serializer can fill them.
 */
using System;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents.EntityData;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Visibility;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Persistence.Versioning;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Agents
{
    [Serializable]
    public class AgentDto : IDto<int>
    {
        [SerializeField] private int id;
        [SerializeField] private QuadrantId quadrantId;
        [SerializeField] private int[] position;
        [SerializeField] private Gender gender;
        [SerializeField] private AgentVariationDto variation;
        [SerializeField] private string name;
        [SerializeField] private bool isDisappeared;
        [SerializeField] private bool isOnJourney;
        [SerializeField] private AgentNeedsDto needs;
        [SerializeField] private float fear;
        [SerializeField] private BasicTraitsDto basicTraits;
        [SerializeField] private ResourceStorageDto bag;
        [SerializeField] private BehaviourType currentBehaviour;
        [SerializeField] private BehaviourStep currentBehaviourStep;
        /// <summary>
        /// False when the constructor got no movement. The stored currentMovement is then ignored
        /// on read, since the serializer may leave an empty instance there instead of null.
        /// </summary>
        [SerializeField] private bool hasCurrentMovement;
        [SerializeField] private MovementDto currentMovement;
        /// <summary>
        /// Pairs with currentAnimation, whose stored value has no meaning while this flag is false.
        /// </summary>
        [SerializeField] private bool hasCurrentAnimation;
        [SerializeField] private AgentAnimation currentAnimation;
        [SerializeField] private AgentEquipmentDto equipment;
        [SerializeField] private VisibilityStatus visibility;
        [SerializeField] private int targetId;
        [SerializeField] private bool recentlyExploredSector;
        [SerializeField] private AgentEntityDataDto entityData;
        /// <summary>
        /// Stays false when only the parameterless constructor runs and nothing overwrites it.
        /// </summary>
        [IntroducedIn(VersionNumber.v0_39_7)]
        [SerializeField] private bool isInsane;
        /// <summary>
        /// Starts as an empty array, so an instance made by the parameterless constructor does not
        /// hold null here. The full constructor overwrites it with whatever is passed, null
        /// included.
        /// </summary>
        [IntroducedIn(VersionNumber.v0_30_1)]
        [SerializeField] private MedicineType[] attendedMedicineTypes = new MedicineType[0];

        /// <summary>
        /// Copies every argument into its field without cloning. Arrays and nested DTOs are kept by
        /// reference, so later changes the caller makes to them show through this record.
        /// </summary>
        public AgentDto(int id, QuadrantId quadrantId, int[] position, Gender gender,
            AgentVariationDto variation, string name, bool isDisappeared, bool isOnJourney, AgentNeedsDto needs, float fear,
            BasicTraitsDto basicTraits, ResourceStorageDto bag, BehaviourType currentBehaviour,
            BehaviourStep currentBehaviourStep, MovementDto currentMovement, AgentAnimation? currentAnimation, AgentEquipmentDto equipment,
            VisibilityStatus visibility, int targetId, bool recentlyExploredSector, MedicineType[] attendedMedicineTypes,
            AgentEntityDataDto entityData,
            bool isInsane)
        {
            this.id = id;
            this.quadrantId = quadrantId;
            this.position = position;
            this.gender = gender;
            this.variation = variation;
            this.name = name;
            this.isDisappeared = isDisappeared;
            this.isOnJourney = isOnJourney;
            this.needs = needs;
            this.fear = fear;
            this.basicTraits = basicTraits;
            this.bag = bag;
            this.currentBehaviour = currentBehaviour;
            this.currentBehaviourStep = currentBehaviourStep;
            // The flag is the only record of whether a movement existed.
            hasCurrentMovement = currentMovement != null;
            this.currentMovement = currentMovement;
            // Example: a null currentAnimation sets the flag to false and stores the enum's
            // default value. CurrentAnimation then returns null again, rather than that default
            // member.
            hasCurrentAnimation = currentAnimation != null;
            this.currentAnimation = currentAnimation ?? default;
            this.equipment = equipment;
            this.visibility = visibility;
            this.targetId = targetId;
            this.recentlyExploredSector = recentlyExploredSector;
            this.attendedMedicineTypes = attendedMedicineTypes;
            this.entityData = entityData;
            this.isInsane = isInsane;
        }

        // parameterless constructor needed for serialization
        public AgentDto()
        {
        }

        /// <summary>
        /// Id is the key required by IDto&lt;int&gt;.
        /// </summary>
        public int Id => id;
        public QuadrantId QuadrantId => quadrantId;
        public int[] Position => position;
        public Gender Gender => gender;
        public AgentVariationDto Variation => variation;
        public string Name => name;
        public bool IsDisappeared => isDisappeared;
        public bool IsOnJourney => isOnJourney;
        public AgentNeedsDto Needs => needs;
        public float Fear => fear;
        public BasicTraitsDto BasicTraits => basicTraits;
        public ResourceStorageDto Bag => bag;
        public BehaviourType CurrentBehaviour => currentBehaviour;
        public BehaviourStep CurrentBehaviourStep => currentBehaviourStep;
        /// <summary>
        /// Returns null whenever no movement was saved, whatever the serializer left in
        /// currentMovement.
        /// </summary>
        public MovementDto CurrentMovement => hasCurrentMovement ? currentMovement : null;
        /// <summary>
        /// Rebuilds the nullable from the flag; a stored default value counts as an animation only
        /// when hasCurrentAnimation is true.
        /// </summary>
        public AgentAnimation? CurrentAnimation => hasCurrentAnimation ? currentAnimation : null;
        public AgentEquipmentDto Equipment => equipment;
        public VisibilityStatus Visibility => visibility;
        public int TargetId => targetId;
        public bool RecentlyExploredSector => recentlyExploredSector;
        public MedicineType[] AttendedMedicineTypes => attendedMedicineTypes;
        public AgentEntityDataDto EntityData => entityData;
        public bool IsInsane => isInsane;
    }
}
