/*
 * Collection of MedicineType values with add, remove, a membership check and a change event.
 */
namespace RALVALOR.Core.Models.Medicine.Collection
{
    public interface IMedicineCollection
    {
        event MedicineCollectionChangedHandler OnChanged;
        void Add(MedicineType type);
        void Remove(MedicineType type);
        bool Contains(MedicineType type);

    }
}
