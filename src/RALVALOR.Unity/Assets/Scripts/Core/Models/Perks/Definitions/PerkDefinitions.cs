/*
 * Gathers the game's perk definition objects into one serializable tree, so Unity can store and
 * edit their settings as nested groups under a single field. Each nested group class builds its
 * perk objects inline, and the outer class keeps one private, serialized instance of each group.
 * Instances walks this tree by hand and returns a fresh list that holds every perk field once,
 * typed as IPerkDefinition. LowNeedPerkDefinitions returns only the five low-need perks, typed as
 * ILowNeedPerkDefinition. Both properties are hand-written lists, so a perk field added to a group
 * also has to be added to those initializers, or callers of the properties will never see it.
 */
namespace RALVALOR.Core.Models.Perks.Definitions
{
    /// <summary>
    /// Marked serializable so that a Unity object holding a PerkDefinitions field can save it.
    /// Unity then stores the private group fields below because they carry SerializeField, and it
    /// descends into each nested group class because those classes are marked serializable as well.
    /// </summary>
    [System.Serializable]
    public class PerkDefinitions
    {
        #region Variables
        /// <summary>
        /// The group fields are private, so other code reaches perks only through the two
        /// properties, and SerializeField still lets Unity store and show them. The inline
        /// initializer gives a complete tree on plain construction. Instances needs that, because
        /// it reads acts.one through acts.five without any null check and would throw a
        /// NullReferenceException on a null group.
        /// </summary>
        [UnityEngine.SerializeField]
        private Acts acts = new Acts();
	
        /// <summary>
        /// Declared second, but Instances lists these three perks after the group perks and before
        /// the disasters. The order of the fields and the order of the list do not depend on each
        /// other.
        /// </summary>
        [UnityEngine.SerializeField]
        private Riots riots = new Riots();

        /// <summary>
        /// Its eighteen perks are spread over three places in Instances. Most follow the tribe
        /// perks, nightTimeWorries and disorderlyMind come right after the personality perks, and
        /// bedbound, fasterRecovery, increasedDiscontent and mutilated sit inside the locust block.
        /// </summary>
        [UnityEngine.SerializeField]
        private AgentPerks agentPerks = new AgentPerks();
        
        /// <summary>
        /// Also holds luringSmoke, whose type comes from the TribePerks namespace. The group a perk
        /// belongs to here depends on where its field sits, not on the namespace of its type.
        /// </summary>
        [UnityEngine.SerializeField]
        private BuildingPerks buildingPerks = new BuildingPerks();
        
        /// <summary>
        /// Its five perks appear in Instances between the building perks and the riots, in an order
        /// that differs from their declaration order.
        /// </summary>
        [UnityEngine.SerializeField]
        private GroupPerks groupPerks = new GroupPerks();
	
        /// <summary>
        /// Holds the largest group after the acts. Instances lists it directly after the act five
        /// perks, ahead of the agent perks.
        /// </summary>
        [UnityEngine.SerializeField]
        private TribePerks tribePerks = new TribePerks();
	
        /// <summary>
        /// Six disaster perks. Instances places them after the riots and before the death perks.
        /// </summary>
        [UnityEngine.SerializeField]
        private Disasters disasters = new Disasters();
	
 /// <summary>
 /// Two perks, listed in Instances between the disasters and the personality perks.
 /// </summary>
 [UnityEngine.SerializeField]
        private Death death = new Death();
	
        /// <summary>
        /// Two of its five perks, imaginativeTinker and skittish, use types from the AgentPerks
        /// namespace. In Instances, this group is followed directly by two entries taken from
        /// agentPerks.
        /// </summary>
        [UnityEngine.SerializeField]
        private PersonalityPerks personalityPerks = new PersonalityPerks();
        
        /// <summary>
        /// The only group read by both properties. Its five perks appear once in Instances and
        /// again in LowNeedPerkDefinitions, in the same order both times.
        /// </summary>
        [UnityEngine.SerializeField]
        private LowNeedPerks lowNeedPerks = new LowNeedPerks();
        
        /// <summary>
        /// Seven perks, listed in Instances right after the two stray agent perks and before the
        /// outpost perks.
        /// </summary>
        [UnityEngine.SerializeField]
        private Journey journey = new Journey();
        
        /// <summary>
        /// Two perks, listed in Instances between the journey perks and the inner conflicts.
        /// </summary>
        [UnityEngine.SerializeField]
        private OutpostEstablished outpostEstablished = new OutpostEstablished();
        
        /// <summary>
        /// Nested one level deeper than most groups. Besides its own two perks, its
        /// ygReligiousSchism sub-group adds ten entries to Instances.
        /// </summary>
        [UnityEngine.SerializeField]
        private InnerConflicts innerConflicts = new InnerConflicts();
        
        /// <summary>
        /// Six perks, listed in Instances after the inner conflict block and before the locust
        /// block.
        /// </summary>
        [UnityEngine.SerializeField]
        private FloodPerks floodPerks = new FloodPerks();
        
        /// <summary>
        /// Holds holdingAGrudge, whose type comes from the AgentPerks namespace. Instances also
        /// places four agentPerks entries inside this group's block.
        /// </summary>
        [UnityEngine.SerializeField]
        private LocustPerks locustPerks = new LocustPerks();
        
        /// <summary>
        /// Two perks, listed in Instances straight after the locust block.
        /// </summary>
        [UnityEngine.SerializeField]
        private PlaguePerks plaguePerks = new PlaguePerks();
        
        /// <summary>
        /// A group with a single perk. It is listed in Instances between the plague and low-need
        /// perks.
        /// </summary>
        [UnityEngine.SerializeField]
        private SpiritualUpgradesGreen spiritualUpgradesGreen = new SpiritualUpgradesGreen();
        
        /// <summary>
        /// Holds beingWeird, whose type lives in the LowNeedPerks namespace. It is still not part
        /// of LowNeedPerkDefinitions, which reads only the lowNeedPerks group.
        /// </summary>
        [UnityEngine.SerializeField]
        private Special special = new Special();
        
        /// <summary>
        /// Declared before startingChoice, yet listed after it. Its two entries are the last two
        /// elements of Instances.
        /// </summary>
        [UnityEngine.SerializeField]
        private Monument monument = new Monument();
        
        /// <summary>
        /// Three perks, listed in Instances just before the monument perks.
        /// </summary>
        [UnityEngine.SerializeField]
        private StartingChoice startingChoice = new StartingChoice();

        #endregion

        #region Properties

