namespace Alnotor.Marcyronia.ISMP.ISMPModel
{
    /// <summary>
    /// продуктовая группа
    /// </summary>
    public enum ProductGroup
    {
        /// <summary>
        /// Being the first member, shoes is the default value of ProductGroup, so a new connector
        /// uses the shoes group and the bare identifier.
        /// </summary>
        shoes,
        lp, //товары_легкой_промышленности
        tobacco,
        perfumery, //духи
        tires,
        electronics,
        milk,
        bicycle, //велосипеды
        wheelchairs, //кресла-коляски
        otp,
        water,
        /// <summary>
        /// Member names feed directly into connector identifiers, so renaming or reordering members
        /// affects stored and scripted values.
        /// </summary>
        pharma, 
    }
}
