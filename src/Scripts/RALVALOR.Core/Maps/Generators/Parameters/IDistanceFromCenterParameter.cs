/*
 * Interface default method: when the condition flag is off every position passes; otherwise its
 * distance to the center must lie within the bounds, and a negative bound leaves that side open.
 */
namespace RALVALOR.Core.Maps.Generators.Parameters
{
	public interface IDistanceFromCenterParameter
	{
		bool DistanceFromCenterCondition { get; }
		int MinDistance { get; }
		int MaxDistance { get; }

		public bool HasCorrectDistanceFromCenter(Position center, Position position)
		{
			if (!DistanceFromCenterCondition) return true;

			var distance = center.DistanceTo(position);
			return (MinDistance < 0 || distance >= MinDistance) && (MaxDistance < 0 || distance <= MaxDistance);
		}
	}
}
