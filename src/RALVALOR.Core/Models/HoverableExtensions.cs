/*
 * Exposes an IHoverable's hover and unhover events as one boolean stream: hover maps to true,
 * unhover to false, and both are merged behind the current state.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class HoverableExtensions
    {
        public static IObservable<bool> OnHoveredStateChanged(this IHoverable hoverable)
        {
            // StartWith reads Hovered when this method runs, not when the stream is subscribed, so
            // a late subscriber first sees the state captured at build time.
            return Observable.Merge(
                hoverable.OnHoveredAsObservable().Select(_ => true),
                hoverable.OnUnhoveredAsObservable().Select(_ => false)).StartWith(hoverable.Hovered);
        }

        private static IObservable<Unit> OnUnhoveredAsObservable(this IHoverable hoverable)
        {
            return Observable.FromEvent<UnhoveredHandler, Unit>(
                h => () => h(Unit.Default), h => hoverable.OnUnhovered += h,
                h => hoverable.OnUnhovered -= h);
        }

        private static IObservable<Unit> OnHoveredAsObservable(this IHoverable hoverable)
        {
            return Observable.FromEvent<HoveredHandler, Unit>(h => () => h(Unit.Default), h => hoverable.OnHovered += h,
                h => hoverable.OnHovered -= h);
        }
    }
}
