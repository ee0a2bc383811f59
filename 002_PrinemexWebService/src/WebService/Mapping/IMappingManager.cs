/*
 * Exposes an AutoMapper configuration expression and an IMapper, both get-only.
 */
using AutoMapper;

namespace Prinemex.WebService.Mapping
{
	public interface IMappingManager
  {
    AutoMapper.Configuration.MapperConfigurationExpression MapperConfig { get; }
    IMapper Mapper { get; }
  }
}
