/*
 * Red is 1 and the others follow, so Yellow is 2 and Green is 3; 0 is unnamed.
 */
namespace RALVALOR.Core.Models.Medicine
{
    public enum MedicineType
    {
        Red = 1,
        Yellow,
        Green,
    }
}
