/*
 * Picks the integration for the current device in three steps. FindPossibleIntegrations keeps
 * every integration whose conditions all hold for the device, with an unset condition counting as
 * a match. FilterByModelAndManufacturer then keeps only the most specific group by model and
 * manufacturer, and DefineIntegration takes the entry with the highest CompletenessFactor. String
 * conditions are tested alternative by alternative through MatchAny, which for brand, build
 * version and required package also understands "!"-prefixed exclusions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse.Compact.Integration
{
    /// <summary>
    /// Получает на вход массив возможных Интеграций ВСЕХ сканерных устройств
    /// Сравнивает параметры устройства с параметрами каждого элемента массива
    /// Возвращает список Интеграций, которые частично "подходят" под параметры устройства.
    /// При этом, если в Интеграции указан какой-то параметр в значении "пустое",
    /// то Интеграция будет считаться подходящей для этого устройства и вернется в выборке.
    /// </summary>
    public static class IntegrationSearchManager
    {
        /// <summary>
        /// Ищет подходящие интеграции для определенного устройства
        /// </summary>
        /// <param name="allIntegrations">Все Интеграции системы</param>
        /// <param name="model">Модель устройства</param>
        /// <param name="manufacturer">Производитель устройства</param>
        /// <param name="brand">Бренд устройства</param>
        /// <param name="androidVersion">Android-версия устройства</param>
        /// <param name="buildVersion">Прошивка устройства</param>
        /// <param name="packets">Перечислить пакеты, установленные в устройстве</param>
        /// <param name="appVersion">Версия данного приложения</param>
        /// <returns>Перечень Интеграций, способных работать с данным устройством в совокупности с внешними приложениями</returns>
        public static List<DeviceIntegration> FindPossibleIntegrations(
            DeviceIntegration[] allIntegrations,
            string model,
            string manufacturer,
            string brand,
            int androidVersion,
            string buildVersion,
            IEnumerable<string> packets,
            Version appVersion)
        {
            Log.Write("Start", Log.LogType.Warning);
            var result = new List<DeviceIntegration>();
            // Null entries are skipped; every other integration is tested against all nine
            // conditions.
            foreach (var integration in allIntegrations)
            {
                if (integration == null)
                {
                    continue;
                }
                
                // Если подписанные данные отсутствуют,
                // значит, на предыдущем шаге пользователь указал, 
                // что эта модель (integration) будет работать на любом из типов
                var isEmptyManufacturer = integration.IsEmptyManufacturer();
                // Both the empty flag and the match are computed for every condition; the empty
                // flag alone is enough to let a condition pass.
                var isEqualManufacturer = EqualsAnyManufacturer(integration.GetManufacturers(), manufacturer);
                
                var isEmptyModel = integration.IsEmptyModel();
                // Model is a prefix test on the device model: device "RT40v2" passes for
                // integration model "RT40", but device "RT40" fails for "RT40v2".
                var isStartsWithModel = StartsWithAnyModel(integration.GetModels(), model);
                
                var isEmptyBrand = integration.IsEmptyBrand();
                var isEqualBrand = EqualsAnyBrand(integration.GetBrands(), brand);
                
                var isEmptyMinAndroidVersion = integration.IsEmptyMinAndroidVersion();
                // Android bounds are inclusive: with MinAndroidVersion 21 and MaxAndroidVersion
                // 25, device versions 21 to 25 pass and 26 fails the upper bound.
                var isMinAndroidVersionLowerThanCurrent = integration.MinAndroidVersion <= androidVersion;
                
                var isEmptyMaxAndroidVersion = integration.IsEmptyMaxAndroidVersion();
                var isMaxAndroidVersionGreaterThanCurrent = integration.MaxAndroidVersion >= androidVersion;
                
                var isEmptyBuildVersion = integration.IsEmptyBuildVersion();
                var isEqualBuildVersion = EqualsAnyBuildVersions(integration.GetBuildVersions(), buildVersion);
                
                var isEmptyMinAppVersion = integration.IsEmptyMinAppVersion();
                var isMinAppVersionLowerThanCurrent = integration.MinAppVersion != null && integration.MinAppVersion <= appVersion;
                
                var isEmptyMaxAppVersion = integration.IsEmptyMaxAppVersion();
                var isMaxAppVersionGreaterThanCurrent = integration.MaxAppVersion != null && integration.MaxAppVersion >= appVersion;
                
                var isEmptyRequiredPackedName = integration.IsEmptyRequiredPackedName();
                // Passes when any listed package is among the installed ones, or, for "!pkg", when
                // that package is absent; see MatchAny.
                var isOuterPackageAvailable = EqualsAnyRequiredPackedName(integration.GetRequiredPackedNames(), packets);

                // An integration is kept only if all nine conditions hold. Example: Manufacturer
                // "X", Model "RT40", MinAndroidVersion 23 and the rest unset fails on an X RT40v2
                // device with Android 21 only at the Android lower bound, and is still dropped.
                if (!((isEmptyManufacturer || isEqualManufacturer) &&
                    (isEmptyModel || isStartsWithModel) &&
                    (isEmptyBrand || isEqualBrand) &&
                    (isEmptyMinAndroidVersion || isMinAndroidVersionLowerThanCurrent) &&
                    (isEmptyMaxAndroidVersion || isMaxAndroidVersionGreaterThanCurrent) &&
                    (isEmptyBuildVersion || isEqualBuildVersion) &&
                    (isEmptyMinAppVersion || isMinAppVersionLowerThanCurrent) &&
                    (isEmptyMaxAppVersion || isMaxAppVersionGreaterThanCurrent) &&
                    (isEmptyRequiredPackedName || isOuterPackageAvailable))
                )
                {
                    continue;
                }

                Log.Write($"Half-match {integration}", Log.LogType.Warning);
                result.Add(integration);
            }

            Log.Write("End", Log.LogType.Warning);
            return result;
        }
        
        /// <summary>
        /// Фильтрует переданный список Интеграций по критерию наиболее конкретной модели и производителя.
        ///
        /// Таким образом, если нашли узкоспециализированную модель (а модели общие специально указались с пустым Производителем),
        /// то будет возвращен список только из этой модели;
        /// Если на устройстве установлен IXVENOR, то из списка, состоящего из MB и IXVENOR вернется только IXVENOR
        /// </summary>
        /// <param name="all">Все подходящие интеграции</param>
        /// <param name="model">Модель устройства</param>
        /// <param name="manufacturer">Производитель устройства</param>
        /// <returns>Список подходящих под устройство интеграций, которые максимально точно описывают устройство</returns>
        public static List<DeviceIntegration> FilterByModelAndManufacturer(List<DeviceIntegration> all, string model, string manufacturer)
        {
            // Sorts the entries into four groups by whether model and manufacturer are set, ranked
            // as model only, then neither, then manufacturer only, then both. Each group is
            // returned only when nothing else is left after the lower-ranked groups are removed.
            // Example: a list with model-only, neither and both entries keeps just the "both"
            // entries. Entries are removed from the list passed in, so the caller's list is
            // changed.
            var result = new List<DeviceIntegration>();
            
            // Удаляем те интеграции, в которых указана только модель и пустое значение производителя
            // Интеграции для моделей выбираются через OrLike, не нужно дублировать то же условие
            var modelOnly = all.Where(i => !i.IsEmptyModel() && i.IsEmptyManufacturer()).ToList();
            // If every entry is model-only, they are returned unchanged; this also covers an empty
            // list, where 0 equals 0.
            if (modelOnly.Count == all.Count)
            {
                return modelOnly;
            }
            // Any other group outranks model-only entries, so those entries are dropped here.
            all.RemoveAll(i => !i.IsEmptyModel() && i.IsEmptyManufacturer());
            
            // Если не осталось интересных интеграций с точной моделью и конкретным производителем,
            // а также интеграций с точной моделью и пустым производителем,
            // а также интеграций с пустой моделью и точно указанным производителем,
            // то значит, остались интеграции, которых мало или много, но все они с нетчной моделью и пустым производителем
            // вернуть их.
            var emptyModelAndManufacturer = all.Where(i => i.IsEmptyModel() && i.IsEmptyManufacturer()).ToList();
            // Entries with neither field set win only if nothing else remains after the model-only
            // ones are dropped.
            if (emptyModelAndManufacturer.Count == all.Count)
            {
                result = emptyModelAndManufacturer;
                return result;
            }
            // Удаляем интересные интеграции из списка pool на случай,
            // если в последующих итерациях в pool не останется больше интеграций
            foreach (var item in emptyModelAndManufacturer)
            {
                all.Remove(item);
            }

            var emptyModelNotEmptyManufacturer = all.Where(i => i.IsEmptyModel() && !i.IsEmptyManufacturer()).ToList();
            // Manufacturer-only entries win only if no entry with both fields set remains.
            if (emptyModelNotEmptyManufacturer.Count == all.Count)
            {
                result = emptyModelNotEmptyManufacturer;
                return result;
            }
            
            foreach(var item in emptyModelNotEmptyManufacturer)
            {
                all.Remove(item);
            }
            
            // Из тех интеграций, которые не подошли, но указали конкретную модель, нам подойдут те, в которых указана та модель,
            // что мы нашли на устройстве
            var notEmptyModelAndManufacturer = all.Where(i => !i.IsEmptyModel() && !i.IsEmptyManufacturer()).ToList();
            // By this point, only entries with both fields set are left in the list.
            if (notEmptyModelAndManufacturer.Count == all.Count)
            {
                // Другой случай: если набрался очень большой список похожих моделей (как бывает иногда)
                // Между которыми нельзя отличить интересующую нас (например, Ixvenor RT40 - похоже на Ixvenor RT40, RT40v2, RT40qcv3 и т.д.),
                // то вернуть те модели, которые в точности совпали.
                var exactModel = notEmptyModelAndManufacturer
                    .Where(i => i.Model.Split(DeviceIntegration.SPLIT).Any(m => m.Equals(model, StringComparison.OrdinalIgnoreCase)))
                    .ToList();
                if (exactModel.Count > 0)
                {
                    return exactModel;
                }
                
                // Если не осталось с точной моделью, вернуть то, что осталось после очистки старых моделей    
                return notEmptyModelAndManufacturer;
            }
            
            return result;
        }
        
        /// <summary>
        /// Из списка возможных интеграций подбирает одну, которая наиболее точно описывает данную модель устройства
        /// В случае, если ничего не подошло, возвращает null
        /// </summary>
        /// <param name="currentIntegrations">Список подходящих Интеграций</param>
        /// <param name="model">Строковая модель устройства</param>
        /// <param name="manufacturer">Симовольный производитель устройства</param>
        /// <returns>Интеграция, наиболее точно описывающая данную модель и производителя</returns>
        public static DeviceIntegration DefineIntegration(List<DeviceIntegration> currentIntegrations, string model, string manufacturer)
        {
            // Смотрим, есть ли в текущих интеграциях те, которые максимально описывают данное устройство
            if (currentIntegrations.Count == 0) 
            {
                // An empty candidate list ends here with null.
                Log.Write("No Integration", Log.LogType.Info);
                return null;
            } 

            DeviceIntegration defined;
            if (currentIntegrations.Count == 1)
            {
                // A single candidate is returned without filtering, whatever its model and
                // manufacturer groups.
                defined = currentIntegrations.FirstOrDefault();
            }
            else
            {
                // FilterByModelAndManufacturer changes currentIntegrations in place.
                // OrderByDescending is stable, so ties in CompletenessFactor keep list order and
                // the earliest entry wins. An empty filter result gives null.
                defined = FilterByModelAndManufacturer(currentIntegrations, model, manufacturer) // Фильтруем и получаем наиболее точные модели + производители
                    .OrderByDescending(i => i.CompletenessFactor()) // Сортируем выборку по убыванию фактора полноты описания модели
                    .ToList()
                    .FirstOrDefault();
            }

            return defined;
        }

        /// <summary>
        /// Tests the alternatives of one condition. Without useInverse, the result is true at the
        /// first element for which condition holds. With useInverse, an element "!x" whose x
        /// matches makes the whole result false at once. An element "!x" whose x does not match
        /// counts as a match, and a plain element counts when it matches. Example for brands
        /// ["!Acme", "Other"]: device "Acme" gives false, and device "Zeta" gives true through the
        /// unmatched exclusion.
        /// </summary>
        private static bool MatchAny(string[] all, Func<string, bool> condition, bool useInverse)
        {
            if (all == null)
            {
                // A null array counts as no match; GetAllPropertyValues returns an empty array
                // instead, which also ends as false.
                return false;
            }

            var matched = false;
            foreach (var element in all)
            {
                if (string.IsNullOrEmpty(element))
                {
                    // Blank elements, such as the middle one from "A||B", are ignored.
                    continue;
                }

                if (useInverse)
                {
                    var invert = false;
                    var el = element;
                    if (element.StartsWith(DeviceIntegration.INVERSE))
                    {
                        invert = true;
                        el = element.Substring(1);
                    }
                    
                    var result = condition(el);
                    if (invert && result)
                    {
                        return false;
                    }
                    // The loop continues after a match, so a later exclusion that hits can still
                    // return false.
                    if (invert || result)
                    {
                        matched = true;
                    }
                }
                else if (condition(element))
                {
                    return true;
                }
            }

            return matched;
        }

        public static bool EqualsAnyManufacturer(string[] manufacturers, string manufacturer)
        {
            // Manufacturers do not use exclusions, so a "!" prefix is compared literally; matching
            // is exact and ignores case.
            var useInverse = false;
            return MatchAny(manufacturers, s => s.Equals(manufacturer, StringComparison.OrdinalIgnoreCase), useInverse);
        }
        
        public static bool StartsWithAnyModel(string[] models, string model)
        {
            var useInverse = false;
            // Exclusions are off for models too; each alternative must be a case-insensitive
            // prefix of the device model.
            return MatchAny(models, s => model.StartsWith(s, StringComparison.OrdinalIgnoreCase), useInverse);
        }
        
        public static bool EqualsAnyBrand(string[] brands, string brand)
        {
            var useInverse = true;
            // Brands allow "!" exclusions and otherwise need an exact case-insensitive match.
            return MatchAny(brands, s => s.Equals(brand, StringComparison.OrdinalIgnoreCase), useInverse);
        }
        
        public static bool EqualsAnyBuildVersions(string[] buildVersions, string buildVersion)
        {
            var useInverse = true;
            // Build versions follow the same rule as brands: an exact case-insensitive match, with
            // exclusions allowed.
            return MatchAny(buildVersions, s => s.Equals(buildVersion, StringComparison.OrdinalIgnoreCase), useInverse);
        }

        public static bool EqualsAnyRequiredPackedName(string[] requiredPackedNames, IEnumerable<string> packetsNames)
        {
            var useInverse = true;
            // A required name matches when any installed package equals it, ignoring case;
            // packetsNames is enumerated again for each listed name.
            return MatchAny(requiredPackedNames, s => packetsNames.Any(p => p.Equals(s, StringComparison.OrdinalIgnoreCase)), useInverse);
        }
    }
}
