namespace RALVALOR.Core.Models.Medicine.Collection
{
    /// <summary>
    /// Parameterless handler type for medicine collection changes.
    /// </summary>
    public delegate void MedicineCollectionChangedHandler();
}
