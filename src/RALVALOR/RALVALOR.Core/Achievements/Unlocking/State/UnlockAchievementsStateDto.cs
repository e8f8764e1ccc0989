/*
 * Serializable save-game container for unlock progress, with one sub-DTO for each of the six
 * achievements that track state across play. Each section is created with the DTO, so a freshly
 * constructed instance has no null parts; UnlockAchievementsService saves such an instance as its
 * template. The getters return the stored objects themselves. A change made through a section
 * therefore stays in this DTO and goes out with it when the repository writes.
 */
using UnityEngine;
using RALVALOR.Core.Achievements.Unlocking.Definitions.Carnivore;
using RALVALOR.Core.Achievements.Unlocking.Definitions.CreaturesOfComfort;
using RALVALOR.Core.Achievements.Unlocking.Definitions.DarknessWillNotBreakUs;
using RALVALOR.Core.Achievements.Unlocking.Definitions.EternalFlame;
using RALVALOR.Core.Achievements.Unlocking.Definitions.Exterminator;
using RALVALOR.Core.Achievements.Unlocking.Definitions.PeaceOfMind;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Achievements.Unlocking.State
{
    [System.Serializable]
    public class UnlockAchievementsStateDto : IDto
    {
        [SerializeField] private EternalFlameStateDto eternalFlame = new EternalFlameStateDto();
        [SerializeField] private DarknessWillNotBreakUsStateDto darknessWillNotBreakUs = new DarknessWillNotBreakUsStateDto();
        [SerializeField] private CarnivoreStateDto carnivore = new CarnivoreStateDto();
        [SerializeField] private PeaceOfMindStateDto peaceOfMind = new PeaceOfMindStateDto();
        [SerializeField] private CreaturesOfComfortStateDto creaturesOfComfort = new CreaturesOfComfortStateDto();
        [SerializeField] private ExterminatorStateDto exterminator = new ExterminatorStateDto();
        
        public EternalFlameStateDto EternalFlame => eternalFlame;
        public DarknessWillNotBreakUsStateDto DarknessWillNotBreakUs => darknessWillNotBreakUs;
        public CarnivoreStateDto Carnivore => carnivore;
        public PeaceOfMindStateDto PeaceOfMind => peaceOfMind;
        public CreaturesOfComfortStateDto CreaturesOfComfort => creaturesOfComfort;
        public ExterminatorStateDto Exterminator => exterminator;
    }
}