        /// <summary>
        /// Builds a new List on every read, so each caller gets its own list. Adding, removing or
        /// reordering items in it changes neither the fields nor any other caller's list. Each read
        /// allocates, so code that reads it repeatedly is better off keeping the result. The list
        /// holds every perk field of every group exactly once, upcast to IPerkDefinition, and it
        /// compiles only as long as each listed type converts to that interface.
        /// </summary>
        public System.Collections.Generic.IList<IPerkDefinition> Instances
        {
            get
            {
                // Entries follow this initializer, not the field order: acts one to five, tribe,
                // most agent perks, building, group, riots, disasters, death, personality, two
                // more agent perks, journey, outposts, inner conflicts, flood, locust with four
                // agent perks mixed in, plague, green upgrades, low needs, special, starting
                // choices, monument. A field left out here is still serialized but is hidden from
                // any code that reads only this list.
                return new System.Collections.Generic.List<IPerkDefinition>
                {
                    acts.one.aFreshStart,
                    acts.one.contentToBeAlive,
                    acts.one.shockingPast,
                    acts.one.throughDarknessAndFog,

                    acts.two.costOfEfficiency,
                    acts.two.expandingMinds,
                    acts.two.inspiration,
                    acts.two.makingHay,
                    acts.two.timeToInvest,
                    acts.two.spiritualNeed,
                    
                    acts.three.shortTempers,
                    acts.three.wanderlust,
                    acts.three.needToTalk,
                    acts.three.senseOfPurpose,
                    acts.three.senseOfBelonging,
                    acts.three.spiritualNeed,
                    acts.three.prosperousTimes,
                    
                    acts.four.societalCracks,
                    acts.four.exodus,
                    acts.four.fourWinds,
                    acts.four.zeitgeist,
                    acts.four.slippingGrip,
                    acts.four.disbelief,
                    
                    acts.five.despair,
                    acts.five.collapse,
                    acts.five.unrest,
                    acts.five.lossOfControl,
                    
                    tribePerks.nightHorn,
                    tribePerks.highInfluence,
                    tribePerks.wastedGift,
                    tribePerks.aShockingExample,
                    tribePerks.theYellowCollapse,
                    tribePerks.eclipseRegretPerk,
                    tribePerks.eclipseGratitudePerk,
                    tribePerks.cosmicShard,
                    tribePerks.refinedCopperworks,
                    tribePerks.ancientFormulas,
                    tribePerks.advancedTools,
                    tribePerks.boredomBreedsCreativity,
                    tribePerks.focusedResearch,
                    tribePerks.comprehensiveKnowledge,
                    tribePerks.spreadingFar,
                    tribePerks.biggerOutposts,
                    tribePerks.decimation,
                    tribePerks.oneTruth,
                    tribePerks.innerLight,
                    tribePerks.royalProtection,
                    tribePerks.calmAfterTheStorm,
                    tribePerks.eclipseRitualConcluded,
                    tribePerks.fightAndFlight,
                    tribePerks.theUltimatePrice,
                    tribePerks.additionalStonePits,
                    tribePerks.preservingStone,
                    tribePerks.pathfinders,
                    tribePerks.relicHunters,
                    tribePerks.stayOutOfWater,
                    tribePerks.traumatized,
                    tribePerks.ominousPreachers,


                    agentPerks.lowAgentFear,
                    agentPerks.protectionFounder,
                    agentPerks.freedomFounder,
                    agentPerks.improvementFounder,
                    agentPerks.controlFounder,
                    agentPerks.specialHunter,
                    agentPerks.risingFever,
                    agentPerks.beautifulGem,
                    agentPerks.yShatteredMind,
                    agentPerks.gShatteredMind,
                    agentPerks.feelingPestered,
                    agentPerks.afraidOfChange,
                    
                    buildingPerks.deepDreams,
                    buildingPerks.highDiscontent,
                    buildingPerks.highFear,
                    buildingPerks.huntersHallOnlyAtDaytime,
                    buildingPerks.tentMessyTents,
                    buildingPerks.fillingCrops,
                    buildingPerks.spiritStone,
                    buildingPerks.animalFrenzy,
                    buildingPerks.ravenousFlames,
                    buildingPerks.shadowsEmbrace,
                    buildingPerks.enchantedForest,
                    buildingPerks.corruptedFirewood,
                    buildingPerks.shepherdsVision,
                    buildingPerks.beastsVision,
                    buildingPerks.ancientProspects,
                    buildingPerks.blazingFurnace,
                    buildingPerks.curiousExplorers,
                    buildingPerks.ancientMedicine,
                    buildingPerks.riskyDiscoveries,
                    buildingPerks.nightStalkers,
                    buildingPerks.luringSmoke,
                    buildingPerks.gloryOfTheHunt,
                    buildingPerks.forestKingsGowns,
                    buildingPerks.efficientMines,
                    buildingPerks.copperStripping,
                    buildingPerks.alchemicalCopper,
                    buildingPerks.piecesOfTheSky,
                    
                    groupPerks.yellowZealots,
                    groupPerks.spreadingTheSign,
                    groupPerks.yellowCultAllowed,
                    groupPerks.yellowCultHindered,
                    groupPerks.bannedButNotErased,
                    
                    riots.panickingPerk,
                    riots.runningAwayPerk,
                    riots.riotingPerk,
                    
                    disasters.eclipseDisaster,
                    disasters.floodDisaster,
                    disasters.locustDisaster,
                    disasters.locustDisasterWave,
                    disasters.cataclysmDisaster,
                    disasters.secondEclipseDisaster,
                    
                    death.shadowDeathFearIncrease,
                    death.waterDeathFearIncrease,
                    
                    personalityPerks.neurotic,
                    personalityPerks.noDisgust,
                    personalityPerks.reliableWorker,
                    personalityPerks.skittish,
                    personalityPerks.imaginativeTinker,
                    
                    agentPerks.nightTimeWorries,
                    agentPerks.disorderlyMind,
                    
                    journey.lostOnAJourney,
                    journey.sledgeHammersPerk,
                    journey.boarSkullPerk,
                    journey.petrifiedFirePerk,
                    journey.RelaxingHerbsPerk,
                    journey.regalCloakPerk,
                    journey.theSkyDiskPerk,
                    
                    outpostEstablished.ourFlameGrowsPerk,
                    outpostEstablished.conqueringTheDarknessPerk,
                    
                    innerConflicts.arguingPerk,
                    innerConflicts.brawlingPerk,
                    innerConflicts.ygReligiousSchism.ygReligiousSchismPerk,
                    innerConflicts.ygReligiousSchism.greenWinPerk,
                    innerConflicts.ygReligiousSchism.yellowWinPerk,
                    innerConflicts.ygReligiousSchism.greenEndPerk,
                    innerConflicts.ygReligiousSchism.yellowEndPerk,
                    innerConflicts.ygReligiousSchism.neutralEndPerk,
                    innerConflicts.ygReligiousSchism.markOfFaithPerk,
                    innerConflicts.ygReligiousSchism.faithDefamedPerk,
                    innerConflicts.ygReligiousSchism.smallerMealsPerk,
                    innerConflicts.ygReligiousSchism.sunkenSpirit,
                    
                    floodPerks.comfortFromTheDeep,
                    floodPerks.mudfish,
                    floodPerks.leakyTents,
                    floodPerks.keepingDry,
                    floodPerks.greaterToads,
                    floodPerks.greaterMushrooms,
                    
                    locustPerks.cleaningDuties,
                    locustPerks.costOfLeniency,
                    locustPerks.drivenByFear,
                    locustPerks.fearsIgnored,
                    locustPerks.holdingAGrudge,
                    locustPerks.peaceForTheDead,
                    locustPerks.restlessNights,
                    locustPerks.strongLeadership,
                    locustPerks.swarmedByFilth,
                    locustPerks.thievesAmongUs,
                    agentPerks.bedbound,
                    agentPerks.fasterRecovery,
                    agentPerks.increasedDiscontent,
                    agentPerks.mutilated,
                    locustPerks.shepardWitnessed,
                    locustPerks.beastChallenged,
                    
                    plaguePerks.sick,
                    plaguePerks.stopInteractions,
                    
                    spiritualUpgradesGreen.twiceBornPerk,
                    
                    lowNeedPerks.lowSleep,
                    lowNeedPerks.lowFood,
                    lowNeedPerks.lowSocial,
                    lowNeedPerks.lowSpiritualWeird,
                    lowNeedPerks.lowSpiritualInsane,

                    special.panicEndEffects,
                    special.beingWeird,

                    startingChoice.aheadOfTheirTime,
                    startingChoice.perspectiveThroughTerror,
                    startingChoice.mothsToAFlame,
                    
                    monument.monumentSacrifice,
                    monument.monumentAgentSacrificedPerk,

                };
            }
        }
		
