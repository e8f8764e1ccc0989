/*
 * Serializable snapshot of a caravan for save data, with its fields exposed through read-only
 * properties. A separate flag records whether a movement was present, so CurrentMovement can
 * report null after loading.
 */
using System;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Pathfinding;
using UnityEngine;

namespace RALVALOR.Core.Models.Caravan
{
    [Serializable]
    public class CaravanDto : IDto<int>
    {
        [SerializeField] private int id;
        [SerializeField] private ResourceStorageDto storage;
        [SerializeField] private int[] position;
        [SerializeField] private QuadrantId from;
        [SerializeField] private CaravanStatus status;
        
        /// <summary>
        /// Unity's serializer does not keep null for fields of serializable classes, so this flag,
        /// set in the constructor, is the record of whether a movement really existed.
        /// </summary>
        [SerializeField] private bool hasCurrentMovement;
        [SerializeField] private MovementDto currentMovement;
        [SerializeField] private BehaviourStep currentBehaviourStep;
        
        [SerializeField] private OxDto ox;
        
        public int Id => id;
        public ResourceStorageDto Storage => storage;
        public int[] Position => position;
        public QuadrantId From => from;
        public CaravanStatus Status => status;
        
        public CaravanDto(int id, ResourceStorageDto storage, int[] position, QuadrantId from,
            CaravanStatus status, MovementDto currentMovement, BehaviourStep currentBehaviourStep, OxDto ox)
        {
            this.id = id;
            this.storage = storage;
            this.position = position;
            this.from = from;
            this.status = status;
            
            hasCurrentMovement = currentMovement != null;
            this.currentMovement = currentMovement;
            this.currentBehaviourStep = currentBehaviourStep;
            this.ox = ox;
        }

        /// <summary>
        /// Lets a serializer create an empty instance before filling the fields.
        /// </summary>
        public CaravanDto()
        {
        }
        
        /// <summary>
        /// Returns null when no movement was saved, whatever currentMovement holds after
        /// deserialization.
        /// </summary>
        public MovementDto CurrentMovement => hasCurrentMovement ? currentMovement : null;
        public BehaviourStep CurrentBehaviourStep => currentBehaviourStep;
        public OxDto Ox => ox;
    }
}
