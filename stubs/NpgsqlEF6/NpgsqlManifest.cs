// Stand-in for the provider manifest of an Entity Framework 6 provider for PostgreSQL (no such
// provider is served by the package registries): the store types the models and EF's own
// __MigrationHistory need, and how EDM types map onto them.
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Xml;

namespace NpgsqlEF6
{
    public class NpgsqlManifest : DbXmlEnabledProviderManifest
    {
        const string Xml = @"<ProviderManifest Namespace='PostgreSQL' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'>
  <Types>
    <Type Name='integer' PrimitiveTypeKind='Int32' />
    <Type Name='bigint' PrimitiveTypeKind='Int64' />
    <Type Name='boolean' PrimitiveTypeKind='Boolean' />
    <Type Name='float8' PrimitiveTypeKind='Double' />
    <Type Name='real' PrimitiveTypeKind='Single' />
    <Type Name='timestamp' PrimitiveTypeKind='DateTime'><FacetDescriptions><Precision DefaultValue='6' Constant='true' /></FacetDescriptions></Type>
    <Type Name='timestamptz' PrimitiveTypeKind='DateTimeOffset'><FacetDescriptions><Precision DefaultValue='6' Constant='true' /></FacetDescriptions></Type>
    <Type Name='interval' PrimitiveTypeKind='Time'><FacetDescriptions><Precision DefaultValue='6' Constant='true' /></FacetDescriptions></Type>
    <Type Name='varchar' PrimitiveTypeKind='String'>
      <FacetDescriptions>
        <MaxLength Minimum='1' Maximum='10485760' DefaultValue='10485760' Constant='false' />
        <Unicode DefaultValue='true' Constant='true' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
    <Type Name='text' PrimitiveTypeKind='String'>
      <FacetDescriptions>
        <MaxLength DefaultValue='1073741823' Constant='true' />
        <Unicode DefaultValue='true' Constant='true' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
    <Type Name='bytea' PrimitiveTypeKind='Binary'>
      <FacetDescriptions>
        <MaxLength DefaultValue='1073741823' Constant='true' />
        <FixedLength DefaultValue='false' Constant='true' />
      </FacetDescriptions>
    </Type>
  </Types>
</ProviderManifest>";

        public NpgsqlManifest() : base(XmlReader.Create(new StringReader(Xml))) { }

        /// <summary>The store type name for an EDM primitive type, without length.</summary>
        public static string StoreName(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Int32: return "integer";
                case PrimitiveTypeKind.Int64: return "bigint";
                case PrimitiveTypeKind.Boolean: return "boolean";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.Single: return "real";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "interval";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.Binary: return "bytea";
                // Decimal, Guid, Byte and the other unlisted kinds throw in this stub, whereas a
                // full PostgreSQL provider maps them to store types.
                default: throw new ProviderIncompatibleException("PostgreSQL stand-in: no store type for " + kind);
            }
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            var edm = PrimitiveType.GetEdmPrimitiveType(kind);
            if (storeType.EdmType.Name == "varchar")
                return TypeUsage.CreateStringTypeUsage(edm, true, false, (int)storeType.Facets["MaxLength"].Value);
            if (kind == PrimitiveTypeKind.String) return TypeUsage.CreateStringTypeUsage(edm, true, false);
            if (kind == PrimitiveTypeKind.Binary) return TypeUsage.CreateBinaryTypeUsage(edm, false);
            return TypeUsage.CreateDefaultTypeUsage(edm);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            if (kind == PrimitiveTypeKind.String)
            {
                Facet f;
                if (edmType.Facets.TryGetValue("MaxLength", false, out f) && !f.IsUnbounded && f.Value != null)
                    return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["varchar"], true, false, (int)f.Value);
                return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["text"], true, false);
            }
            if (kind == PrimitiveTypeKind.Binary)
                return TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType["bytea"], false);
            return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[StoreName(kind)]);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every request throws in this stub, whereas a full provider manifest returns its
            // store schema definition and mapping as XML here.
            throw new ProviderIncompatibleException("PostgreSQL stand-in: no " + informationType);
        }
    }
}