		/// <summary>
		/// Returns a new list holding the five low-need perks, typed as ILowNeedPerkDefinition. It
		/// is exposed only as IEnumerable, so callers are meant to iterate it rather than change
		/// it. These are the same five fields that Instances lists.
		/// </summary>
		public System.Collections.Generic.IEnumerable<ILowNeedPerkDefinition> LowNeedPerkDefinitions
		{
			get
			{
				// The order here matches the lowNeedPerks entries in Instances. Each listed type
				// has to convert to ILowNeedPerkDefinition for the initializer to compile.
				return new System.Collections.Generic.List<ILowNeedPerkDefinition>
				{
					lowNeedPerks.lowSleep, 
					lowNeedPerks.lowFood,
					lowNeedPerks.lowSocial, 
					lowNeedPerks.lowSpiritualWeird,
					lowNeedPerks.lowSpiritualInsane,
				};
			}
		}

        #endregion
        
        /// <summary>
        /// Splits the act perks into five sub-groups. Instances reads them from one to five, taking
        /// 4, 6, 7, 6 and 4 perks, 27 in total.
        /// </summary>
        [System.Serializable]
        public class Acts
        {
            /// <summary>
            /// Public, unlike the outer group fields, so that Instances can read paths such as
            /// acts.one.aFreshStart directly. Unity already serializes public fields of
            /// serializable types, so SerializeField changes nothing on these public fields.
            /// </summary>
            [UnityEngine.SerializeField]
            public ActOne one = new ActOne();

            [UnityEngine.SerializeField]
            public ActTwo two = new ActTwo();

            [UnityEngine.SerializeField]
            public ActThree three = new ActThree();

            [UnityEngine.SerializeField]
            public ActFour four = new ActFour();

            [UnityEngine.SerializeField]
            public ActFive five = new ActFive();

            /// <summary>
            /// Four perks, each built inline so that the group is complete as soon as Acts is
            /// created.
            /// </summary>
            [System.Serializable]
            public class ActOne
            {
                /// <summary>
                /// The first element of the list that Instances returns.
                /// </summary>
                [UnityEngine.SerializeField]
                public Perks.Acts.One.ActOneAFreshStartPerk aFreshStart =
                    new Perks.Acts.One.ActOneAFreshStartPerk();
  
				[UnityEngine.SerializeField]
                public Perks.Acts.One.ActOneContentToBeAlivePerk contentToBeAlive =
                    new Perks.Acts.One.ActOneContentToBeAlivePerk();
				
                [UnityEngine.SerializeField]
                public Perks.Acts.One.ActOneShockingPastPerk shockingPast =
                    new Perks.Acts.One.ActOneShockingPastPerk();
 				
				[UnityEngine.SerializeField]
                public Perks.Acts.One.ActOneThroughDarknessAndFogPerk throughDarknessAndFog =
                    new Perks.Acts.One.ActOneThroughDarknessAndFogPerk();
            }

            /// <summary>
            /// Six perks. Its spiritualNeed field has the same name as ActThree's but a different
            /// type, ActTwoSpiritualNeed, and Instances lists the two separately.
            /// </summary>
            [System.Serializable]
            public class ActTwo
            {
				[UnityEngine.SerializeField]
                public Perks.Acts.Two.ActTwoCostOfEfficiencyPerk costOfEfficiency =
                    new Perks.Acts.Two.ActTwoCostOfEfficiencyPerk();
                
                [UnityEngine.SerializeField]
                public Perks.Acts.Two.ActTwoExpandingMindsPerk expandingMinds =
                    new Perks.Acts.Two.ActTwoExpandingMindsPerk();
				
				[UnityEngine.SerializeField]
                public Perks.Acts.Two.ActTwoInspirationPerk inspiration =
                    new Perks.Acts.Two.ActTwoInspirationPerk();
				
				[UnityEngine.SerializeField]
                public Perks.Acts.Two.ActTwoMakingHayPerk makingHay =
                    new Perks.Acts.Two.ActTwoMakingHayPerk();
				
				[UnityEngine.SerializeField]
                public Perks.Acts.Two.ActTwoTimeToInvestPerk timeToInvest =
                    new Perks.Acts.Two.ActTwoTimeToInvestPerk();

				/// <summary>
				/// Listed last among the act two entries in Instances, matching its place here.
				/// </summary>
				[UnityEngine.SerializeField]
                public Perks.Acts.Two.ActTwoSpiritualNeed spiritualNeed =
                    new Perks.Acts.Two.ActTwoSpiritualNeed();
            }
            
            /// <summary>
            /// Seven perks, the largest act group. Instances lists them in the same order as
            /// declared here.
            /// </summary>
            [System.Serializable]
            public class ActThree
            {
                [UnityEngine.SerializeField]
                public Perks.Acts.Three.ActThreeShortTempers shortTempers =
                    new Perks.Acts.Three.ActThreeShortTempers();
                
                [UnityEngine.SerializeField]
                public Perks.Acts.Three.ActThreeWanderlust wanderlust =
                    new Perks.Acts.Three.ActThreeWanderlust();
                
                [UnityEngine.SerializeField]
                public Perks.Acts.Three.ActThreeNeedToTalk needToTalk =
                    new Perks.Acts.Three.ActThreeNeedToTalk();
                
