// Written from its callers (066's entities, migrations and seed initializer): only the members they use.
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using MelleVia.KIZ.DB.Sales;

namespace MelleVia.KIZ.DB
{
    /// <summary>The KIZ database: created and seeded by ThisDatabaseInitializer, changed by the migrations.</summary>
    public class Context : DbContext
    {
        public const string UnknownManufacturerName = "ОТСУТСТВУЕТ, ПОЛУЧЕНО ОТ ФИЗИЧЕСКОГО ЛИЦА";

        static Context()
        {
            Database.SetInitializer(new ThisDatabaseInitializer());
        }

        public Context(DbConnection connection, bool contextOwnsConnection) : base(connection, contextOwnsConnection)
        {
        }

        public DbSet<LabelName> LabelNames { get; set; }
        public DbSet<Country> Countries { get; set; }
        public DbSet<Color> Colors { get; set; }
        public DbSet<SleeveType> SleeveType { get; set; }
        public DbSet<CollarType> CollarType { get; set; }
        public DbSet<TNVED> TNVEDes { get; set; }
        public DbSet<FurType> FurTypes { get; set; }
        public DbSet<Size> Sizes { get; set; }
        public DbSet<Manufacturer> Manufacturers { get; set; }
        public DbSet<BrandName> BrandNames { get; set; }
        public DbSet<Declaration> Declarations { get; set; }
        public DbSet<SalePositionDocType> SalePositionDocType { get; set; }
        public DbSet<DressType> DressTypes { get; set; }
        public DbSet<DressModelTemplate> DressModelTemplates { get; set; }
        public DbSet<DressModel> DressModels { get; set; }
        public DbSet<Image> Images { get; set; }
        public DbSet<KIZEntity> KIZes { get; set; }
        public DbSet<Store> Stores { get; set; }
        public DbSet<Remain> Remains { get; set; }
        public DbSet<RemainMovement> RemainMovements { get; set; }
        public DbSet<MarkingSession> MarkingSessions { get; set; }
        public DbSet<MarkingItem> MarkingItems { get; set; }
        public DbSet<GS1ExchangeTask> GS1ExchangeTasks { get; set; }

        /// <summary>The maker of goods whose maker is unknown: the tracked one, else added.</summary>
        public Manufacturer UnknowManufacturer
        {
            get
            {
                var result = Manufacturers.Local.FirstOrDefault(x => x.Name == UnknownManufacturerName);
                if (result == null)
                {
                    result = new Manufacturer(UnknownManufacturerName) { Default = true };
                    Manufacturers.Add(result);
                }
                return result;
            }
        }
    }
}
