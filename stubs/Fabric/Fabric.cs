// Stand-in for Fabric (audio middleware, an engine plug-in): posted events and switches are accepted and logged.
using UnityEngine;

namespace Fabric
{
    public enum EventAction
    {
        PlaySound,
        StopSound,
        SetSwitch,
        SetGlobalSwitch,
        SetGlobalParameter
    }

    public class Event
    {
        public string _eventName;
        public EventAction EventAction;
        public object _parameter;
        public GameObject parentGameObject;
    }

    public class GlobalSwitchParameterData
    {
        public string _name;
        public string _switch;
    }

    public class GlobalParameterData
    {
        public string _name;
        public float _value;
    }

    public class EventManager
    {
        public static EventManager Instance { get; } = new EventManager();

        /// <summary>
        /// Always returns true and plays nothing, whereas Fabric's EventManager acts on the event.
        /// </summary>
        public bool PostEvent(Event evt, bool queue)
        {
            Debug.Log($"[Fabric] {evt.EventAction} {evt._eventName}{Describe(evt._parameter)}");
            return true;
        }

        private static string Describe(object parameter) => parameter switch
        {
            GlobalSwitchParameterData data => $" {data._name}={data._switch}",
            GlobalParameterData data => $" {data._name}={data._value}",
            null => "",
            _ => " " + parameter
        };
    }
}
