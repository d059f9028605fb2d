namespace ZalvaVik.AtolOnlineDataCashRegister.Enums
{
    /// <summary> 
    /// Новое значение в перечислении формы расчета 
    /// </summary> 
    public enum PaymentType
    {
        /// <summary>   
        /// Наличные 
        /// </summary>  
        Cash = 0,

        /// <summary>   
        /// Электронный 
        /// </summary>   
        NonCash = 1,

        /// <summary>   
        /// Предварительная оплата 
        /// </summary>  
        AdvancePayment = 2,

        /// <summary>  
        /// Оплата постфактум 
        /// </summary>    
        PostPayment = 3,

        /// <summary>   
        /// Иная 
        /// </summary>   
        Other = 4,

        /// <summary>   
        /// Расширенный код оплаты - 5
        /// </summary>  
        ExtendedPayment5 = 5,

        /// <summary>   
        /// Расширенный код оплаты - 6
        /// </summary>   
        ExtendedPayment6 = 6,

        /// <summary>   
        /// Расширенный код оплаты - 7
        /// </summary>   
        ExtendedPayment7 = 7,

        /// <summary>   
        /// Расширенный код оплаты - 8
        /// </summary>   
        ExtendedPayment8 = 8,

        /// <summary>   
        /// Расширенный код оплаты - 9
        /// </summary>   
        ExtendedPayment9 = 9
    }
}
