using System.Collections.Generic;

namespace Alnotor.Marcyronia.SUZ.SUZV3.Model
{
    /// <summary>
    /// Marks the third-version order requests. Each product group's order holds its own product type
    /// (OrderProductBicycle, OrderProductMilk, ...), so the products are not part of this contract.
    /// </summary>
    public interface IOrderRequest
    {
    }
}