                [UnityEngine.SerializeField]
                public Perks.Acts.Three.ActThreeSenseOfPurpose senseOfPurpose =
                    new Perks.Acts.Three.ActThreeSenseOfPurpose();
                
                [UnityEngine.SerializeField]
                public Perks.Acts.Three.ActThreeSenseOfBelonging senseOfBelonging =
                    new Perks.Acts.Three.ActThreeSenseOfBelonging();
                
                /// <summary>
                /// Shares its field name with ActTwo.spiritualNeed. They are told apart only by the
                /// path through one or two, so any reference has to name the act.
                /// </summary>
                [UnityEngine.SerializeField]
                public Perks.Acts.Three.ActThreeSpiritualNeed spiritualNeed =
                    new Perks.Acts.Three.ActThreeSpiritualNeed();
                
                [UnityEngine.SerializeField]
                public Perks.Acts.Three.ActThreeProsperousTimes prosperousTimes =
                    new Perks.Acts.Three.ActThreeProsperousTimes();
            }
            
            /// <summary>
            /// Six perks, listed in Instances in declaration order after the act three perks.
            /// </summary>
            [System.Serializable]
            public class ActFour
            {
				[UnityEngine.SerializeField]
                public Perks.Acts.Four.ActFourSocietalCracks societalCracks =
                    new Perks.Acts.Four.ActFourSocietalCracks();

                [UnityEngine.SerializeField]
                public Perks.Acts.Four.ActFourExodus exodus =
                    new Perks.Acts.Four.ActFourExodus();
				
				[UnityEngine.SerializeField]
                public Perks.Acts.Four.ActFourFourWinds fourWinds =
                    new Perks.Acts.Four.ActFourFourWinds();
				
				[UnityEngine.SerializeField]
                public Perks.Acts.Four.ActFourZeitgeist zeitgeist =
                    new Perks.Acts.Four.ActFourZeitgeist();

				[UnityEngine.SerializeField]
                public Perks.Acts.Four.ActFourSlippingGrip slippingGrip =
                    new Perks.Acts.Four.ActFourSlippingGrip();
				
				[UnityEngine.SerializeField]
                public Perks.Acts.Four.ActFourDisbelief disbelief =
                    new Perks.Acts.Four.ActFourDisbelief();
            }
            
            /// <summary>
            /// Four perks, the last of the act entries in Instances.
            /// </summary>
            [System.Serializable]
            public class ActFive
            {
                [UnityEngine.SerializeField]
                public Perks.Acts.Five.ActFiveDespair despair =
                    new Perks.Acts.Five.ActFiveDespair();

                [UnityEngine.SerializeField]
                public Perks.Acts.Five.ActFiveCollapse collapse =
                    new Perks.Acts.Five.ActFiveCollapse();

                [UnityEngine.SerializeField]
                public Perks.Acts.Five.ActFiveUnrest unrest =
                    new Perks.Acts.Five.ActFiveUnrest();

                /// <summary>
                /// The last act perk. In Instances the next entry is tribePerks.nightHorn.
                /// </summary>
                [UnityEngine.SerializeField]
                public Perks.Acts.Five.ActFiveLossOfControl lossOfControl =
                    new Perks.Acts.Five.ActFiveLossOfControl();
            }
        }
        
        /// <summary>
        /// Holds eighteen perks, all typed from the AgentPerks namespace or its Politicians
        /// sub-namespace. Other AgentPerks types (ImaginativeTinker, Skittish, HoldingAGrudge) are
        /// held in other groups instead, so this class does not cover the whole namespace.
        /// </summary>
        [System.Serializable]
        public class AgentPerks
        {
            /// <summary>
            /// The first agent perk in Instances, placed directly after the last tribe perk.
            /// </summary>
            [UnityEngine.SerializeField]
            public Perks.AgentPerks.LowAgentFearPerk lowAgentFear =
                new Perks.AgentPerks.LowAgentFearPerk();
			
			/// <summary>
			/// The first of four fields whose types come from the Politicians sub-namespace.
			/// Instances lists the four in this same order.
			/// </summary>
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.Politicians.ProtectionFounder protectionFounder =
                new Perks.AgentPerks.Politicians.ProtectionFounder();

			[UnityEngine.SerializeField]
            public Perks.AgentPerks.Politicians.FreedomFounder freedomFounder =
                new Perks.AgentPerks.Politicians.FreedomFounder();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.Politicians.ImprovementFounder improvementFounder =
                new Perks.AgentPerks.Politicians.ImprovementFounder();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.Politicians.ControlFounder controlFounder =
                new Perks.AgentPerks.Politicians.ControlFounder();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.SpecialHunter specialHunter =
                new Perks.AgentPerks.SpecialHunter();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.RisingFever risingFever =
                new Perks.AgentPerks.RisingFever();
			
			/// <summary>
			/// Declared between risingFever and disorderlyMind, but Instances lists this field and
			/// disorderlyMind only after the personality perks.
			/// </summary>
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.NightTimeWorries nightTimeWorries =
                new Perks.AgentPerks.NightTimeWorries();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.DisorderlyMind disorderlyMind =
                new Perks.AgentPerks.DisorderlyMind();
			
			/// <summary>
			/// This field and the next three appear in Instances inside the locust block, between
			/// thievesAmongUs and shepardWitnessed.
			/// </summary>
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.Bedbound bedbound =
                new Perks.AgentPerks.Bedbound();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.FasterRecovery fasterRecovery =
                new Perks.AgentPerks.FasterRecovery();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.IncreasedDiscontent increasedDiscontent =
                new Perks.AgentPerks.IncreasedDiscontent();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.Mutilated mutilated =
                new Perks.AgentPerks.Mutilated();
			
		    /// <summary>
		    /// Listed in Instances right after risingFever, because the fields declared between
		    /// them are placed elsewhere in the list.
		    /// </summary>
		    [UnityEngine.SerializeField]
            public Perks.AgentPerks.BeautifulGem beautifulGem =
                new Perks.AgentPerks.BeautifulGem();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.YShatteredMind yShatteredMind =
                new Perks.AgentPerks.YShatteredMind();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.GShatteredMind gShatteredMind =
                new Perks.AgentPerks.GShatteredMind();
			
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.FeelingPestered feelingPestered =
                new Perks.AgentPerks.FeelingPestered();
			
			/// <summary>
			/// The last agent perk in the main agent block of Instances, which then moves on to the
			/// building perks.
			/// </summary>
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.AfraidOfChange afraidOfChange =
                new Perks.AgentPerks.AfraidOfChange();
        }
        
