using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Alnotor.Marcyronia.TrueApiService
{
    /// <summary>
    /// Request for goods entering circulation by GTIN and quantity rather than by individual code.
    /// </summary>
    public class LK_GTIN_RECEIPT
    {
        public LK_GTIN_RECEIPT()
        {
            // Starts empty, so "products" is sent as [] when nothing is added.
            Products = new List<WithdrawalProductVVA>();
        }

        /// <summary>
        /// ИНН участника
        /// </summary>
        [JsonProperty("inn")]
        public String INN { get; set; }

        /// <summary>
        /// Дата ввода и выпуска в оборот "2019-11-06"
        /// </summary>
        [JsonProperty("action_date")]
        public String ActionDate { get; set; }

        /// <summary>
        /// Код документа "ввод и выпуск в оборот товаров, маркированных средствами идентификации и имеющих страну происхождения за пределами РФ". Константа: INTRODUCE_GTIN_XML_GIS
        /// </summary>
        [JsonProperty("action")]
        public String Action { get; set; }

        /// <summary>
        /// ИНН покупателя
        /// </summary>
        [JsonProperty("buyer_inn", NullValueHandling = NullValueHandling.Ignore)]
        public String BuyerInn { get; set; }

        /// <summary>
        /// Дополнительная информация о типе вывода из оборота
        /// </summary>
        [JsonProperty("withdrawal_type_other", NullValueHandling = NullValueHandling.Ignore)]
        public String WithdrawalTypeOther { get; set; }

        /// <summary>
        /// Код типа документа - Первичного документа для ввода в оборот товаров, маркированных средствами идентификации. 
        /// Возможные значения: RECEIPT – накладная, UPD – счет-фактура, GTD – грузовая таможенная декларация, PATTERN – самостоятельно созданный документ
        /// Может записаться значение из перечисленных значений
        /// </summary>
        [JsonProperty("document_type", NullValueHandling = NullValueHandling.Ignore)]
        public String DocumentType { get; set; }

        /// <summary>
        /// Номер первичного документа, на основании которого осуществляется ввод в оборот товара
        /// </summary>
        [JsonProperty("document_number", NullValueHandling = NullValueHandling.Ignore)]
        public String DocumentNumber { get; set; }

        /// <summary>
        /// Дата первичного документа, на основании которого осуществляется ввод в оборот товара
        /// </summary>
        [JsonProperty("document_date", NullValueHandling = NullValueHandling.Ignore)]
        public String DocumentDate { get; set; }

        /// <summary>
        /// Только для типа "прочие"
        /// </summary>
        [JsonProperty("primary_document_custom_name", NullValueHandling = NullValueHandling.Ignore)]
        public String PrimaryDocumentCustomName { get; set; }

        /// <summary>
        /// Номер госконтракта
        /// </summary>
        [JsonProperty("state_contract_id", NullValueHandling = NullValueHandling.Ignore)]
        public String StateContractId { get; set; }

        /// <summary>
        /// Код страны назначения (ISO-3166 Alpha-2 коды стран). Может записываться одно из значений RU, GE, AM, BY, KZ, 
        /// KG, TJ, TM, UZ, MD, AL, AD, AT, BE, BG, BA, GB, HU, DE, GR, DK, IE, ES, IT, RS, LV, LT, LI, LU, MK, MH, MT, MC, NL, 
        /// NO, PT, RO, SM, SK, SI, US, FI, FR, HR, ME, CZ, SE, CH, EE, AO, AG, AI, AQ, AR, AW, BS, BD, BB, BM, BI, BT, BO, BQ, 
        /// BW, BR, BZ, BN, BF, BV, VU, VA, VE, VG, VN, GQ, ER, EH, EC, KP, KH, DO, CO, CM, CC, CI, KM, CD, CK, CR, CU, KW, CW, 
        /// CY, LA, LR, LY, LS, MU, MR, MW, MY, ML, MX, MZ, MC, ML, MO, RE, NU, MG, NE, GG, GI, GP, GU, DJ, GD, GL, GM, GS, GH, 
        /// GN, GW, ES, GY, HT, HM, VA, HN, HK, GE, GF, PF, TF, HK, HR, CZ, TD, CL, CN, CN, CK, KR, CW, TU, CV, KZ, KO, KP, CY, 
        /// KM, GS, HK, KU, KG, TU, KI, BM, KU, LA, LS, LR, LI, LT, LY, LU, MO, MK, MG, MY, NU, MW, MV, MN, BM, NI, NE, NG, AN, 
        /// NL, NL, SE, NP, OM, MH, NF, PK, PW, PA, PS, NF, MH, PG, AN, PY, PE, FM, PF, PK, PN, PL, PN, PE, RE, ZR, RU, SA, SS, 
        /// SC, MS, SM, SV, WS, AS, RS, SC, SE, SG, SJ, SL, SX, SK, SI, SO, SU, SR, US, SH, PM, SO, KN, LC, VC, SD, SM, WS, ST, 
        /// SO, SL, TJ, TH, TW, TZ, TC, FE, PF, TL, TG, TK, TO, TT, TV, TN, TU, TM, TU, TL, TC, TR, UG, GB, UM, UZ, UA, MD, UA, 
        /// GB, UY, UM, FO, FJ, PH, FI, FK, FM, RU, DK, FI, HR, FR, TF, HM, HR, CF, TD, CZ, ME, SC, CN, CK, CA, IC, RU, CL, CI, 
        /// SY, SA, SE, CH, SE, AU, FI, MA, DE, LC, SM, JP, GM, FR, HN, CN, TW, CO, US, KM, UA, DK, ID, FK, AF, AU, IN, IQ, IR, 
        /// US, IT, CA, IL, RU, YE, KP, KR, XK, DM, DO, UA, YE, RS, QA, BA, BA, PT, PT, PK, GR, GR, PL, UA, RU, QA, KN, BW, BW, 
        /// BW, WS, WS, EH, DZ, IR, SA, LY, CO, CU, MA, MY, MR, RU, TN, ZR, ZR, ZR, SC, LK, ZM, VI, AE, AA, ZA, TR, TZ, TT, TT, 
        /// TW, UG, UA, UA, QA, UA, JP, BQ, BQ, BQ, SB, BD, BA, UZ, RU, CV, VA, VE, VN, VA, ET, ID, KH, KE, CN, KP, CG, CD, CD, 
        /// CD, CO, ME, JE, RO, AU, SS, LT, LV, EE, RU, CM, AU, CZ, CZ, CZ, NR, GA, PR, BW, BY, BY, VU, AZ, BZ, BE, GB, NG, AD, 
        /// BR, BR, SR, BR, ZA, GB, WF, ST, MN, KR, TC, LR, IT, GW, RU, CV, LB, PA, BY, NN, WF, MN, IT, BN, TW, IN, TM, QA, CV, 
        /// KH, AA, AA, BM, BO, TO, PF, BF, SC, BZ, BT, BI, JA, CH, CH, CH, BM, BI, BI, BM, BM, KW, PA, BW, JM, SE, TT, BG, BN, TZ,
        /// RU, JP, US, HT, MN, EG, SV, AW, VE, CL, ME, ME, CI, IT, ZM, EH, EH, ZW, NZ, GR, KZ, PM, GT, BF, FJ, MH, SN, KY, SM, 
        /// SM, SM, LB, LK, UA, RU, MA, SD, UA, KP, RU, RU, SO, VU, ST, KN, AI, LC, VC, VC, VC, SW, SG, AM, NG, NG, KM, CF, SM, 
        /// KN, KN, NG, AG, CI, HN, CA, BI, FR, MZ, MC, MC, SN, SN, AF, RO, RO, CA, EN, EN, EN, ET, EN, BN, GN, NP, ES, IN, PK, 
        /// PE, PH, CL, BA, UA, UA, RE, WR, TF, PY, AE, BS, BE, CO, BR, SU, CU, ID, KH, ES, BA, RW, PT, TM, ZA, AG, GB, GB, VI, 
        /// VG, AN, CN, KP, CN, FR, SE, TH, BV, NU, GE, DE, DE, DE, DE, DE, CD, BY, BM, SR, MM, AU, NO, RU, CH, TZ, UA, KP, KP, 
        /// AL, CY, LY, NO, AR, SV, AT, MC, DE, NC, NO, PR, GB, KY, RU, KY, FK, FO, MH, RU, UY
        /// </summary>
        [JsonProperty("destination_country_code", NullValueHandling = NullValueHandling.Ignore)]
        public String DestinationCountryCode { get; set; }

        /// <summary>
        /// ИНН импортера(для документа INTRODUCE_GTIN_XML_GIS)
        /// </summary>
        [JsonProperty("importer_id", NullValueHandling = NullValueHandling.Ignore)]
        public String ImporterId { get; set; }

        /// <summary>
        /// Идентификатор ФИАС (ГИС территории)
        /// </summary>
        [JsonProperty("fias_id", NullValueHandling = NullValueHandling.Ignore)]
        public String FiasId { get; set; }

        /// <summary>
        /// Сведения о новой стоимости товара
        /// </summary>
        [JsonProperty("products")]
        public List<WithdrawalProductVVA> Products { get; set; }

        /// <summary>
        /// Kept out of the JSON. The caller uses it to pick the product group.
        /// </summary>
        [JsonIgnore]
        public String ProductGroup { get; set; }
    }


    /// <summary>
    /// One GTIN line with a count, so a single entry covers many units of the same item.
    /// </summary>
    public class WithdrawalProductVVA
    {
        /// <summary>
        /// Уникальный идентификатор СГТИН без разделителей вида вида 040460096501702815asdfg12345678
        /// </summary>
        [JsonProperty("gtin")]
        public String GTIN { get; set; }

        /// <summary>
        /// Количество товаров с таким GTIN
        /// </summary>
        [JsonProperty("gtin_quantity")]
        public Int32 Quantity { get; set; }

        /// <summary>
        /// Вес в граммах для одного товара с таким GTIN
        /// </summary>
        [JsonProperty("gtin_weight", NullValueHandling = NullValueHandling.Ignore)]
        public Int32? GtinWeight { get; set; }

        /// <summary>
        /// Партия
        /// </summary>
        [JsonProperty("part_number", NullValueHandling = NullValueHandling.Ignore)]
        public String PartNumber { get; set; }

        /// <summary>
        /// Новая стоимость товара
        /// </summary>
        [JsonProperty("product_cost", NullValueHandling = NullValueHandling.Ignore)]
        public Decimal? ProductCost { get; set; }
    }
}
