/*
 * Fills a newly created Entity Framework database with reference data: label names, countries read
 * from an embedded text resource, colors, sleeve and collar types, customs codes, fur types linked
 * to those codes, sizes, a placeholder manufacturer and declarations, and sale document types.
 * Seed only adds entities to the context's sets, and the order of its calls matters because fur
 * types look their codes up among the customs codes added just before them. Two public methods add
 * GS1 template fur types and sizes whose names are not yet stored. They report whether anything
 * was added, and they can be called apart from database creation.
 */
using Alnotor.Core.Helpers;
using MelleVia.KIZ.DB.Sales;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MelleVia.KIZ.DB
{
    /// <summary>
    /// Because the base class is CreateDatabaseIfNotExists, Seed runs only when the database is
    /// created, so an existing database never receives these rows through this class.
    /// </summary>
    internal class ThisDatabaseInitializer : CreateDatabaseIfNotExists<Context>
    {
        /// <summary>
        /// Entities are only added here; the initializer saves the context after Seed returns, so
        /// one failing step stops everything from being stored.
        /// </summary>
        protected override void Seed(Context context)
        {
            SeedLabelNames(context.LabelNames);
            // Every country is linked to context.UnknowManufacturer, so that member must be usable
            // before this call.
            SeedCountries(context);
            SeedDefaultColors(context.Colors);
            SeedSleeveType(context.SleeveType);
            SeedCollarType(context.CollarType);
            // Customs codes must be added before fur types, because SeedFurTypes searches
            // TNVEDes.Local, which holds entities that are added but not yet saved.
            SeedTNVEDesAndFurTypes(context.TNVEDes);
            SeedFurTypes(context.FurTypes, context.TNVEDes.Local);
            SeedDefaultSizes(context.Sizes);

            SeedManunfacturers(context.Manufacturers);
            SeedDeclarations(context.Declarations);
            SeedSalePositionDocType(context.SalePositionDocType);

            base.Seed(context);
        }

        

        /// <summary>
        /// Adds four sale position document types, each with only a name.
        /// </summary>
        private void SeedSalePositionDocType(DbSet<SalePositionDocType> salePositionDocType)
        {
            salePositionDocType.AddRange(new SalePositionDocType[] {
                new SalePositionDocType(){ Name="Чек"},
                new SalePositionDocType(){ Name="Бланк строгой отчетности"},
                new SalePositionDocType(){ Name="Договор"},
                new SalePositionDocType(){ Name="Прочее"}
            });
        }

        /// <summary>
        /// Each code gets a display text with the code in angle brackets, a plain name, and the
        /// ten-digit code, which SeedFurTypes uses as its lookup key.
        /// </summary>
        private static void SeedTNVEDesAndFurTypes(DbSet<TNVED> tNVEDes)
        {
            tNVEDes.AddRange(new TNVED[] {
               new TNVED("<4303109010> ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ НОРКИ", "ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ НОРКИ","4303109010"),
               new TNVED("<4303109020> ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ НУТРИИ", "ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ НУТРИИ","4303109020"),
               new TNVED("<4303109030> ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ ПЕСЦА ИЛИ ЛИСИЦЫ", "ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ ПЕСЦА ИЛИ ЛИСИЦЫ","4303109030"),
               new TNVED("<4303109040> ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ КРОЛИКА ИЛИ ЗАЙЦА", "ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ КРОЛИКА ИЛИ ЗАЙЦА","4303109040"),
               new TNVED("<4303109050> ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ ЕНОТА", "ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ ЕНОТА","4303109050"),
               new TNVED("<4303109060> ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ ОВЧИНЫ", "ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ ОВЧИНЫ","4303109060"),
               new TNVED("<4303109080> ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ НАТУРАЛЬНОГО МЕХА", "ПРОЧИЕ ПРЕДМЕТЫ ОДЕЖДЫ ИЗ НАТУРАЛЬНОГО МЕХА","4303109080"),
               new TNVED("<4303101010> ПРЕДМЕТЫ ОДЕЖДЫ ИЗ ШКУРОК БЕЛЬКОВ ГРЕНЛАНДСКОГО ТЮЛЕНЯ ИЛИ ДЕТЕНЫША ХОХЛАЧА", "ПРЕДМЕТЫ ОДЕЖДЫ ИЗ ШКУРОК БЕЛЬКОВ ГРЕНЛАНДСКОГО ТЮЛЕНЯ ИЛИ ДЕТЕНЫША ХОХЛАЧА","4303101010")
            });
        }

        private static void SeedModels(IDbSet<DressModel> dressModels)
        {
        }

        /// <summary>
        /// Adds a single manufacturer for goods received from a private person.
        /// </summary>
        private static void SeedManunfacturers(DbSet<Manufacturer> manufacturers)
        {
            manufacturers.Add(new Manufacturer("ОТСУТСТВУЕТ, ПОЛУЧЕНО ОТ ФИЗИЧЕСКОГО ЛИЦА"));
        }

        /// <summary>
        /// Public and static, so it can be called outside Seed; both declarations are created with
        /// NumberType.NONE, a null third argument and false.
        /// </summary>
        public static void SeedDeclarations(DbSet<Declaration> declarations)
        {
            declarations.Add(new Declaration("ОТСУТСТВУЕТ, ПОЛУЧЕНО ОТ ФИЗИЧЕСКОГО ЛИЦА", NumberType.NONE, null, false));
            declarations.Add(new Declaration("ОТСУТСТВУЕТ, ТОВАР ПОЛУЧЕН ДО ВВЕДЕНИЯ ОБЯЗАТЕЛЬНОГО ДЕКЛАРИРОВАНИЯ", NumberType.NONE, null, false));
        }

        private static void SeedKIZes(DbSet<KIZEntity> kIZes)
        {
        }

        /// <summary>
        /// Each fur type is tied to one customs code found by its number with First, so a number
        /// missing from tnvedes throws InvalidOperationException and stops seeding. Several furs
        /// share a code; for example, МУТОН, ОВЧИНА and КАРАКУЛЬ all map to 4303109060.
        /// </summary>
        private static void SeedFurTypes(DbSet<FurType> furTypes, IList<TNVED> tnvedes)
        {
            furTypes.AddRange(new FurType[] {
                new FurType("НОРКА", tnvedes.First(x=>x.Number=="4303109010"), true),

                new FurType("КАРАКУЛЬ", tnvedes.First(x=>x.Number=="4303109060"), true),
                new FurType("КАРАКУЛЬЧА", tnvedes.First(x=>x.Number=="4303109060"), true),

                new FurType("ОВЧИНА", tnvedes.First(x=>x.Number=="4303109060"), true),
                new FurType("МУТОН", tnvedes.First(x=>x.Number=="4303109060"), true),

                new FurType("ЛИСА", tnvedes.First(x=>x.Number=="4303109030"), true),
                new FurType("РЫСЬ", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("BOBCAT", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("ШИНШИЛЛА", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("ЛАМА", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("НУТРИЯ", tnvedes.First(x=>x.Number=="4303109020"), true),
                new FurType("ПЕСЕЦ", tnvedes.First(x=>x.Number=="4303109030"), true),

                new FurType("КРОЛИК", tnvedes.First(x=>x.Number=="4303109040"), true),
                new FurType("ЕНОТ", tnvedes.First(x=>x.Number=="4303109050"), true),
                new FurType("КУНИЦА", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("ВОЛК", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("НЕРПА", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("СОБОЛЬ", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("ТОСКАНА", tnvedes.First(x=>x.Number=="4303109060"), true),
                new FurType("ПОНИ", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("АСТРАГАН", tnvedes.First(x=>x.Number=="4303109060"), true),
                new FurType("СУРОК", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("ФИШЕР", tnvedes.First(x=>x.Number=="4303109080"), true),
                new FurType("ЧЕРНОБУРАЯ ЛИСА", tnvedes.First(x=>x.Number=="4303109030"), true),
                new FurType("СЕРЕБРИСТО-ЧЕРНАЯ ЛИСА", tnvedes.First(x=>x.Number=="4303109030"), true),
                new FurType("КОЗА", tnvedes.First(x=>x.Number=="4303109080"), true),
            });
        }

        /// <summary>
        /// The display text puts the classifier code in angle brackets before the name, and the
        /// second argument repeats the name alone.
        /// </summary>
        private static void SeedCollarType(DbSet<CollarType> collarType)
        {
            collarType.AddRange(new CollarType[] {
                new CollarType("<110400> ЖАБО", "ЖАБО"),
                new CollarType("<110103> ЗАСТЕГИВАЮЩИЙСЯ НА ПУГОВИЦЫ", "ЗАСТЕГИВАЮЩИЙСЯ НА ПУГОВИЦЫ"),
                new CollarType("<110500> ИТАЛЬЯНСКИЙ", "ИТАЛЬЯНСКИЙ"),
                new CollarType("<110101> КЛАССИЧЕСКИЙ", "КЛАССИЧЕСКИЙ"),
                new CollarType("<110102> КОСОЙ", "КОСОЙ"),
                new CollarType("<110200> КОСТЮМНЫЙ", "КОСТЮМНЫЙ"),
                new CollarType("<110700> НЕ КЛАССИФИЦИРОВАНО", "НЕ КЛАССИФИЦИРОВАНО"),
                new CollarType("<110600> НЕ ОПРЕДЕЛЕНО", "НЕ ОПРЕДЕЛЕНО"),
                new CollarType("<110100> РУБАШЕЧНЫЙ", "РУБАШЕЧНЫЙ"),
                new CollarType("<110300> СТОЙКА", "СТОЙКА")
            });
        }

        /// <summary>
        /// Uses the same display-text and name pattern as collar types, with codes from 110701 to
        /// 110706.
        /// </summary>
        private static void SeedSleeveType(DbSet<SleeveType> sleeveType)
        {
            sleeveType.AddRange(new SleeveType[] {
                new SleeveType("<110703> БЕЗРУКАВНЫЙ", "БЕЗРУКАВНЫЙ"),
                new SleeveType("<110706> НЕ КЛАССИФИЦИРОВАНО", "НЕ КЛАССИФИЦИРОВАНО"),
                new SleeveType("<110705> НЕ ОПРЕДЕЛЕНО", "НЕ ОПРЕДЕЛЕНО"),
                new SleeveType("<110701> ПОЛНЫЙ РУКАВ", "ПОЛНЫЙ РУКАВ"),
                new SleeveType("<110702> РУКАВ ДО ЛОКТЯ", "РУКАВ ДО ЛОКТЯ"),
                new SleeveType("<110704> РУКАВ ТРИ ЧЕТВЕРТИ", "РУКАВ ТРИ ЧЕТВЕРТИ")
            });
        }

        /// <summary>
        /// Adds twelve garment names, each created with true as its second argument.
        /// </summary>
        private static void SeedLabelNames(DbSet<LabelName> labelNames)
        {
            labelNames.AddRange(new LabelName[] {
                new LabelName("ДУБЛЕНКА", true),
                new LabelName("ПАЛЬТО", true),
                new LabelName("ПОЛУПАЛЬТО", true),
                new LabelName("КУРТКА", true),
                new LabelName("МАНТО", true),
                new LabelName("ПОНЧО", true),
                new LabelName("ПЕЛЕРИНА", true),
                new LabelName("ПИДЖАК", true),
                new LabelName("ЖАКЕТ", true),
                new LabelName("ЖИЛЕТ", true),
                new LabelName("КОСТЮМ", true),
                new LabelName("СВИТЕР", true)
            });
        }

        /// <summary>
        /// Reads one country per line from an embedded resource named after the assembly's simple
        /// name plus ".Countries.txt".
        /// </summary>
        private static void SeedCountries(Context context)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resourceName = assembly.GetName().Name + ".Countries.txt";

            using (var stream = new StringReader(ResourcesHelper.GetAsString(assembly, resourceName)))
            {
                string line = null;
                while ((line = stream.ReadLine()) != null)
                {
                    // A line splits on ';' as name;code or name;code;index. For example, "A; B
                    // ;12" gives name "A", code "B" and index 12. A line with no ';', including an
                    // empty one, throws on parts[1].
                    var parts = line.Split(';');
                    var name = parts[0].Trim();
                    var code = parts[1].Trim();
                    int? index = null;
                    // The index is read only when there are exactly three parts, so with four or
                    // more parts it stays null. int.Parse accepts surrounding spaces but throws on
                    // any other non-numeric text.
                    if (parts.Length == 3) index = int.Parse(parts[2]);
                    var country = new Country(name, code, index);
                    // All countries share the same manufacturer instance in their Manufacturers
                    // collection.
                    country.Manufacturers.Add(context.UnknowManufacturer);
                    context.Countries.Add(country);
                }
            }
        }

        private static void SeedDefaultColors(DbSet<Color> colors)
        {
            colors.AddRange(new Color[] {
                new Color("БЕЛЫЙ", true),
                new Color("ЧЕРНЫЙ", true),
                new Color("РАЗНОЦВЕТНЫЙ", true),
                new Color("КОРИЧНЕВЫЙ", true),
                new Color("БЕЖЕВЫЙ", true),
                new Color("СЕРЫЙ", true),
                new Color("КРАСНЫЙ", true),
                new Color("ОРАНЖЕВЫЙ", true),
                new Color("ЖЕЛТЫЙ", true),
                new Color("ЗЕЛЕНЫЙ", true),
                new Color("СИНИЙ", true),
                new Color("РОЗОВЫЙ", true),
                new Color("НАТУРАЛЬНЫЙ", true),
                new Color("ОСВЕТЛЕННЫЙ", true)
            });
        }

        private static void SeedDefaultSizes(DbSet<Size> sizes)
        {
            // Steps by two from 34 to 64 inclusive, adding 16 numeric sizes (34, 36, … 64) in the
            // NA_Number group.
            for (int i = 34; i <= 64; i += 2)
            {
                var size = new Size("" + i, SizeGroup.NA_Number);
                sizes.Add(size);
            }
            // Adds seven letter sizes from XS to XXXL in the EU_Letter group.
            sizes.AddRange(new Size[] {
                new Size("XS", SizeGroup.EU_Letter),
                new Size("S", SizeGroup.EU_Letter),
                new Size("M", SizeGroup.EU_Letter),
                new Size("L", SizeGroup.EU_Letter),
                new Size("XL", SizeGroup.EU_Letter),
                new Size("XXL", SizeGroup.EU_Letter),
                new Size("XXXL", SizeGroup.EU_Letter),
            });
        }

        /// <summary>
        /// Adds each GS1 template fur whose name is not yet stored and returns true if at least one
        /// was added, so the caller can decide whether to save.
        /// </summary>
        public static bool SeedFurTypes_template_Gs1_f08_0201(DbSet<FurType> furTypes, IList<TNVED> tnvedes)
        {
            bool result = false;
            // The query runs against the database, so furs added to this context but not yet saved
            // are not in the list. Two calls without a save in between would add the same names
            // twice.
            var existed = furTypes.Select(f => f.Name).ToArray();
            foreach (var kvp in Gs1SourceData_f08_0201.GetFures())
            {
                if (!existed.Contains(kvp.Key))
                {
                    // FirstOrDefault leaves the customs code null when no TNVED has the given
                    // number, so the fur is still added, only without a code.
                    var foo = new FurType(kvp.Key, tnvedes.FirstOrDefault(x => x.Number == kvp.Value), true);
                    // Marks the row so that template furs can be told apart from the default ones
                    // seeded above.
                    foo.IsGs1Template_f08_0201 = true;
                    furTypes.Add(foo);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Adds template sizes in the NA_Number group for names not already stored, and returns
        /// whether any were added.
        /// </summary>
        public static bool SeedDefaultSize_template_f08_0201(DbSet<Size> sizes)
        {
            var added = false;
            // Names are compared regardless of size group. If "XS" already exists as an EU_Letter
            // size, a template "XS" is skipped and no NA_Number "XS" is created.
            var exist = sizes.Select(s => s.Name).ToArray();
            foreach (var item in Gs1SourceData_f08_0201.GetSizes())
            {
                if (!exist.Contains(item))
                {
                    var size = new Size(item, SizeGroup.NA_Number);
                    // Flags the size as coming from the GS1 template, like the fur types added
                    // above.
                    size.IsGs1Template_f08_0201 = true;
                    sizes.Add(size);
                    added = true;
                }
            }
            return added;
        }
    }
}
