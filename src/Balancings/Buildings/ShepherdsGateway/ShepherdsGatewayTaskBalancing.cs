/*
 * An empty serializable task balancing section for the shepherds gateway, with no settings.
 */
using System;

namespace RALVALOR.Core.Balancings.Buildings.ShepherdsGateway
{
    [Serializable] public class ShepherdsGatewayTaskBalancing
    {
        
    }
}
