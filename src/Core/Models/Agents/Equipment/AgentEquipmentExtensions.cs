/*
 * Exposes an agent's three equipment-changed events as UniRx observables, one per equipment slot,
 * so callers can subscribe and dispose instead of adding and removing handlers. Each subscription
 * attaches its own handler, and none emits the current equipment on subscribe, only later changes.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Agents.Equipment
{
    public static class AgentEquipmentExtensions
    {
        public static IObservable<RightHandEquipment> OnRightHandEquipmentChangedAsObservable(this IAgentEquipment equipment)
        {
            // The first lambda adapts UniRx's Action<T> to the event's delegate type; the event is
            // attached on Subscribe and detached when that subscription is disposed.
            return Observable
                .FromEvent<RightHandEquipmentChangedHandler, RightHandEquipment>(h => new RightHandEquipmentChangedHandler(rightHandEquipment => h(rightHandEquipment)),
                    h => equipment.OnRightHandEquipmentChanged += h,
                    h => equipment.OnRightHandEquipmentChanged -= h);
        }

        public static IObservable<ShoulderEquipment> OnShoulderEquipmentChangedAsObservable(
            this IAgentEquipment equipment)
        {
            // Same pattern as the right-hand slot, bound to the shoulder slot's event.
            return Observable
                .FromEvent<ShoulderEquipmentChangedHandler, ShoulderEquipment>(h => new ShoulderEquipmentChangedHandler(rightShoulderEquipment => h(rightShoulderEquipment)),
                    h => equipment.OnShoulderEquipmentChanged += h,
                    h => equipment.OnShoulderEquipmentChanged -= h);
        }

        public static IObservable<FrontEquipment> OnFrontEquipmentChangedAsObservable(this IAgentEquipment equipment)
        {
            // Same pattern again, bound to the front slot's event.
            return Observable
                .FromEvent<FrontEquipmentChangedHandler, FrontEquipment>(h => new FrontEquipmentChangedHandler(rightFrontEquipment => h(rightFrontEquipment)),
                    h => equipment.OnFrontEquipmentChanged += h,
                    h => equipment.OnFrontEquipmentChanged -= h);
        }
    }
}
