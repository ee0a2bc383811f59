/*
 * Uses xUnit facts to check that Converter maps value types, search operators and relations
 * between the service's enums and the server library's in both directions, and that Read access
 * gives object-type members the See right.
 */
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.ObjectTypes;
using Prinemex.WebService.ObjectTypes.Impl;
using Prinemex.WebService.Rights;
using Prinemex.WebService.Search;
using PRINEMEXLib;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>The conversions between the service's types and the Prinemex server's that index values, searches and rights rest on.</summary>
    public class ConverterTests
    {
        [Fact]
        public void VectorAttributesKeepTheirElementTypeBothWays()
        {
            // An array with a Decimal element type folds into one server value, which keeps the
            // array flag and still yields Decimal as its underlying type.
            var server = Converter.ValueTypeToWMObjectVariableValueType(WSValueType.Array, WSValueType.Decimal);

            Assert.True(server.HasFlag(WMObjectVariableValueType.WMVPropTypeArray));
            Assert.Equal(WSValueType.Array, Converter.WMObjectVariableValueTypeToValueType(server));
            Assert.Equal(WSValueType.Decimal, Converter.ConvertUnderlyingType(server));
            // A plain string type has no element type, so ConvertUnderlyingType yields null.
            Assert.Null(Converter.ConvertUnderlyingType(WMObjectVariableValueType.WMVPropTypeString));
        }

        [Fact]
        public void SearchOperatorsAndRelationsMapToTheServersOnesAndBack()
        {
            foreach (var op in new[] { SearchOperator.GreaterThan, SearchOperator.LessThanOrEqualTo, SearchOperator.StringLike })
            {
                // Each operator must survive the trip to the server enum and back unchanged.
                Assert.Equal(op, Converter.WMSearchOperatorToSearchOperator(Converter.SearchOperatorToWMSearchOperator(op)));
            }

            Assert.Equal(WMSearchOperator.wmGT, Converter.SearchOperatorToWMSearchOperator(SearchOperator.GreaterThan));
            Assert.Equal(WMSearchRelation.wmOr, Converter.SearchRelationToWMSearchRelation(SearchRelation.Or));
        }

        [Fact]
        public void ObjectTypeRightsLetAReaderSeeTheType()
        {
            var reader = new ObjectTypeMemberRights();
            // Read alone must become the See right, and that counts as valid.
            reader.SetRights(WSAccessRights.Read);
            Assert.Equal(ObjectTypeRights.See, reader.Rights);
            Assert.True(reader.HasValidRights());
        }
    }
}
