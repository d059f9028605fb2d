namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    // The generated SUZ v3 enums that no file of the model held. Member names are the values the service
    // uses; each set is taken from the model's enum of the same meaning, named in the comment above it.

    // as AggregationPackAggregationType
    public enum AggregationUnitAggregationType
    {
        AGGREGATION,
        UPDATE,
    }

    // as General.GeneralModel.BufferStatus
    public enum BufferInfoBufferStatus
    {
        PENDING,
        ACTIVE,
        EXHAUSTED,
        REJECTED,
        CLOSED,
    }

    // as DropoutReportDtoLightDropoutReason
    public enum DropoutReportDtoMilkDropoutReason
    {
        DEFECT,
        EXPIRY,
        OTHER,
    }

    // as DropoutReportDtoLightDropoutReason
    public enum DropoutReportDtoTobaccoDropoutReason
    {
        DEFECT,
        EXPIRY,
        OTHER,
    }

    // as DropoutReportDtoLightDropoutReason
    public enum DropoutReportDtoWaterDropoutReason
    {
        DEFECT,
        EXPIRY,
        OTHER,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoBicycleCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoBicycleReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoLightCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoLightReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoLpCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoLpReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoMilkCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoMilkReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoOtpCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoOtpReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoPerfumCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoPerfumReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoPhotoCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoPhotoReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoShoesCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoShoesReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoTiresCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoTiresReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoWaterCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoWaterReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.CreateMethodTypeEnum
    public enum OrderDtoWheelchairsCreateMethodType
    {
        SELF_MADE,
        CEM,
    }

    // as General.GeneralModel.OrderReleaseMethodType
    public enum OrderDtoWheelchairsReleaseMethodType
    {
        PRODUCTION,
        IMPORT,
        REMAINS,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductBicycleSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as General.GeneralModel.OrderProductCisType
    public enum OrderProductFashionCisType
    {
        UNIT,
        BUNDLE,
        SET,
        GROUP,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductFashionSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductMilkSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as General.GeneralModel.OrderProductCisType
    public enum OrderProductOtpCisType
    {
        UNIT,
        BUNDLE,
        SET,
        GROUP,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductOtpSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as General.GeneralModel.OrderProductCisType
    public enum OrderProductPerfumCisType
    {
        UNIT,
        BUNDLE,
        SET,
        GROUP,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductPerfumSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductPharmaSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as General.GeneralModel.OrderProductCisType
    public enum OrderProductPhotoCisType
    {
        UNIT,
        BUNDLE,
        SET,
        GROUP,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductPhotoSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductTiresSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductTobaccoSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductWaterSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as SUZModel.SerialNumberTypeEnum
    public enum OrderProductWheelchairsSerialNumberType
    {
        SELF_MADE,
        OPERATOR,
    }

    // as OrderSummaryDtoOrderStatus
    public enum OrderSummaryInfoOrderStatus
    {
        CREATED,
        PENDING,
        DECLINED,
        APPROVED,
        READY,
        CLOSED,
    }

    // as PoolDtoStatus
    public enum PoolInfoStatus
    {
        PENDING,
        REJECTED,
        READY,
        CLOSED,
    }

    // as General.GeneralModel.ProductionType
    public enum RolloutProducedProductionType
    {
        OWN_PRODUCTION,
        CONTRACT_PRODUCTION,
    }

    // as General.GeneralModel.DocumentFormat
    public enum RolloutReportDtoMilkDocumentFormat
    {
        MANUAL,
        CSV,
        XML,
    }

    // as General.GeneralModel.EmissionType
    public enum RolloutReportDtoMilkType
    {
        LOCAL,
        FOREIGN,
        REMAINS,
        CROSSBORDER,
    }

    // as UtilisationReportDtoPhotoUsageType
    public enum RolloutReportDtoMilkUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
    }

    // as UtilisationReportDtoPhotoUsageType
    public enum UtilisationReportDtoBicycleUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
    }

    // as UtilisationReportDtoPhotoUsageType
    public enum UtilisationReportDtoLightUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
    }

    // as UtilisationReportDtoPhotoUsageType
    public enum UtilisationReportDtoOtpUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
    }

    // as UtilisationReportDtoPhotoUsageType
    public enum UtilisationReportDtoPharmaUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
    }

    // as UtilisationReportDtoPhotoUsageType
    public enum UtilisationReportDtoTobaccoUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
    }

    // as UtilisationReportDtoPhotoUsageType
    public enum UtilisationReportDtoUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
        APPLIED, // the marking connector's (017) default usage
    }

    // as UtilisationReportDtoPhotoUsageType
    public enum UtilisationReportDtoWheelchairsUsageType
    {
        USED_FOR_PRODUCTION,
        SENT_TO_PRINTER,
        PRINTED,
        PRINTER_LOST,
        VERIFIED,
    }

    // Pharma payment type: the integer values 1 and 2 that Model.Attributes.PaymentType carries.
    public enum OrderDtoPharmaPaymentType
    {
        _1 = 1,
        _2 = 2,
    }
    // The states of a report in the service: PENDING, READY_TO_SEND, REJECTED, SENT.
    public enum ReportStatusDtoReportStatus
    {
        PENDING,
        READY_TO_SEND,
        REJECTED,
        SENT,
    }

    // as ReportStatusDtoReportStatus
    public enum RolloutReportResultStatus
    {
        PENDING,
        READY_TO_SEND,
        REJECTED,
        SENT,
    }
}
