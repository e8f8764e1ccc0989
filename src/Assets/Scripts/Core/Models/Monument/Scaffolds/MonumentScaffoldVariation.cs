/*
 * Three scaffold size variants, small to large.
 */
namespace RALVALOR.Core.Models.Monument.Scaffolds
{
    public enum MonumentScaffoldVariation
    {
        Small,
        Medium,
        Large
    }
}
