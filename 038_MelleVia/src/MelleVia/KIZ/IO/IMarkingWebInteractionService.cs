/*
 * Web loading contract. Bulk loaders return lists and report progress as a percentage through a
 * callback, while the hint, company and production lookups return smaller results. Most methods
 * take the certificate thumbprint by ref, so an implementation may change the caller's value.
 */
namespace MelleVia.KIZ.IO
{
    using Alnotor.Core;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Абстракция для взаимодействия с системой сбора стат. информации маркировок через WEB
    /// </summary>
    public interface IMarkingWebInteractionService
    {
        List<KIZFromGISM> LoadAllKIZes(ref string cerThumbprint, ILog log, Action<double> progressInPercent);
        List<StockedUnmarckedKIZFromGISM> LoadAllStockedUnmarckedKIZ(ref string cerThumbprint, ILog log, Action<double> progressInPercent);
        List<StockedMarkedKizFromGism> LoadAllStockedMarkedKiz(ref string cerThumbprint, ILog log, Action<double> progressInPercent);
        List<IApplicantFromGISM> LoadAllApplicants(ref string cerThumbprint, ILog log, Action<double> progressInPercent);
        /// <summary>
        /// This is the only lookup here with no thumbprint; it takes just a text fragment and a
        /// log.
        /// </summary>
        List<IApplicantFromGISM> GetApplicantsHint(string partOfAnyField, ILog log);

        /// <summary>
        /// Получение информации о профиле фирмы
        /// </summary>
        CompanyInfoFromGISM GetCompanyInfo(ref string cerThumbprint, ILog log);

        ProductionInfoFromGISM GetProductionInfo(ref string cerThumbprint, string gtin, ILog log);
    }
}
