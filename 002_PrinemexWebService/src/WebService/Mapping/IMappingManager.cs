using AutoMapper;

namespace Prinemex.WebService.Mapping
{
	public interface IMappingManager
  {
    MapperConfiguration MapperConfig { get; }
    IMapper Mapper { get; }
  }
}
