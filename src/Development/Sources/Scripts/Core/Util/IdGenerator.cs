/*
 * Makes a new random GUID string with its hyphens removed, which leaves 32 hex digits.
 */
using System;

namespace RALVALOR.Core.Util
{
    public static class IdGenerator
    {
        public static string Generate()
        {
            return Guid.NewGuid().ToString().Replace("-", "");
        }
    }
}
