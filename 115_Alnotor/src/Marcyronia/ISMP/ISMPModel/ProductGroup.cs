namespace Alnotor.Marcyronia.ISMP.ISMPModel
{
    /// <summary>
    /// Код товарной группы
    /// </summary>
    public enum ProductGroup
    {
        /// <summary>Обувь</summary>
        shoes,
        
        /// <summary>Легкая промышленность</summary>
        lp,
        
        /// <summary>Табак</summary>
        tobacco,
        
        /// <summary>Парфюмерия</summary>
        perfumery,
        
        /// <summary>Шины и автопокрышки</summary>
        tires,
        
        /// <summary>Предметы электроники</summary>
        electronics,
        
        /// <summary>Молочная продукция</summary>
        milk,
        
        /// <summary>Велосипеды и кадры к ним</summary>
        bicycle,
        
        /// <summary>Кресла-коляски</summary>
        wheelchairs,
        
        /// <summary>Альтернативная табачная продукция</summary>
        otp,
        
        /// <summary>Вода</summary>
        water,
        
        /// <summary>Лекарственные препараты</summary>
        pharma,
        
        /// <summary>Пиво и пивные напитки</summary>
        beer,
        
        /// <summary>Никотиносодержащая продукция</summary>
        ncp,
        
        /// <summary>Биологически активные добавки</summary>
        bio,
        
        /// <summary>Антисептики</summary>
        antiseptic,

        /// <summary>The marking connector's (017) groups: no group (its tables' bare names), linens, photo goods</summary>
        none,
        linens,
        photo
    }
}
