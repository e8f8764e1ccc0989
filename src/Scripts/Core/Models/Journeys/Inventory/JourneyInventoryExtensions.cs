/*
 * Wraps OnChanged as an observable of Unit. StartWith emits one value on subscribe, so subscribers
 * refresh once before any change happens.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Journeys.Inventory {
    public static class JourneyInventoryExtensions {
        public static IObservable<Unit> OnChangedAsObservable(this IJourneyInventory inventory) {
            return Observable.FromEvent<JourneyInventoryChangedHandler, Unit>(h => () => h(Unit.Default), h => inventory.OnChanged += h, h => inventory.OnChanged -= h).StartWith(Unit.Default);
        }
    }
}
