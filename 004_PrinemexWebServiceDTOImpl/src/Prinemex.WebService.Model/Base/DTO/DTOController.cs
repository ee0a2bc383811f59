/*
 * Abstract base that stores a required mapping manager, throwing ArgumentNullException when it is
 * null, and converts any source object to TResult through its mapper.
 */
namespace Prinemex.WebService.Base.DTO.Impl
{
    using Mapping;

    public abstract class DTOController
    {
        public DTOController(IMappingManager mappingManager)
        {
            this.mappingManager = mappingManager ?? throw new System.ArgumentNullException(nameof(mappingManager));
        }

        private readonly IMappingManager mappingManager;

        public TResult Map<TResult>(object source)
        {
            return mappingManager.Mapper.Map<TResult>(source);
        }
    }
}
