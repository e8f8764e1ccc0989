/*
 * A serializable snapshot of a building's persistent state: id, quadrant, center coordinates,
 * active flag and placement round. The values are set once through the constructor and then only
 * read through getters.
 */
using System;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Buildings
{
	[Serializable]
	public class BuildingDto : IDto<int>
	{
		public BuildingDto(int id, int[] center, QuadrantId quadrantId, bool active, int placedAtTick) 
		{
			this.id = id;
			this.quadrantId = quadrantId;
			this.center = center;
			this.active = active;
			this.placedAtTick = placedAtTick;
		}

		/// <summary>
		/// An empty constructor so a serializer can create the object first and fill the private
		/// fields afterwards.
		/// </summary>
		public BuildingDto()
		{
		}

		public int Id => id;
		public QuadrantId QuadrantId => quadrantId;
		public int[] Center => center;
		public bool Active => active;
		public int PlacedAtTick => placedAtTick;
		
		[UnityEngine.SerializeField]
		private int id;
		
		[UnityEngine.SerializeField]
		private QuadrantId quadrantId;
		
		/// <summary>
		/// The center is stored as a plain int array rather than a Position so it can be
		/// serialized.
		/// </summary>
		[UnityEngine.SerializeField]
		private int[] center;
		
		[UnityEngine.SerializeField]
		private bool active;
		
		[UnityEngine.SerializeField]
		private int placedAtTick;
	}
}
