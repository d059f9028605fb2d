/*
 * Describes one scanner integration as a set of device conditions: manufacturer, model, brand,
 * Android range, build, app version range and required package. The search code matches these
 * conditions against the current device. String conditions may hold several alternatives joined by
 * SPLIT, and the Get methods break them into arrays. The IsEmpty methods decide which conditions
 * are unset and so act as wildcards. CompletenessFactor counts the set conditions, so the most
 * fully described integration can win among several candidates.
 */
using System;
using System.Linq;

namespace Alnotor.Warehouse.Compact.Integration
{
    public abstract class DeviceIntegration
    {
        /// <summary>
        /// Separates alternative values inside one string property; for example, Model
        /// "RT40|RT40v2" yields ["RT40", "RT40v2"] from GetModels.
        /// </summary>
        public const char SPLIT = '|';
        /// <summary>
        /// Prefix that turns a single alternative into an exclusion; only brand, build version and
        /// required package matching in IntegrationSearchManager honour it.
        /// </summary>
        public const string INVERSE = "!";

        /// <summary>
        /// Версия для пустой версии приложения
        /// </summary>
        public static readonly Version ZeroVersion = new Version(0, 0, 0, 0);
        
        /// <summary>
        /// Производитель
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Модель
        /// </summary>
        public string Model { get; set; }
        
        /// <summary>
        /// Бренд
        /// </summary>
        public string Brand { get; set; }
        
        /// <summary>
        /// Минимальная версия ОС (Андроида)
        /// За минимальное примем 21 версию
        /// </summary>
        public int MinAndroidVersion { get; set; }
        
        /// <summary>
        /// Максимальная версия ОС (Андроида)
        /// За максимальную примем 21, 23, 25 версии
        /// </summary>
        public int MaxAndroidVersion { get; set; }
        
        /// <summary>
        /// Номер прошивки
        /// </summary>
        public string BuildVersion { get; set; }
        
        /// <summary>
        /// Минимальная версия приложения
        /// </summary>
        public Version MinAppVersion { get; set; }
        
        /// <summary>
        /// Максимальная версия приложения
        /// </summary>
        public Version MaxAppVersion { get; set; }
        
        /// <summary>
        /// Приложение, которое необходимо для работы со сканером
        /// </summary>
        public string RequiredPackedName { get; set; }
        
        /// <summary>
        /// Ссылка для скачивания этого DLL-файла
        /// </summary>
        public string DownloadUrl { get; set; }

        /// <summary>
        /// Версия файла интеграции
        /// </summary>
        public Version IntegrationVersion { get; set; }

        /// <summary>
        /// Shows only manufacturer and model; the search code writes this text into its log lines.
        /// </summary>
        public override string ToString() => $"Manufacturer: {Manufacturer}, Model: {Model}";

        /// <summary>
        /// Фактор, насколько сканер интеграции хорошо описан.
        /// То есть за каждое заполненное поле +1.
        /// Это нужно для того чтобы в случае, если на устройстве с одной моделью описано несколько Интеграций,
        /// можно было выбрать ту, у которой больше предоставлено информации.
        /// </summary>
        /// <returns>Фактор</returns>
        public int CompletenessFactor()
        {
            // Counts nine conditions, so the result ranges from 0 to 9; DownloadUrl and
            // IntegrationVersion are not counted. Example: Manufacturer "X", Model "A|B",
            // MinAndroidVersion 21 and everything else empty or zero gives 3.
            var count = 0;
            if (!IsEmptyManufacturer())
            {
                count++;
            }

            if (!IsEmptyModel())
            {
                count++;
            }

            if (!IsEmptyBrand())
            {
                count++;
            }

            if (MinAndroidVersion != 0)
            {
                count++;
            }

            if (MaxAndroidVersion != 0)
            {
                count++;
            }

            if (!IsEmptyBuildVersion())
            {
                count++;
            }

            if (!IsEmptyRequiredPackedName())
            {
                count++;
            }

            if (!IsEmptyMinAppVersion())
            {
                count++;
            }

            if (!IsEmptyMaxAppVersion())
            {
                count++;
            }
            
            return count;
        }

        private bool IsEmptyPropertyValue(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
            {
                return true;
            }

            // A value made only of separators, such as "||", holds no real alternative, so it is
            // treated as empty and also acts as a wildcard.
            return propertyValue.All(c => c.Equals(SPLIT));
        }

        /// <summary>
        /// 0, the int default when nothing is assigned, means the Android version is unset.
        /// </summary>
        private bool IsEmptyPropertyValue(int propertyValue) => propertyValue.Equals(0);

        private bool IsEmptyPropertyValue(Version propertyValue) => propertyValue == null || propertyValue.Equals(ZeroVersion);

        public bool IsEmptyManufacturer() => IsEmptyPropertyValue(Manufacturer);
        public bool IsEmptyModel() => IsEmptyPropertyValue(Model);
        public bool IsEmptyBrand() => IsEmptyPropertyValue(Brand);
        public bool IsEmptyMinAndroidVersion() => IsEmptyPropertyValue(MinAndroidVersion);
        public bool IsEmptyMaxAndroidVersion() => IsEmptyPropertyValue(MaxAndroidVersion);
        public bool IsEmptyBuildVersion() => IsEmptyPropertyValue(BuildVersion);
        public bool IsEmptyMinAppVersion() => IsEmptyPropertyValue(MinAppVersion);
        public bool IsEmptyMaxAppVersion() => IsEmptyPropertyValue(MaxAppVersion);
        public bool IsEmptyRequiredPackedName() => IsEmptyPropertyValue(RequiredPackedName);

        private string[] GetAllPropertyValues(string propertyValue)
        {
            if (string.IsNullOrEmpty(propertyValue))
            {
                // Null or empty gives an empty array rather than one blank entry, so matching over
                // it finds nothing.
                return Array.Empty<string>();
            }
            
            // Split keeps blank entries: "A||B" gives ["A", "", "B"], and the matcher skips the
            // blank one.
            return propertyValue.Split(SPLIT);
        }

        /// <summary>
        /// В свойстве, выбранном пользователем, могут содержаться групповые значения (разделенные символом-разделителем).
        /// Этот метод возвращает их в виде набора.
        /// </summary>
        public string[] GetManufacturers() => GetAllPropertyValues(Manufacturer);
        public string[] GetModels() => GetAllPropertyValues(Model);
        public string[] GetBrands() => GetAllPropertyValues(Brand);
        public string[] GetBuildVersions() => GetAllPropertyValues(BuildVersion);
        public string[] GetRequiredPackedNames() => GetAllPropertyValues(RequiredPackedName);
    }
}
