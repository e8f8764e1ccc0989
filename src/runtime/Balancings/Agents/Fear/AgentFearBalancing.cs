/*
 * Serialized fear tuning with no modifications layer: an integer start value and a default
 * seven-entry list of light change floats.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Attributes;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Fear
{
    [Serializable]
    public class AgentFearBalancing
    {
        [SerializeField]
        private int startValue;

        [SerializeField]
        private List<float> lightChangeValues = new List<float>
        {
            0.0625f,
            0.0208f,
            -0.0208f,
            -0.0625f,
            -0.1042f,
            -0.1042f,
            -0.1042f
        };

        public int StartValue => startValue;
        /// <summary>
        /// Returns the serialized list itself, so edits made through IList change this balancing's
        /// data.
        /// </summary>
        public IList<float> LightChangeValues => lightChangeValues;
    }
}
