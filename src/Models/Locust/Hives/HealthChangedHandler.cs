using System;

namespace RALVALOR.Core.Models.Locust.Hives
{
    public delegate void HealthChangedHandler(Tuple<float, float> health);
}
