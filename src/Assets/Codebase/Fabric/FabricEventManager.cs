/*
 * Static entry point for Fabric audio commands. The public methods turn enums into Fabric names
 * and log when GameSettings.LogFabricEventSending is set. They all funnel into one private method
 * that builds a Fabric Event and hands it to FabricEventManagerWrapperInstanceHolder.Instance.
 * That holder must have been initialized, since Instance is null before Initialize and after
 * Dispose.
 */
using Fabric;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Event = Fabric.Event;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Audio.Fabric
{
    public static class FabricEventManager
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(FabricEventManager));

        /// <summary>
        /// Sends the event with no parameter and no parent object; if no action is given, it
        /// defaults to PlaySound.
        /// </summary>
        public static void PostEvent(FabricEventName eventName, EventAction eventAction = EventAction.PlaySound)
        {
            if (GameSettings.LogFabricEventSending)
                Logger.LogDebug($"Send event {eventName.ToFabricName()} ({eventAction})");
            
            PostEvent(eventName, eventAction, null, null);
        }
        
        /// <summary>
        /// Same as the overload above, but the given GameObject becomes the event's
        /// parentGameObject.
        /// </summary>
        public static void PostEvent(FabricEventName eventName, EventAction eventAction, GameObject parentGameObject)
        {
            if (GameSettings.LogFabricEventSending)
                Logger.LogDebug($"Send event {eventName.ToFabricName()} ({eventAction})");
            
            PostEvent(eventName, eventAction, null, parentGameObject);
        }

        /// <summary>
        /// Global switches go out as an event named "GlobalParameter" that carries a
        /// GlobalSwitchParameterData. switchName is passed through as a raw string without any
        /// mapping.
        /// </summary>
        public static void SetGlobalSwitch(FabricGlobalSwitchName globalSwitchName, string switchName)
        {
            var data = new GlobalSwitchParameterData
            {
                _name = globalSwitchName.ToFabricName(),
                _switch = switchName
            };
            
            if (GameSettings.LogFabricEventSending)
                Logger.LogDebug($"Set global switch {data._name} to {data._switch}");
            
            PostEvent("GlobalParameter", EventAction.SetGlobalSwitch, data, null);
        }
        
        /// <summary>
        /// A local switch uses the switch's Fabric name as the event name and the value string as
        /// the parameter, scoped to the given GameObject.
        /// </summary>
        public static void SetSwitch(FabricSwitchName switchName, string switchValue, GameObject parentGameObject)
        {
            var switchEventName = switchName.ToFabricName();
            
            if (GameSettings.LogFabricEventSending)
                Logger.LogDebug($"Set switch {switchEventName} to {switchValue}");
            
            PostEvent(switchEventName, EventAction.SetSwitch, switchValue, parentGameObject);
        }
        
        /// <summary>
        /// Global parameters also go through the "GlobalParameter" event, carrying a
        /// GlobalParameterData with the name and value.
        /// </summary>
        public static void SetGlobalParameter(FabricGlobalParameterName parameterName, float value)
        {
            var data = new GlobalParameterData
            {
                _name = parameterName.ToFabricName(),
                _value = value
            };
            
            if (GameSettings.LogFabricEventSending)
                Logger.LogDebug($"Set global parameter {data._name} to {data._value}");
            
            PostEvent("GlobalParameter", EventAction.SetGlobalParameter, data, null);
        }

        private static void PostEvent(FabricEventName eventName, EventAction eventAction, object parameter, GameObject parentGameObject)
        {
            PostEvent(eventName.ToFabricName(), eventAction, parameter, parentGameObject);
        }

        /// <summary>
        /// Every public call ends here. The event is built from its fields and passed on, and the
        /// wrapper's boolean result is ignored.
        /// </summary>
        private static void PostEvent(string eventName, EventAction eventAction, object parameter, GameObject parentGameObject)
        {
            var evt = new Event
            {
                _eventName = eventName,
                EventAction = eventAction,
                _parameter = parameter,
                parentGameObject = parentGameObject
            };
            
            FabricEventManagerWrapperInstanceHolder.Instance.PostEvent(evt);
        }
    }
}
