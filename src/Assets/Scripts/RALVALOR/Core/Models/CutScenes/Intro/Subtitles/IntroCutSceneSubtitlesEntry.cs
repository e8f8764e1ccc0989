/*
 * Serializable data entry pairing an intro cut-scene shot with a duration and a pause override,
 * kept in private Unity-serialized fields and read through getters.
 */
using System;
using RALVALOR.Core.CutScenes;
using UnityEngine;

namespace RALVALOR.Core.Models.CutScenes.Intro.Subtitles
{
	[Serializable]
	public class IntroCutSceneSubtitlesEntry
	{
		[SerializeField]
		private IntroCutSceneShot shot;
		
		[SerializeField]
		private float duration;
		
		[SerializeField]
		private float pauseOverride;
		
		public IntroCutSceneShot Shot => shot;
		
		public float Duration => duration;
		
		public float PauseOverride => pauseOverride;
	}
}
