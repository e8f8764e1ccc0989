/*
 * Disaster types use explicit values 1 to 6, so the default enum value 0 matches no type. A
 * disaster pairs a type with a duration.
 */
namespace RALVALOR.Core.Models.Disasters
{
    public enum DisasterType
    {
        Eclipse = 1,
        Flood = 2,
        Locust = 3,
        Cataclysm = 4,
        SecondEclipse = 5,
        Plague = 6
    }
    
    public interface IDisaster
    {
        DisasterType DisasterType { get; }
        int Duration { get; }
    }
}
