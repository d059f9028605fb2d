using System.Runtime.Serialization;

namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary>
    /// Values are explicit, 1 through 25, with no 0 member, so a default PaymentSubjectType matches
    /// no defined subject. The serialized form is the EnumMember string, not the number.
    /// </summary>
    public enum PaymentSubjectType
    {
        /// <summary>
        /// Товар            
        /// </summary>
        [EnumMember(Value = "commodity")]
        Commodity = 1,
        /// <summary>
        /// Подакцизный товар  
        /// </summary>
        [EnumMember(Value = "excise")]
        Excisable = 2,

        /// <summary>
        /// Работа
        /// </summary>
        [EnumMember(Value = "job")]
        Job = 3,
        /// <summary>
        /// Услуга
        /// </summary>
        [EnumMember(Value = "service")]
        Service = 4,
        /// <summary>
        /// Ставка азартной игры
        /// </summary>
        [EnumMember(Value = "gambling_bet")]
        GamblingBet = 5,
        /// <summary>
        /// Выигрыш азартной игры   
        /// </summary>
        [EnumMember(Value = "gambling_prize")]
        GamblingGain = 6,
        /// <summary>
        /// Лотерейный билет              
        /// </summary>
        [EnumMember(Value = "lottery")]
        LotteryTicket = 7,
        /// <summary>
        /// Выигрыш лотереи     
        /// </summary>
        [EnumMember(Value = "lottery_prize")]
        LotteryWinnings = 8,
        /// <summary>
        /// Предоставление результатов интеллектуальной деятельности 
        /// </summary>
        [EnumMember(Value = "intellectual_activity")]
        RID = 9,
        /// <summary>
        /// Платеж
        /// </summary>
        [EnumMember(Value = "payment")]
        Payment = 10,
        /// <summary>
        /// Агентское вознаграждение
        /// </summary>
        [EnumMember(Value = "agent_commission")]
        AgentComission = 11,
        /// <summary>
        /// Выплата
        /// </summary>
        [EnumMember(Value = "award")]
        Award = 12,
        /// <summary>
        /// Иной предмет расчета
        /// </summary>
        [EnumMember(Value = "another")]
        Another = 13,
        /// <summary>
        /// Имущественное право
        /// </summary>
        [EnumMember(Value = "property_right")]
        PropertyRight = 14,
        /// <summary>
        /// Внереализационный доход
        /// </summary>
        [EnumMember(Value = "non-operating_gain")]
        NonOperatingGain = 15,
        /// <summary>
        /// Страховые взносы
        /// </summary>
        [EnumMember(Value = "insurance_premium")]
        InsurancePremium = 16,
        /// <summary>
        /// Торговый сбор
        /// </summary>
        [EnumMember(Value = "sales_tax")]
        SalesTax = 17,
        /// <summary>
        /// Залог
        /// </summary>
        [EnumMember(Value = "deposit")]
        Deposit = 18,
        /// <summary>
        /// Расход
        /// </summary>
        [EnumMember(Value = "expense")]
        Expense = 19,
        /// <summary>
        /// Взносы на ОПС ИП
        /// </summary>
        [EnumMember(Value = "pension_insurance_ip")]
        PensionInsuranceIP = 20,
        /// <summary>
        /// Взносы на ОПС
        /// </summary>
        [EnumMember(Value = "pension_insurance")]
        PensionInsurance = 21,
        /// <summary>
        /// Взносы на ОМС ИП
        /// </summary>
        [EnumMember(Value = "medical_insurance_ip")]
        MedicalInsuranceIP = 22,
        /// <summary>
        /// Взносы на ОМС
        /// </summary>
        [EnumMember(Value = "medical_insurance")]
        MedicalInsurance = 23,
        /// <summary>
        /// Взносы на ОСС
        /// </summary>
        [EnumMember(Value = "social_insurance")]
        SocialInsurance = 24,
        /// <summary>
        /// Платеж казино
        /// </summary>
        [EnumMember(Value = "casino_payment")]
        CasinoPayment = 25
    }
}
