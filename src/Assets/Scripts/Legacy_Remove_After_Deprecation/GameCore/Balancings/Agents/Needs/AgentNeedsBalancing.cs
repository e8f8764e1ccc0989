/*
 * Groups the serialized settings for the four needs and for acting weird. The need settings are
 * exposed only through the INeedBalancing interface. Every field is created inline, so none of the
 * getters return null on a fresh instance.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Needs
{
    [Serializable]
    public class AgentNeedsBalancing
    {
        [SerializeField]
        private NeedBalancing food = new NeedBalancing();

        [SerializeField]
        private NeedBalancing sleep = new NeedBalancing();

        [SerializeField]
        private NeedBalancing social = new NeedBalancing();

        [SerializeField]
        private NeedBalancing spiritual = new NeedBalancing();

        [SerializeField]
        private BeingWeirdBalancing beingWeird = new BeingWeirdBalancing();

        public INeedBalancing Food => food;
        public INeedBalancing Sleep => sleep;
        public INeedBalancing Social => social;
        public INeedBalancing Spiritual => spiritual;
        public BeingWeirdBalancing BeingWeird => beingWeird;
    }
}
