/*
 * Turns the scaffolds' OnScaffoldAdded event into an observable. Subscribing attaches a handler
 * that forwards each added scaffold, and disposing the subscription detaches it again.
 */
using System;
using RALVALOR.Core.Balancings.Monument;
using RALVALOR.Core.Models.Monument.Districts;
using UniRx;

namespace RALVALOR.Core.Models.Monument.Scaffolds {
    public static class MonumentScaffoldsExtensions {
        public static IObservable<MonumentScaffold> OnScaffoldAddedAsObservable(this IMonumentScaffolds scaffolds) {
            return Observable.FromEvent<ScaffoldAddedHandler, MonumentScaffold>(
                    handler => scaffold => handler(scaffold),
                    handler => scaffolds.OnScaffoldAdded += handler,
                    handler => scaffolds.OnScaffoldAdded -= handler
            );
        }
    }
}
