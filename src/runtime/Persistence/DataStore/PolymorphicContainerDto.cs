using System.Collections;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace RALVALOR.Core.Persistence
{
    /// <summary>
    /// Dto for serializing a collections of dto which must be assignable to T.
    /// This is required to retain their order within a collection, while they get deserialized into their separate lists.
    /// </summary>
    [System.Serializable]
    public abstract class PolymorphicContainerDto<T>
    {
        [UnityEngine.SerializeField] private List<int> typeOrder;

        protected abstract int GetTypeId(T dto);
        protected abstract IList GetList(int typeId);

        protected void Save(IEnumerable<T> dtos)
        {
            typeOrder = new List<int>();
            foreach (var dto in dtos)
            {
                var typeId = GetTypeId(dto);
                typeOrder.Add(typeId);
                GetList(typeId).Add(dto);
            }
        }

        public IList<T> Dtos
        {
            get
            {
                var typeIdToIndex = new Dictionary<int, int>();
                var dtos = new List<T>();
                foreach (var typeId in typeOrder)
                {
                    typeIdToIndex.TryAdd(typeId, 0);
                    dtos.Add((T)GetList(typeId)[typeIdToIndex[typeId]]);
                    typeIdToIndex[typeId]++;
                }

                return dtos;
            }
        }
    }
}
