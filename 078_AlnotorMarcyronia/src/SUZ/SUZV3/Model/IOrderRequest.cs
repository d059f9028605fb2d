/*
 * Shared contract that gives order request bodies, such as OrderDtoBicycle, a settable product
 * collection.
 */
using System.Collections.Generic;

namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    public interface IOrderRequest
    {
        System.Collections.Generic.ICollection<OrderProductBicycle> Products { get; set; }
    }
}
