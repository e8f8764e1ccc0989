/*
 * Exposes an event's OnOptionChosen delegate as a UniRx observable that emits Unit for each chosen
 * option; disposing a subscription detaches its handler.
 */
namespace RALVALOR.Core.Models.Messages.Events
{
    using System;
    using UniRx;

    public static class EventExtensions
    {
        public static IObservable<Unit> OnOptionChosenAsObservable(this IEvent evt)
        {
            return Observable.FromEvent<EventOptionChosenHandler, Unit>(h => () => h(Unit.Default), h => evt.OnOptionChosen += h, h => evt.OnOptionChosen -= h);
        }
    }
}
