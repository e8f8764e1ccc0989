/*
 * World lifecycle: start the map directly or as an IEnumerator, and advance it by one tick.
 */
using System.Collections;

namespace RALVALOR.Core
{
    public interface IWorldService
    {
        public void StartMap();

        public IEnumerator StartMapAsync();

        public void DoTick();
    }
}