        /// <summary>
        /// Three perks come from the SingleTraitPerks namespace and two from AgentPerks. Instances
        /// lists skittish before imaginativeTinker, the opposite of their order here.
        /// </summary>
        [System.Serializable]
        public class PersonalityPerks
        {
            [UnityEngine.SerializeField]
            public Perks.PersonalityPerks.SingleTraitPerks.Neurotic neurotic =
                new Perks.PersonalityPerks.SingleTraitPerks.Neurotic();
            
            [UnityEngine.SerializeField]
            public Perks.PersonalityPerks.SingleTraitPerks.NoDisgust noDisgust =
                new Perks.PersonalityPerks.SingleTraitPerks.NoDisgust();

            [UnityEngine.SerializeField]
            public Perks.PersonalityPerks.SingleTraitPerks.ReliableWorker reliableWorker =
                new Perks.PersonalityPerks.SingleTraitPerks.ReliableWorker();

            /// <summary>
            /// A field in this group whose type is declared under the AgentPerks namespace. Where a
            /// perk is stored is set by this field, not by its namespace.
            /// </summary>
            [UnityEngine.SerializeField]
            public Perks.AgentPerks.ImaginativeTinker imaginativeTinker =
                new Perks.AgentPerks.ImaginativeTinker();

            [UnityEngine.SerializeField]
            public Perks.AgentPerks.Skittish skittish =
                new Perks.AgentPerks.Skittish();
        }
        
        /// <summary>
        /// Five perks that both properties return. Moving one of them out of this class would mean
        /// updating both initializers.
        /// </summary>
        [System.Serializable]
        public class LowNeedPerks
        {
            /// <summary>
            /// The first element of LowNeedPerkDefinitions, and the first low-need entry in
            /// Instances.
            /// </summary>
            [UnityEngine.SerializeField]
            public Perks.LowNeedPerks.LowSleep lowSleep =
                new Perks.LowNeedPerks.LowSleep();

            [UnityEngine.SerializeField]
            public Perks.LowNeedPerks.LowFood lowFood =
                new Perks.LowNeedPerks.LowFood();

            [UnityEngine.SerializeField]
            public Perks.LowNeedPerks.LowSocial lowSocial =
                new Perks.LowNeedPerks.LowSocial();
            
            [UnityEngine.SerializeField]
            public Perks.LowNeedPerks.LowSpiritualWeird lowSpiritualWeird =
                new Perks.LowNeedPerks.LowSpiritualWeird();

            /// <summary>
            /// The last element of LowNeedPerkDefinitions. In Instances it is followed by the
            /// special group.
            /// </summary>
            [UnityEngine.SerializeField]
            public Perks.LowNeedPerks.LowSpiritualInsane lowSpiritualInsane =
                new Perks.LowNeedPerks.LowSpiritualInsane();
        }
        
        /// <summary>
        /// Twenty-seven perks, listed in Instances in exactly this declaration order, after the
        /// agent perks.
        /// </summary>
        [System.Serializable]
        public class BuildingPerks
        {
            [UnityEngine.SerializeField]
            public Perks.BuildingPerks.DeepDreams deepDreams =
                new Perks.BuildingPerks.DeepDreams();
            
			[UnityEngine.SerializeField]
            public Perks.BuildingPerks.HighDiscontent highDiscontent =
                new Perks.BuildingPerks.HighDiscontent();
            
            [UnityEngine.SerializeField]
            public Perks.BuildingPerks.HighFear highFear =
                new Perks.BuildingPerks.HighFear();
            
            [UnityEngine.SerializeField]
            public Perks.BuildingPerks.HuntersHallOnlyAtDaytime huntersHallOnlyAtDaytime =
                new Perks.BuildingPerks.HuntersHallOnlyAtDaytime();

            [UnityEngine.SerializeField]
            public Perks.BuildingPerks.TentMessyTents tentMessyTents =
                new Perks.BuildingPerks.TentMessyTents();
			
			[UnityEngine.SerializeField]
            public Perks.BuildingPerks.FillingCrops fillingCrops =
                new Perks.BuildingPerks.FillingCrops();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.SpiritStone spiritStone =
                new Perks.BuildingPerks.SpiritStone();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.AnimalFrenzy animalFrenzy =
                new Perks.BuildingPerks.AnimalFrenzy();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.RavenousFlames ravenousFlames =
                new Perks.BuildingPerks.RavenousFlames();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.ShadowsEmbrace shadowsEmbrace =
                new Perks.BuildingPerks.ShadowsEmbrace();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.EnchantedForest enchantedForest =
                new Perks.BuildingPerks.EnchantedForest();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.CorruptedFirewood corruptedFirewood =
                new Perks.BuildingPerks.CorruptedFirewood();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.ShepherdsVision shepherdsVision =
                new Perks.BuildingPerks.ShepherdsVision();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.BeastsVision beastsVision =
                new Perks.BuildingPerks.BeastsVision();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.AncientProspects ancientProspects =
                new Perks.BuildingPerks.AncientProspects();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.BlazingFurnace blazingFurnace =
                new Perks.BuildingPerks.BlazingFurnace();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.CuriousExplorers curiousExplorers =
                new Perks.BuildingPerks.CuriousExplorers();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.AncientMedicine ancientMedicine =
                new Perks.BuildingPerks.AncientMedicine();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.RiskyDiscoveries riskyDiscoveries =
                new Perks.BuildingPerks.RiskyDiscoveries();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.NightStalkers nightStalkers =
                new Perks.BuildingPerks.NightStalkers();
				
				/// <summary>
				/// Typed from the TribePerks namespace although it sits in the building group.
				/// Instances reaches it as buildingPerks.luringSmoke, between nightStalkers and
				/// gloryOfTheHunt.
				/// </summary>
				[UnityEngine.SerializeField]
            public Perks.TribePerks.LuringSmoke luringSmoke =
                new Perks.TribePerks.LuringSmoke();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.GloryOfTheHunt gloryOfTheHunt =
                new Perks.BuildingPerks.GloryOfTheHunt();
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.ForestKingsGowns forestKingsGowns =
                new Perks.BuildingPerks.ForestKingsGowns();	
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.EfficientMines efficientMines =
                new Perks.BuildingPerks.EfficientMines();	
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.CopperStripping copperStripping =
                new Perks.BuildingPerks.CopperStripping();	
				
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.AlchemicalCopper alchemicalCopper =
                new Perks.BuildingPerks.AlchemicalCopper();	
				
				/// <summary>
				/// The last building perk. In Instances it is followed by groupPerks.yellowZealots.
				/// </summary>
				[UnityEngine.SerializeField]
            public Perks.BuildingPerks.PiecesOfTheSky piecesOfTheSky =
                new Perks.BuildingPerks.PiecesOfTheSky();	
        }
        
        /// <summary>
        /// Instances lists these in a different order, starting at yellowZealots and ending at
        /// bannedButNotErased.
        /// </summary>
        [System.Serializable]
        public class GroupPerks
        {
            [UnityEngine.SerializeField]
            public Perks.GroupPerks.BannedButNotErased bannedButNotErased =
                new Perks.GroupPerks.BannedButNotErased();

