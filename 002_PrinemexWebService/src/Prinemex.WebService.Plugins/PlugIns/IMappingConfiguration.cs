/*
 * Lets an implementer add AutoMapper maps to a given mapper configuration expression.
 */
using AutoMapper;

namespace Prinemex.WebService.PlugIns
{
	public interface IMappingConfiguration
	{
		void ConfigureMappings(IMapperConfigurationExpression config);
	}
}
