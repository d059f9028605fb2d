using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
    /// <summary>
    /// COM-creatable per-request options for tag lookup; a default constructor is needed so COM
    /// clients can create it.
    /// </summary>
    [Guid("AD39B3B6-6FA5-4869-A7F5-DA7459E287B4")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class LookupTagParams
    {
        public LookupTagParams()
        {
        }

        /// <summary>
        /// Дополнительное время ожидания при поиске метки. По умолчанию, метка 
        /// ищется в течение тайм-аута, установленного статичным
        /// свойством DefaultDueTime класса RfidChip. Если же для
        /// конкретного запроса необходимо увеличить время поиска, то 
        /// значение этого время присваивается этому свойству.
        /// </summary>
        public Nullable<int> DefaultDueTime { get; set; }
    }
}