            [UnityEngine.SerializeField]
            public Perks.GroupPerks.YellowCultAllowed yellowCultAllowed =
                new Perks.GroupPerks.YellowCultAllowed();

            [UnityEngine.SerializeField]
            public Perks.GroupPerks.YellowCultHindered yellowCultHindered =
                new Perks.GroupPerks.YellowCultHindered();

            [UnityEngine.SerializeField]
            public Perks.GroupPerks.SpreadingTheSign spreadingTheSign =
                new Perks.GroupPerks.SpreadingTheSign();
			
			[UnityEngine.SerializeField]
            public Perks.GroupPerks.YellowZealots yellowZealots =
                new Perks.GroupPerks.YellowZealots();
        }
        
        /// <summary>
        /// Thirty-one perks. Their order in Instances differs from this one: stayOutOfWater sits
        /// near the end there, and eclipseRitualConcluded comes after calmAfterTheStorm.
        /// </summary>
        [System.Serializable]
        public class TribePerks
        {
            [UnityEngine.SerializeField]
            public Perks.TribePerks.NightHornPerk nightHorn =
                new Perks.TribePerks.NightHornPerk();
            
			/// <summary>
			/// Declared second here, but listed in Instances between relicHunters and traumatized.
			/// </summary>
			[UnityEngine.SerializeField]
            public Perks.TribePerks.StayOutOfWaterPerk stayOutOfWater =
                new Perks.TribePerks.StayOutOfWaterPerk();

            [UnityEngine.SerializeField]
            public Perks.TribePerks.HighInfluencePerk highInfluence =
                new Perks.TribePerks.HighInfluencePerk();

            [UnityEngine.SerializeField]
            public Perks.TribePerks.TheYellowCollapse theYellowCollapse =
                new Perks.TribePerks.TheYellowCollapse();

			[UnityEngine.SerializeField]
            public Perks.TribePerks.AShockingExample aShockingExample =
                new Perks.TribePerks.AShockingExample();

            [UnityEngine.SerializeField]
            public Perks.TribePerks.WastedGift wastedGift =
                new Perks.TribePerks.WastedGift();

            [UnityEngine.SerializeField]
            public Perks.TribePerks.EclipseRegretPerk eclipseRegretPerk =
                new Perks.TribePerks.EclipseRegretPerk();
            
            [UnityEngine.SerializeField]
            public Perks.TribePerks.EclipseGratitudePerk eclipseGratitudePerk =
                new Perks.TribePerks.EclipseGratitudePerk();
			
			 /// <summary>
			 /// Listed in Instances after calmAfterTheStorm, not next to the other two eclipse
			 /// perks.
			 /// </summary>
			 [UnityEngine.SerializeField]
            public Perks.TribePerks.EclipseRitualConcludedPerk eclipseRitualConcluded =
                new Perks.TribePerks.EclipseRitualConcludedPerk();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.CosmicShard cosmicShard =
                new Perks.TribePerks.CosmicShard();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.RefinedCopperworks refinedCopperworks =
                new Perks.TribePerks.RefinedCopperworks();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.AncientFormulas ancientFormulas =
                new Perks.TribePerks.AncientFormulas();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.AdvancedTools advancedTools =
                new Perks.TribePerks.AdvancedTools();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.BoredomBreedsCreativity boredomBreedsCreativity =
                new Perks.TribePerks.BoredomBreedsCreativity();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.FocusedResearch focusedResearch =
                new Perks.TribePerks.FocusedResearch();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.ComprehensiveKnowledge comprehensiveKnowledge =
                new Perks.TribePerks.ComprehensiveKnowledge();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.SpreadingFar spreadingFar =
                new Perks.TribePerks.SpreadingFar();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.BiggerOutposts biggerOutposts =
                new Perks.TribePerks.BiggerOutposts();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.Decimation decimation =
                new Perks.TribePerks.Decimation();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.OneTruth oneTruth =
                new Perks.TribePerks.OneTruth();
			
	        [UnityEngine.SerializeField]
            public Perks.TribePerks.InnerLight innerLight =
                new Perks.TribePerks.InnerLight();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.RoyalProtection royalProtection =
                new Perks.TribePerks.RoyalProtection();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.CalmAfterTheStorm calmAfterTheStorm =
                new Perks.TribePerks.CalmAfterTheStorm();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.FightAndFlight fightAndFlight =
                new Perks.TribePerks.FightAndFlight();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.TheUltimatePrice theUltimatePrice =
                new Perks.TribePerks.TheUltimatePrice();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.AdditionalStonePits additionalStonePits =
                new Perks.TribePerks.AdditionalStonePits();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.PreservingStone preservingStone =
                new Perks.TribePerks.PreservingStone();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.Pathfinders pathfinders =
                new Perks.TribePerks.Pathfinders();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.RelicHunters relicHunters =
                new Perks.TribePerks.RelicHunters();
			
			[UnityEngine.SerializeField]
            public Perks.TribePerks.Traumatized traumatized =
                new Perks.TribePerks.Traumatized();
			
			/// <summary>
			/// The last tribe perk in Instances, followed by agentPerks.lowAgentFear.
			/// </summary>
			[UnityEngine.SerializeField]
            public Perks.TribePerks.OminousPreachers ominousPreachers =
                new Perks.TribePerks.OminousPreachers();
        }
        
        /// <summary>
        /// Three perks, listed in Instances in declaration order.
        /// </summary>
        [System.Serializable]
        public class Riots
        {
            [UnityEngine.SerializeField]
            public Perks.Riots.PanickingPerk panickingPerk =
                new Perks.Riots.PanickingPerk();

            [UnityEngine.SerializeField]
            public Perks.Riots.RunningAwayPerk runningAwayPerk =
                new Perks.Riots.RunningAwayPerk();

            [UnityEngine.SerializeField]
            public Perks.Riots.RiotingPerk riotingPerk =
                new Perks.Riots.RiotingPerk();
        }
        
        /// <summary>
        /// Six perks. secondEclipseDisaster is declared second but is the last disaster entry in
        /// Instances.
        /// </summary>
        [System.Serializable]
        public class Disasters
        {
            [UnityEngine.SerializeField]
            public Perks.Disasters.EclipseDisasterPerk eclipseDisaster =
                new Perks.Disasters.EclipseDisasterPerk();

			[UnityEngine.SerializeField]
            public Perks.Disasters.SecondEclipseDisasterPerk secondEclipseDisaster =
                new Perks.Disasters.SecondEclipseDisasterPerk();
			
            [UnityEngine.SerializeField]
            public Perks.Disasters.FloodDisasterPerk floodDisaster =
                new Perks.Disasters.FloodDisasterPerk();
			
			[UnityEngine.SerializeField]
            public Perks.Disasters.LocustDisasterPerk locustDisaster =
                new Perks.Disasters.LocustDisasterPerk();
			
