/*
 * A map that is started through an IEnumerator, so starting it can span several steps.
 */
using System.Collections;

namespace RALVALOR.Core.Maps
{
    public interface IMap
    {
        IEnumerator StartAsync();
    }
}
