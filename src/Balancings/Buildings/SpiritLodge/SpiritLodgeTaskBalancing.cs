/*
 * Task balancing for the spirit lodge with one serialized setting, the amount of medicine to
 * collect, which is 10 by default.
 */
using System;
using RALVALOR.Core.Models.Medicine;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.SpiritLodge
{
    [Serializable]
    public class SpiritLodgeTaskBalancing
    {
        [SerializeField] private int amountOfMedicineToCollect = 10;

        public int AmountOfMedicineToCollect => amountOfMedicineToCollect;
    }
}
