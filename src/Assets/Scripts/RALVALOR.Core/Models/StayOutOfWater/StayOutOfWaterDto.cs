/*
 * A serializable snapshot of the stay-out-of-water status; the parameterless constructor leaves
 * the status at the enum's default value.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.StayOutOfWater;

[Serializable]
public class StayOutOfWaterDto : IDto
{
    [SerializeField] private StayOutOfWaterStatus status;

    public StayOutOfWaterDto(StayOutOfWaterStatus status)
    {
        this.status = status;
    }

    public StayOutOfWaterDto() { }

    public StayOutOfWaterStatus Status => status;
}
