/*
 * The parameterless handler type for IPersistenceModel's before-save event.
 */
namespace RALVALOR.Core.Models
{
    public delegate void BeforeSavedHandler();
}
