/*
 * Keeps a pressure score for each integer subject id and decides, from that score and a tick
 * number, whether to suppress an action on that tick. Each increase adds 1, each decrease removes
 * 0.5 down to a floor of 0, and a decrease for an unknown subject does nothing.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Util.CrashReporting
{
    public class Throttle
    {
        private readonly IDictionary<int,float> _pressure = new Dictionary<int, float>();

        public void IncreasePressure(int subjectId)
        {
            if (_pressure.TryGetValue(subjectId, out float currentValue))
            {
                _pressure[subjectId] = currentValue + 1f;
                return;
            }

            _pressure.Add(subjectId, 1);
        }

        public void DecreasePressure(int subjectId)
        {
            if (_pressure.TryGetValue(subjectId, out float currentValue))
            {
                if (currentValue == 0f)
                {
                    return;
                }
                
                float newValue = currentValue - 0.5f;
                _pressure[subjectId] = newValue < 0f ? 0f : newValue;
            }
        }

        /// <summary>
        /// Unknown subjects count as pressure 0. Below 3 nothing is throttled. From 3 to under 60,
        /// only ticks divisible by 20 pass; from 60 to under 480, only every 60th tick; at 480 or
        /// more, only every 240th. Example: pressure 100 with tick 120 returns false, and with tick
        /// 121 returns true.
        /// </summary>
        public bool ShouldThrottle(int subjectId, int tick)
        {
            if (!_pressure.TryGetValue(subjectId, out float pressure))
            {
                pressure = 0;
            }

            return pressure switch
            {
                < 60 => pressure >= 3
                        && tick % 20 != 0,
                < 480 => tick % 60 != 0,
                _ => tick % 240 != 0
            };
        }
    }
}
