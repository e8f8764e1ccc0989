/*
 * Holds serialized timing settings for the intro cut scene subtitles: global pauses and fade
 * durations, plus a list of per-shot entries. Lookups by shot use the first entry that matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.CutScenes;
using UnityEngine;

namespace RALVALOR.Core.Models.CutScenes.Intro.Subtitles
{
	[Serializable]
	public class IntroCutSceneSubtitles
	{
		[SerializeField]
		private float pauseBeforeVideoStarts;
		
		[SerializeField]
		private float initialPause;

		[SerializeField]
		private float fadeInDuration;

		[SerializeField]
		private float fadeOutDuration;
		
		[SerializeField]
		private float pauseInBetween;
		
		[SerializeField]
		private List<IntroCutSceneSubtitlesEntry> entries;
		
		public List<IntroCutSceneSubtitlesEntry> Entries => entries;
		
		public float PauseBeforeVideoStarts => pauseBeforeVideoStarts;
		
		public float InitialPause => initialPause;

		public float FadeInDuration => fadeInDuration;

		public float FadeOutDuration => fadeOutDuration;

		public float GetDurationForShot(IntroCutSceneShot shot)
		{
			// A shot with no entry gets a duration of 0.
			return entries.FirstOrDefault(entry => entry.Shot == shot)?.Duration ?? 0f;
		}

		public float GetPauseInBetweenForShot(IntroCutSceneShot shot)
		{
			var entry = entries.FirstOrDefault(entry => entry.Shot == shot);

			if(entry == null)
			{
				return pauseInBetween;
			}

			// An override of 0 or less counts as no override. For example, with a default pause of
			// 1.5, an override of 0 returns 1.5 and an override of 2 returns 2.
			return entry.PauseOverride > 0 ? entry.PauseOverride : pauseInBetween;
		}
	}
}
