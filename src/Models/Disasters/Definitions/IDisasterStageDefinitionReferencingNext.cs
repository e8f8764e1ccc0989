/*
 * Chains stage definitions through a settable Next. The non-generic base lets code read CanBeLast
 * without knowing the stage type.
 */
namespace RALVALOR.Core.Models.Disasters.Definitions
{
    public interface IDisasterStageDefinitionReferencingNext
    {
	    bool CanBeLast { get; }
    }
    
    public interface IDisasterStageDefinitionReferencingNext<T>: IDisasterStageDefinitionReferencingNext where T : IDisasterStageDefinition
	{
		T Next { get; set; }
	}
}
