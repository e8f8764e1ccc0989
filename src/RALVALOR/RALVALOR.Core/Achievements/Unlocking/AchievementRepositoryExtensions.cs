/*
 * Turns the repository's parameterless OnLoaded event into a Unit stream. If the repository
 * already reports IsLoaded when this is called, the stream first emits one Unit, so late
 * subscribers still run their load logic.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Achievements
{
    public static class AchievementRepositoryExtensions
    {
        public static IObservable<Unit> OnLoadedAsObservable(this IAchievementRepository repository)
        {
            var observable = Observable.FromEvent<OnAchievementsLoaded, Unit>(
                h => () => h(Unit.Default), h => repository.OnLoaded += h, h => repository.OnLoaded -= h);
            if (repository.IsLoaded)
            {
                observable = observable.StartWith(Unit.Default);
            }

            return observable;
        }
    }
}
