/*
 * Integer tick counts, batch sizes and yields for the hunters hall task, covering animal-to-meat
 * and meat-to-food conversion and read through getters only. With the defaults, a batch of 2 meat
 * at 5 food per meat amounts to 10 food.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.HuntersHall;

[Serializable]
public class HuntersHallTaskBalancing
{
    [SerializeField]
    private int amountOfMeatConvertedAtOnce = 2;
    [SerializeField]
    private int convertAnimalToMeatTicks = 5;
    [SerializeField]
    private int convertMeatToFoodTicks = 10;
    [SerializeField]
    private int amountOfFoodPerMeat = 5;
    [SerializeField]
    private int amountOfMeatToGetFromDeadAnimalAtOnce = 1;

    public int AmountOfMeatConvertedAtOnce => amountOfMeatConvertedAtOnce;
    public int ConvertAnimalToMeatTicks => convertAnimalToMeatTicks;
    public int ConvertMeatToFoodTicks => convertMeatToFoodTicks;
    public int AmountOfFoodPerMeat => amountOfFoodPerMeat;
    public int AmountOfMeatToGetFromDeadAnimalAtOnce => amountOfMeatToGetFromDeadAnimalAtOnce;
}
