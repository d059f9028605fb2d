using Alnotor.Eaf;
using System;
using System.Runtime.InteropServices;

namespace Alnotor.StockTaking
{
    [Guid("AC401DFA-BD9E-4015-BF38-470A58AB0C23")]
    public class Number : EntryObject<NumerationPolicy>
    {
        /// <summary>
        /// Binds the entry to a numeration policy through the base class. The public parameterless
        /// constructor exists for serialization.
        /// </summary>
        private Number(NumerationPolicy politics)
            : base(politics)
        { }

        /// <summary>
        /// Parameterless constructor for serialization
        /// </summary>
        public Number() { }

        #region Properties
        /// <summary>
        /// Уникальный идентификатор объекта Number
        /// </summary>
        public Guid Uid { get { return base.Uid; } }

        /// <summary>
        /// Индекс. Числовой уникальный идентификатор объекта Number
        /// </summary>
        public int Index { get { return base.Index; } }

        /// <summary>
        /// Свойство Value объекта Number
        /// </summary>
        public int Value
        {
            // Unboxing to int throws if the stored value is not a boxed int.
            get { return (int)GetValue("Value"); }
            set { SetValue("Value", value); }
        }

        /// <summary>
        /// Свойство NumerationPolicyUid объекта Number
        /// </summary>
        public Guid NumerationPolicyUid
        {
            get { return GetGuidValue("NumerationPolicyUid"); }
            set { SetValue("NumerationPolicyUid", value); }
        }

        /// <summary>
        /// Ссылочное свойство NumerationPolicy объекта Number
        /// </summary>
        public NumerationPolicy NumerationPolicy
        {
            // Shares the "NumerationPolicyUid" key with NumerationPolicyUid, so setting either
            // property changes both.
            get { return GetRef<NumerationPolicy>("NumerationPolicyUid"); }
            set { SetRef("NumerationPolicyUid", value); }
        }
        #endregion
    

    }
}
