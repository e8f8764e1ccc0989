/*
 * Saves and restores decorations through the repository. Save empties the repository and stores a
 * DTO for each decoration not destroyed. Load re-adds each stored DTO to the decoration service
 * with its saved type, center and id.
 */
using System.Linq;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.TileDecorations
{
    public class DecorationPersistenceService : IPersistenceService
    {
        private readonly IDecorationService _decorationService;
        private readonly IDecorationRepository _decorationRepository;

        [Inject]
        public DecorationPersistenceService(IDecorationService decorationService, IDecorationRepository decorationRepository)
        {
            _decorationService = decorationService;
            _decorationRepository = decorationRepository;
        }

        public void Save()
        {
            // Emptying the repository first stops decorations destroyed since the last save from
            // staying in it.
            _decorationRepository.RemoveAll();
            _decorationService.GetDecorations().Where(d => !d.Destroyed).Select(d => d.ToDto()).ForEach(_decorationRepository.Save);
        }

        public void Load()
        {
            var decorationDtos = _decorationRepository.FindAll();
            // The service keys decorations by position, so a later DTO with the same center
            // replaces an earlier one.
            decorationDtos.ForEach(dto => _decorationService.AddDecoration(dto.Type, Position.Of(dto.Center), dto.Id));
        }
    }
}
