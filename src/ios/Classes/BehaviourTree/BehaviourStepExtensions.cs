    /*
     * Turns behaviour steps into data for display and sound: a localization key for the step's
     * name, an optional sound event, and a flag for whether the step is excluded from weird
     * behaviour application. Each method is a pure switch over the step, with no shared state.
     */
    using RALVALOR.Core.Audio.Fabric;
    using RALVALOR.Core.Localization;
    
    namespace RALVALOR.Core.BehaviourTree {
    
        public static class BehaviourStepExtensions {
            /// <summary>
            /// Each delivery step ending in ToAccount reuses the name of its plain delivery step by
            /// calling itself with that step, which then falls to the default arm. For example,
            /// CropFarm_DeliveringFoodToAccount becomes CropFarm_DeliveringFood, giving the key
            /// behaviourSteps.CropFarm_DeliveringFood in the Tribe table. Because the default key
            /// is built from the enum member's name, renaming a member changes its key.
            /// </summary>
            public static LocaKey ToNameLocaKey(this BehaviourStep behaviourStep) => behaviourStep switch {
                BehaviourStep.LumberCamp_DeliveringWoodToAccount => ToNameLocaKey(BehaviourStep.LumberCamp_DeliveringWood),
                BehaviourStep.StonePit_DeliveringStoneToAccount => ToNameLocaKey(BehaviourStep.StonePit_DeliveringStone),
                BehaviourStep.StonePit_DeliveringCopperOreToAccount => ToNameLocaKey(BehaviourStep.StonePit_DeliveringCopperOre),
                BehaviourStep.HuntersHall_DeliveringFoodToAccount => ToNameLocaKey(BehaviourStep.HuntersHall_DeliveringFood),
                BehaviourStep.CropFarm_DeliveringFoodToAccount => ToNameLocaKey(BehaviourStep.CropFarm_DeliveringFood),
                BehaviourStep.RedMedicineFarm_DeliveringRedMedicineToAccount => ToNameLocaKey(BehaviourStep.RedMedicineFarm_DeliveringRedMedicine),
                BehaviourStep.YellowMedicineFarm_DeliveringYellowMedicineToAccount => ToNameLocaKey(BehaviourStep.YellowMedicineFarm_DeliveringYellowMedicine),
                BehaviourStep.GreenMedicineFarm_DeliveringGreenMedicineToAccount => ToNameLocaKey(BehaviourStep.GreenMedicineFarm_DeliveringGreenMedicine),
                BehaviourStep.CopperFurnace_DeliveringCopperToAccount => ToNameLocaKey(BehaviourStep.CopperFurnace_DeliveringCopper),
                BehaviourStep.CopperOreMine_DeliveringOreToAccount => ToNameLocaKey(BehaviourStep.CopperOreMine_DeliveringOre),
                _ => new LocaKey(TableReferenceId.Tribe, $"behaviourSteps.{behaviourStep}")
            };

            /// <summary>
            /// Only the ToAccount delivery steps have a sound, and every other step returns null.
            /// Some events are shared: hunters hall and crop farm both use the food sound, and the
            /// stone pit's copper ore delivery and the copper ore mine both use the copper ore
            /// sound.
            /// </summary>
            public static FabricEventName? ToFabricEventName(this BehaviourStep step) {
                switch (step) {
                    case BehaviourStep.LumberCamp_DeliveringWoodToAccount:
                        return FabricEventName.SFX_Agents_DeliverWood;
                    case BehaviourStep.StonePit_DeliveringStoneToAccount:
                        return FabricEventName.SFX_Agents_DeliverStone;
                    case BehaviourStep.StonePit_DeliveringCopperOreToAccount:
                        return FabricEventName.SFX_Agents_DeliverCopperOre;
                    case BehaviourStep.HuntersHall_DeliveringFoodToAccount:
                        return FabricEventName.SFX_Agents_DeliverFood;
                    case BehaviourStep.CropFarm_DeliveringFoodToAccount:
                        return FabricEventName.SFX_Agents_DeliverFood;
                    case BehaviourStep.RedMedicineFarm_DeliveringRedMedicineToAccount:
                        return FabricEventName.SFX_Agents_DeliverRedMedicine;
                    case BehaviourStep.YellowMedicineFarm_DeliveringYellowMedicineToAccount:
                        return FabricEventName.SFX_Agents_DeliverYellowMedicine;
                    case BehaviourStep.GreenMedicineFarm_DeliveringGreenMedicineToAccount:
                        return FabricEventName.SFX_Agents_DeliverGreenMedicine;
                    case BehaviourStep.CopperFurnace_DeliveringCopperToAccount:
                        return FabricEventName.SFX_Agents_DeliverCopper;
                    case BehaviourStep.CopperOreMine_DeliveringOreToAccount:
                        return FabricEventName.SFX_Agents_DeliverCopperOre;
                }

                return null;
            }
            
            /// <summary>
            /// True only for the celebrating and ending steps of the ritual and the eclipse ritual;
            /// every other step is false.
            /// </summary>
            public static bool ExcludesFromWeirdBehaviourApplication(this BehaviourStep behaviourStep) => behaviourStep switch {
                BehaviourStep.AttendRitual_CelebratingRitual => true,
                BehaviourStep.AttendRitual_EndingRitual => true,
                BehaviourStep.AttendEclipseRitual_CelebratingEclipseRitual => true,
                BehaviourStep.AttendEclipseRitual_EndingEclipseRitual => true,
                _ => false
            };
        }
    }