			[UnityEngine.SerializeField]
            public Perks.Disasters.LocustDisasterWavePerk locustDisasterWave =
                new Perks.Disasters.LocustDisasterWavePerk();
			
			[UnityEngine.SerializeField]
            public Perks.Disasters.CataclysmDisasterPerk cataclysmDisaster =
                new Perks.Disasters.CataclysmDisasterPerk();
        }
        
        /// <summary>
        /// Two perks, listed in Instances in declaration order.
        /// </summary>
        [System.Serializable]
        public class Death
        {
			[UnityEngine.SerializeField]
            public Perks.Death.ShadowDeathFearIncrease shadowDeathFearIncrease =
                new Perks.Death.ShadowDeathFearIncrease();
			
			[UnityEngine.SerializeField]
            public Perks.Death.WaterDeathFearIncrease waterDeathFearIncrease =
                new Perks.Death.WaterDeathFearIncrease();
        }
        
        /// <summary>
        /// Seven perks, listed in Instances in declaration order.
        /// </summary>
        [System.Serializable]
        public class Journey
        {
			[UnityEngine.SerializeField]
            public Perks.Journey.LostOnAJourney lostOnAJourney =
                new Perks.Journey.LostOnAJourney();
			
			[UnityEngine.SerializeField]
            public Perks.Journey.SledgeHammersPerk sledgeHammersPerk =
                new Perks.Journey.SledgeHammersPerk();
			
			[UnityEngine.SerializeField]
            public Perks.Journey.BoarSkullPerk boarSkullPerk =
                new Perks.Journey.BoarSkullPerk();
			
			[UnityEngine.SerializeField]
            public Perks.Journey.PetrifiedFirePerk petrifiedFirePerk =
                new Perks.Journey.PetrifiedFirePerk();
			
			/// <summary>
			/// The only field name here that starts with a capital letter, and Instances refers to
			/// it by that exact name. Unity stores serialized values by field name, so renaming it
			/// drops values saved under the current name unless the old name is mapped with
			/// FormerlySerializedAs.
			/// </summary>
			[UnityEngine.SerializeField]
            public Perks.Journey.RelaxingHerbsPerk RelaxingHerbsPerk =
                new Perks.Journey.RelaxingHerbsPerk();
			
			[UnityEngine.SerializeField]
            public Perks.Journey.RegalCloakPerk regalCloakPerk =
                new Perks.Journey.RegalCloakPerk();
			
			[UnityEngine.SerializeField]
            public Perks.Journey.TheSkyDiskPerk theSkyDiskPerk =
                new Perks.Journey.TheSkyDiskPerk();
        }
        
        /// <summary>
        /// Two perks, listed in Instances in declaration order.
        /// </summary>
        [System.Serializable]
        public class OutpostEstablished
        {
			[UnityEngine.SerializeField]
            public Perks.OutpostEstablished.OurFlameGrowsPerk ourFlameGrowsPerk =
                new Perks.OutpostEstablished.OurFlameGrowsPerk();
			
			[UnityEngine.SerializeField]
            public Perks.OutpostEstablished.ConqueringTheDarknessPerk conqueringTheDarknessPerk =
                new Perks.OutpostEstablished.ConqueringTheDarknessPerk();
        }
        
        /// <summary>
        /// The two direct perks come first in Instances, followed by all ten perks of the
        /// ygReligiousSchism sub-group.
        /// </summary>
        [System.Serializable]
        public class InnerConflicts
        {
			[UnityEngine.SerializeField]
            public Perks.InnerConflicts.ArguingPerk arguingPerk =
                new Perks.InnerConflicts.ArguingPerk();
			
			[UnityEngine.SerializeField]
            public Perks.InnerConflicts.BrawlingPerk brawlingPerk =
                new Perks.InnerConflicts.BrawlingPerk();

            /// <summary>
            /// Not a perk itself, so Instances never lists this object. It lists the ten perk
            /// fields inside it.
            /// </summary>
            [UnityEngine.SerializeField]
            public YgReligiousSchism ygReligiousSchism =
                new YgReligiousSchism();

            /// <summary>
            /// Holds ten perks from the ReligiousSchism.YellowGreen namespace, split by two
            /// Inspector headers. Instances lists all ten in declaration order.
            /// </summary>
            [System.Serializable]
            public class YgReligiousSchism
            {
                /// <summary>
                /// Header only adds a label in the Unity Inspector above this field. It affects
                /// neither serialization nor Instances. The six fields from here to the Flavour
                /// header form the first labelled block.
                /// </summary>
                [UnityEngine.Header("Special")]
                [UnityEngine.SerializeField]
                public Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismPerk
                    ygReligiousSchismPerk =
                        new Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismPerk();

                [UnityEngine.SerializeField]
                public Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismGWinPerk
                    greenWinPerk =
                        new Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismGWinPerk();

                [UnityEngine.SerializeField]
                public Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismYWinPerk
                    yellowWinPerk =
                        new Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismYWinPerk();

                [UnityEngine.SerializeField]
                public Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismGEndPerk
                    greenEndPerk =
                        new Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismGEndPerk();

                [UnityEngine.SerializeField]
                public Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismYEndPerk
                    yellowEndPerk =
                        new Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismYEndPerk();

                [UnityEngine.SerializeField]
                public Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismNeutralEndPerk
                    neutralEndPerk =
                        new Perks.InnerConflicts.ReligiousSchism.YellowGreen.YgReligiousSchismNeutralEndPerk();

                /// <summary>
                /// Starts the second Inspector block, which holds the last four fields of this
                /// sub-group.
                /// </summary>
                [UnityEngine.Header("Flavour")]
                [UnityEngine.SerializeField]
                public Perks.InnerConflicts.ReligiousSchism.YellowGreen.MarkOfFaithPerk markOfFaithPerk =
                        new Perks.InnerConflicts.ReligiousSchism.YellowGreen.MarkOfFaithPerk();

                [UnityEngine.SerializeField]
                public Perks.InnerConflicts.ReligiousSchism.YellowGreen.FaithDefamedPerk faithDefamedPerk =
                    new Perks.InnerConflicts.ReligiousSchism.YellowGreen.FaithDefamedPerk();

                [UnityEngine.SerializeField]
                public Perks.InnerConflicts.ReligiousSchism.YellowGreen.SmallerMealsPerk smallerMealsPerk =
                    new Perks.InnerConflicts.ReligiousSchism.YellowGreen.SmallerMealsPerk();

                [UnityEngine.SerializeField]
                public Perks.InnerConflicts.ReligiousSchism.YellowGreen.SunkenSpirit sunkenSpirit =
                    new Perks.InnerConflicts.ReligiousSchism.YellowGreen.SunkenSpirit();
            }
        }
        
