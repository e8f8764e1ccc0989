/*
 * Builds and runs the monument model: its districts, the tile positions derived from them, and the
 * altar, pillars, sacrifice and scaffolds. A new monument goes through Initialize and a saved one
 * through InitializeFromDto. Both build the parts in an order where each step reads state set by
 * the one before: positions come from the districts, the altar needs the center, and pillars need
 * both the positions and the altar. ToDto writes the parts back into one DTO, and Tick advances
 * district activity, the altar and the sacrifice on each game tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Monument;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Monument.Altar;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Models.Monument.Pillars;
using RALVALOR.Core.Models.Monument.Scaffolds;
using RALVALOR.Core.Models.Monument.Sacrificing;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;

namespace RALVALOR.Core.Models.Monument {
    public class Monument : IMonument{
        
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(Monument));
        
        private readonly IMonumentBalancing _balancing;
        
        /// <summary>
        /// Passed to the sacrifice as a function, so the agent list is read whenever it is called,
        /// not fixed when the monument is built.
        /// </summary>
        private readonly Func<IEnumerable<Agent>> _notInsaneAgentsFunc;
        
        /// <summary>
        /// Maps a saved agent id to an agent; in this class it is used only when restoring
        /// districts and the sacrifice from a DTO.
        /// </summary>
        private readonly Func<int, Agent> _agentResolver;

        public IMonumentPositions Positions { get; private set; }
        public IMonumentDistricts Districts { get; private set; }
        public IMonumentPillars Pillars { get; private set; }
        public IDistrictActivity DistrictActivity { get; private set;}
        public IMonumentAltar Altar { get; private set; }
        public IMonumentSacrifice Sacrifice { get; private set; }
        public IMonumentScaffolds Scaffolds { get; private set;}
        /// <summary>
        /// Empty when no district is active; otherwise looks up the active district id in
        /// Districts.
        /// </summary>
        public Optional<IMonumentDistrict> ActiveMonumentDistrict {
            get {
                if (DistrictActivity.ActiveDistrict.IsEmpty) return Optional<IMonumentDistrict>.Empty;
                return Optional.Of<IMonumentDistrict>(Districts.Get(DistrictActivity.ActiveDistrict.Value));
            }
        }

        public Monument(IMonumentBalancing balancing, Func<IEnumerable<Agent>> notInsaneAgentsFunc, Func<int, Agent> agentResolver) {
            _balancing = balancing;
            _notInsaneAgentsFunc = notInsaneAgentsFunc;
            _agentResolver = agentResolver;
            // Created here so a monument has activity state from the start; InitializeFromDto
            // later replaces it with the saved one.
            DistrictActivity = new DistrictActivity(balancing.ChangeActiveDistrictCooldownInTicks);
        }
        
        /// <summary>
        /// This, or InitializeFromDto, must run before Tick or ToDto, because the parts they read
        /// stay null until then.
        /// </summary>
        public void Initialize(Position center) {
            Districts = new MonumentDistricts(center, _balancing);
            Districts.CreateInitialDistricts();
            
            CalculateMonumentPositions(center);
            // A fresh altar starts with zero construction ticks, no constructors and seed 0. It
            // must come after the positions step because it takes Positions.Center, and before
            // CreatePillars, which reads the altar's positions and built state.
            CreateAltar(0, Array.Empty<int>(), 0);
            CreatePillars(0);
            CreateSacrifice();
            CreateScaffolds();
            Logger.LogDebug($"Monument initialized at {center}.");
        }

        public void InitializeFromDto(MonumentDto dto) {
            Position center = Position.Of(dto.Center);
            Districts = new MonumentDistricts(center, _balancing);
            // Each district gets its own balancing, looked up by its saved id, and is handed the
            // agent resolver.
            dto.Districts.Select(districtDto => MonumentDistrict.FromDto(districtDto, _balancing.GetDistrictBalancing(districtDto.Id), _agentResolver))
                .ForEach(district => Districts.Add(district));
            
            CalculateMonumentPositions(center);
            CreateAltar(dto.Altar.TicksUnderConstruction, dto.Altar.Constructers, dto.Altar.AgentPositionSeed);
            // Pillars start from the saved delta progress and then get their saved entries added;
            // because the altar was restored first, an altar already built means no subscription
            // waits to place initial pillars.
            CreatePillars(dto.Pillars.DeltaProgress);
            dto.Pillars.Pillars.ForEach(pillarDto => Pillars.AddFromDto(pillarDto));
            // Replaces the activity made in the constructor with the saved one, keeping the
            // cooldown from balancing.
            DistrictActivity = Models.Monument.Districts.DistrictActivity.FromDto(dto.DistrictActivity, _balancing.ChangeActiveDistrictCooldownInTicks);
            CreateSacrifice();
            Sacrifice.InitializeFromDto(dto.Sacrifice, _agentResolver);
            CreateScaffolds();
            dto.Scaffolds.ForEach(scaffoldDto => Scaffolds.AddFromDto(scaffoldDto));
            Logger.LogDebug($"Monument initialized from DTO at {center}.");
        }

        public MonumentDto ToDto() {
            return new MonumentDto(Positions.Center.ToDto(), Districts.ToDtos().ToArray(),
                Pillars.ToDto(), DistrictActivity.ToDto(),
                Altar.ToDto(), Sacrifice.ToDto(), Scaffolds.GetDtos().ToArray());
        }
        
        /// <summary>
        /// Only district activity, the altar and the sacrifice are advanced here, in this order.
        /// </summary>
        public void Tick(Tick tick) {
            DistrictActivity.Tick(tick);
            Altar.Tick(tick);
            Sacrifice.Tick(tick);
        }
        
        private void CalculateMonumentPositions(Position center) {
            // The outline and filled area come from the district tile positions, and the extended
            // area grows the filled area by radius 2.
            Positions = new MonumentPositions(center, Districts.GetDistrictPositions(), 2);
        }

        /// <summary>
        /// The progress pipeline at the end merges the progress events of the districts present at
        /// this point and maps each event to Districts.TotalProgress. It starts with the current
        /// total and drops repeats, so Pillars.OnProgressChanged gets the current total at once and
        /// then one call per change. For example, two events that both leave the total at 3 cause
        /// only one call.
        /// </summary>
        private void CreatePillars(float deltaProgress) {
            // Holds every monument position that the altar does not cover.
            var altarPositions = Positions.AllPositions.Except(Altar.Positions);
            // Centers of all districts except Relic ones, collected as a set.
            var monumentDistrictPositions = Districts.All
                .Where(district => district.DistrictType != MonumentDistrictType.Relic)
                .Select(district => district.Center).ToHashSet();

            Pillars = new MonumentPillars(_balancing.Pillars,
                Positions.OutlinePositions,  
                altarPositions, 
                Positions.Center,
                monumentDistrictPositions, deltaProgress, Districts.TotalProgress);

            // While the altar is still under construction, initial pillars are placed once it
            // reports being built; a monument loaded with a built altar skips this.
            if (!Altar.IsBuilt) {
                Altar.OnAltarBuiltAsObservable().Subscribe(_ => {
                    Pillars.PlaceInitialPillars();
                }).AddToScene();
            }
            
            // Register dynamic changes
            Districts.All.Select(district => district.OnProgressChangedAsObservable())
                .Merge()
                .Select(_ => Districts.TotalProgress)
                .StartWith(Districts.TotalProgress)
                .DistinctUntilChanged()
                .Subscribe(progress => Pillars.OnProgressChanged(progress))
                .AddToScene();
        }
        
        private void CreateSacrifice() {
            // The sacrifice length comes from balancing, and the agent function is forwarded so
            // the sacrifice can query the current agents.
            Sacrifice = new MonumentSacrifice(_balancing.SacrificeDurationInTicks, _notInsaneAgentsFunc);
        }
        
        private void CreateAltar(int ticksUnderConstruction, IEnumerable<int> constructers, int initialAgentPositionSeed) {
            Altar = new MonumentAltar(ticksUnderConstruction, constructers, _balancing.Altar.BuildTimeInTicks,   
                    Positions.Center, _balancing.Altar.HoleRadius, initialAgentPositionSeed);
        }
        
        private void CreateScaffolds() {
            // Scaffolds are built from the districts that exist at this point, so this must run
            // after the districts are created or restored.
            Scaffolds = new MonumentScaffolds(_balancing.Scaffolds, Districts.All);
        }
    }
}
