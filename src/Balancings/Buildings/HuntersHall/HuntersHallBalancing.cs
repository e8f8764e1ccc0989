/*
 * Hunters hall balancing: the shared building data plus two separately serialized task sections,
 * one for meat and food conversion and one for stabbing locust hives.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.HuntersHall;

[Serializable]
public class HuntersHallBalancing : BuildingBalancing
{
    [SerializeField]
    private HuntersHallTaskBalancing task = new HuntersHallTaskBalancing();
    [SerializeField]
    private HuntersHallKillLocustHivesTaskBalancing killLocustHivesTask = new HuntersHallKillLocustHivesTaskBalancing();

    public HuntersHallTaskBalancing Task => task;
    public HuntersHallKillLocustHivesTaskBalancing KillLocustHivesTask => killLocustHivesTask;
}
