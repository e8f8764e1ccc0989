/*
 * Offers a before-save hook and event, and tells whether the model was loaded from a save.
 */
namespace RALVALOR.Core.Models
{
    public interface IPersistenceModel
    {
        event BeforeSavedHandler OnBeforeSaved;
        void BeforeSave();
        bool IsLoadedFromSave { get; }
    }
}
