/*
 * Builds decorations in layers: the type overload calls the center overload, which calls
 * CreateDecoration for the instance and id, and each layer sets one property.
 */
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.TileDecorations {
    public class DecorationFactory : IDecorationFactory {
        private readonly IDecorationRepository _decorationRepository;

        [Inject]
        public DecorationFactory(IDecorationRepository decorationRepository) {
            _decorationRepository = decorationRepository;
        }

        public IDecoration Create(DecorationType type, Position center, int? id = null) {
            IDecoration decoration = Create(center, id);
            decoration.Type = type;
            return decoration;
        }

        public IDecoration Create(Position center, int? id = null) {
            IDecoration decoration = CreateDecoration(id);
            decoration.Center = center;
            return decoration;
        }

        private IDecoration CreateDecoration(int? id = null) {
            var decoration = new Decoration();
            // An explicit id is kept; otherwise NextId is read and then incremented, so with
            // NextId 5 the decoration gets 5 and NextId becomes 6.
            decoration.Id = id ?? _decorationRepository.NextId++;
            return decoration;
        }
    }
}
