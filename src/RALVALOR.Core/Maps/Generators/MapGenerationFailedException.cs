/*
 * Exception type that only carries a message, passed unchanged to the base Exception.
 */
using System;

namespace RALVALOR.Core.Maps.Generators
{
    public class MapGenerationFailedException : Exception
    {
        public MapGenerationFailedException(string message) : base(message)
        {
        }
    }
}
