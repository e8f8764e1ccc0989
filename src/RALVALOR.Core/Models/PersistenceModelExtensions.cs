/*
 * Adapts a persistence model's before-save event into a UniRx Unit stream, so callers can react
 * just before saving and dispose to detach.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class PersistenceModelExtensions
    {
        public static IObservable<Unit> OnBeforeSaveAsObservable(this IPersistenceModel model)
        {
            return Observable.FromEvent<BeforeSavedHandler>(h => () => { h(); }, h => model.OnBeforeSaved += h,
                h => model.OnBeforeSaved -= h);
        }
    }
}