        /// <summary>
        /// Six perks, listed in Instances in declaration order.
        /// </summary>
        [System.Serializable]
        public class FloodPerks
        {
			[UnityEngine.SerializeField]
            public Perks.FloodPerks.ComfortFromTheDeep comfortFromTheDeep =
                new Perks.FloodPerks.ComfortFromTheDeep();
			
			[UnityEngine.SerializeField]
            public Perks.FloodPerks.Mudfish mudfish =
                new Perks.FloodPerks.Mudfish();
			
			[UnityEngine.SerializeField]
            public Perks.FloodPerks.LeakyTents leakyTents =
                new Perks.FloodPerks.LeakyTents();
			
			[UnityEngine.SerializeField]
            public Perks.FloodPerks.KeepingDry keepingDry =
                new Perks.FloodPerks.KeepingDry();
			
			[UnityEngine.SerializeField]
            public Perks.FloodPerks.GreaterToads greaterToads =
                new Perks.FloodPerks.GreaterToads();
			
			[UnityEngine.SerializeField]
            public Perks.FloodPerks.GreaterMushrooms greaterMushrooms =
                new Perks.FloodPerks.GreaterMushrooms();
        }
        
        /// <summary>
        /// Twelve perks of its own. Instances lists them in declaration order but inserts four
        /// agent perks between thievesAmongUs and shepardWitnessed.
        /// </summary>
        [System.Serializable]
        public class LocustPerks
        {
			[UnityEngine.SerializeField]
            public Perks.LocustPerks.CleaningDuties cleaningDuties =
                new Perks.LocustPerks.CleaningDuties();
			
			[UnityEngine.SerializeField]
            public Perks.LocustPerks.CostOfLeniency costOfLeniency =
                new Perks.LocustPerks.CostOfLeniency();
			
			[UnityEngine.SerializeField]
            public Perks.LocustPerks.DrivenByFear drivenByFear =
                new Perks.LocustPerks.DrivenByFear();
			
			[UnityEngine.SerializeField]
            public Perks.LocustPerks.FearsIgnored fearsIgnored =
                new Perks.LocustPerks.FearsIgnored();
			
			/// <summary>
			/// Typed from the AgentPerks namespace while held in the locust group. Instances
			/// reaches it as locustPerks.holdingAGrudge.
			/// </summary>
			[UnityEngine.SerializeField]
            public Perks.AgentPerks.HoldingAGrudge holdingAGrudge =
                new Perks.AgentPerks.HoldingAGrudge();
			
			[UnityEngine.SerializeField]
            public Perks.LocustPerks.PeaceForTheDead peaceForTheDead =
                new Perks.LocustPerks.PeaceForTheDead();
			
			[UnityEngine.SerializeField]
            public Perks.LocustPerks.RestlessNights restlessNights =
                new Perks.LocustPerks.RestlessNights();
			
			[UnityEngine.SerializeField]
            public Perks.LocustPerks.StrongLeadership strongLeadership =
                new Perks.LocustPerks.StrongLeadership();
			
			[UnityEngine.SerializeField]
            public Perks.LocustPerks.SwarmedByFilth swarmedByFilth =
                new Perks.LocustPerks.SwarmedByFilth();
			
			[UnityEngine.SerializeField]
            public Perks.LocustPerks.ThievesAmongUs thievesAmongUs =
                new Perks.LocustPerks.ThievesAmongUs();

            /// <summary>
            /// In Instances this entry comes after the four inserted agent perks, not directly
            /// after thievesAmongUs.
            /// </summary>
            [UnityEngine.SerializeField]
            public Perks.LocustPerks.ShepardWitnessed shepardWitnessed =
                new Perks.LocustPerks.ShepardWitnessed();

            [UnityEngine.SerializeField]
            public Perks.LocustPerks.BeastChallenged beastChallenged =
                new Perks.LocustPerks.BeastChallenged();
        }
        
        /// <summary>
        /// Two perks, declared and listed in the same order.
        /// </summary>
        [System.Serializable]
        public class PlaguePerks
        {
            [UnityEngine.SerializeField]
            public Perks.PlaguePerks.Sick sick = new Perks.PlaguePerks.Sick();

            [UnityEngine.SerializeField]
            public Perks.PlaguePerks.StopInteractions stopInteractions = new Perks.PlaguePerks.StopInteractions();
        }
        
        /// <summary>
        /// Holds one perk, which Instances reads as spiritualUpgradesGreen.twiceBornPerk.
        /// </summary>
        [System.Serializable]
        public class SpiritualUpgradesGreen
        {
			[UnityEngine.SerializeField]
            public Perks.SpiritualUpgrades.Green.TwiceBornPerk twiceBornPerk =
                new Perks.SpiritualUpgrades.Green.TwiceBornPerk();
        }
        
        /// <summary>
        /// Two perks that sit between the low-need perks and the starting choices in Instances.
        /// </summary>
        [System.Serializable]
        public class Special
        {
			[UnityEngine.SerializeField]
            public Perks.Special.PanicEndEffectsPerk panicEndEffects =
                new Perks.Special.PanicEndEffectsPerk();
			
			/// <summary>
			/// Its type comes from the LowNeedPerks namespace, but this group is not read by
			/// LowNeedPerkDefinitions. Only Instances returns it.
			/// </summary>
			[UnityEngine.SerializeField]
            public Perks.LowNeedPerks.BeingWeird beingWeird = 
                new Perks.LowNeedPerks.BeingWeird();
        }
        
        /// <summary>
        /// Three perks, listed in Instances in declaration order just before the monument perks.
        /// </summary>
        [System.Serializable]
        public class StartingChoice
        {
			[UnityEngine.SerializeField]
            public Perks.StartingChoice.AheadOfTheirTimePerk aheadOfTheirTime = 
                new Perks.StartingChoice.AheadOfTheirTimePerk();
			
			[UnityEngine.SerializeField]
            public Perks.StartingChoice.PerspectiveThroughTerrorPerk perspectiveThroughTerror =
                new Perks.StartingChoice.PerspectiveThroughTerrorPerk();
			
			[UnityEngine.SerializeField]
            public Perks.StartingChoice.MothsToAFlamePerk mothsToAFlame =
                new Perks.StartingChoice.MothsToAFlamePerk();
        }
        
        /// <summary>
        /// Two perks, the last entries that Instances adds.
        /// </summary>
        [System.Serializable]
        public class Monument
        {
			[UnityEngine.SerializeField]
            public Perks.Monument.MonumentSacrificePerk monumentSacrifice =
                new Perks.Monument.MonumentSacrificePerk();

			/// <summary>
			/// The final element of the list returned by Instances.
			/// </summary>
			[UnityEngine.SerializeField]
            public Perks.Monument.MonumentAgentSacrificedPerk monumentAgentSacrificedPerk =
                new Perks.Monument.MonumentAgentSacrificedPerk();
        }
    }
}
