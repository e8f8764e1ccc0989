/*
 * Unity asset holding one serialized instance of each of the fifteen achievement definition
 * classes, editable in the inspector.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RALVALOR.Core.Achievements.Unlocking.Definitions.ANewDawn;
using RALVALOR.Core.Achievements.Unlocking.Definitions.BrainOverBrawn;
using RALVALOR.Core.Achievements.Unlocking.Definitions.Carnivore;
using RALVALOR.Core.Achievements.Unlocking.Definitions.CreaturesOfComfort;
using RALVALOR.Core.Achievements.Unlocking.Definitions.DarknessWillNotBreakUs;
using RALVALOR.Core.Achievements.Unlocking.Definitions.EternalFlame;
using RALVALOR.Core.Achievements.Unlocking.Definitions.Exterminator;
using RALVALOR.Core.Achievements.Unlocking.Definitions.HowShocking;
using RALVALOR.Core.Achievements.Unlocking.Definitions.PeaceOfMind;
using RALVALOR.Core.Achievements.Unlocking.Definitions.ReeglobDingdong;
using RALVALOR.Core.Achievements.Unlocking.Definitions.ThroughTheLongNight;
using RALVALOR.Core.Achievements.Unlocking.Definitions.TheTribeSurvived;
using RALVALOR.Core.Achievements.Unlocking.Definitions.StartingSix;
using RALVALOR.Core.Achievements.Unlocking.Definitions.StopPokingMe;
using RALVALOR.Core.Achievements.Unlocking.Definitions.StrengthInNumbers;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions
{
    /// <summary>
    /// Adds a RALVALOR/Achievements entry to the asset-create menu; new assets default to the file
    /// name Achievements.
    /// </summary>
    [CreateAssetMenu(fileName = "Achievements", menuName = "RALVALOR/Achievements")]
    public class ScriptableAchievementDefinitions : ScriptableObject
    {
        /// <summary>
        /// Every field starts with a fresh instance, so a newly created asset already has all
        /// definitions with their default settings. Enabled defaults to true, and fields such as
        /// agent counts keep their declared defaults until edited.
        /// </summary>
        [SerializeField] private ANewDawnAchievementDefinition aNewDawn = new ANewDawnAchievementDefinition();
        [SerializeField] private EternalFlameAchievementDefinition eternalFlame = new EternalFlameAchievementDefinition();
        [SerializeField] private ThroughTheLongNightAchievementDefinition throughTheLongNight = new ThroughTheLongNightAchievementDefinition();
        [SerializeField] private DarknessWillNotBreakUsAchievementDefinition darknessWillNotBreakUs = new DarknessWillNotBreakUsAchievementDefinition();
        [SerializeField] private StopPokingMeAchievementDefinition stopPokingMe = new StopPokingMeAchievementDefinition();
        [SerializeField] private StartingSixAchievementDefinition startingSix = new StartingSixAchievementDefinition();
        [SerializeField] private TheTribeSurvivedAchievementDefinition theTribeSurvived = new TheTribeSurvivedAchievementDefinition();
        [SerializeField] private CarnivoreAchievementDefinition carnivore = new CarnivoreAchievementDefinition();
        [SerializeField] private PeaceOfMindAchievementDefinition peaceOfMind = new PeaceOfMindAchievementDefinition();
        [SerializeField] private CreaturesOfComfortAchievementDefinition creaturesOfComfort = new CreaturesOfComfortAchievementDefinition();
        [SerializeField] private StrengthInNumbersAchievementDefinition strengthInNumbers = new StrengthInNumbersAchievementDefinition();
        [SerializeField] private ExterminatorAchievementDefinition exterminator = new ExterminatorAchievementDefinition();
        [SerializeField] private ReeglobDingdongAchievementDefinition reeglobDingdong = new ReeglobDingdongAchievementDefinition();
        [SerializeField] private HowShockingAchievementDefinition howShocking = new HowShockingAchievementDefinition();
        [SerializeField] private BrainOverBrawnAchievementDefinition brainOverBrawn = new BrainOverBrawnAchievementDefinition();

        /// <summary>
        /// Builds a new array on every access and keeps only definitions whose Enabled is true. The
        /// order follows this listing. Callers get a new list each time, so changing it does not
        /// touch the asset. AchievementService and UnlockAchievementsService act only on the
        /// definitions they are given. Where this list is their source, a disabled entry is not in
        /// the achievement table and gets no unlock service set up. An asset with every entry
        /// disabled gives an empty list.
        /// </summary>
        public IList<IAchievementDefinition> Definitions => new IAchievementDefinition[]
        {
            aNewDawn, eternalFlame, throughTheLongNight, darknessWillNotBreakUs, stopPokingMe, startingSix,
            theTribeSurvived, carnivore, peaceOfMind, creaturesOfComfort, strengthInNumbers, exterminator,
            reeglobDingdong, howShocking, brainOverBrawn
        }.Where(definition => definition.Enabled).ToList();
    }
}
