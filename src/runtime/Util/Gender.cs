/*
 * Two genders, male and female.
 */
namespace RALVALOR.Core.Util
{
    public enum Gender
    {
        Male,
        Female
    }
}
