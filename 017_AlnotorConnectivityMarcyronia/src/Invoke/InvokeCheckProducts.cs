/*
 * Validates a document's products before codes are ordered and builds one order item per GTIN,
 * plus items for set components on request. Document rows are summed by GTIN and product cards for
 * those GTINs are fetched from the service. Their customs codes are mapped to product groups
 * through SearchTNVED, and each group is mapped to a template through templatesId. Every problem
 * is appended to one error text instead of stopping early. If that text is not empty the call
 * throws it; otherwise order items go to Data and set composition rows go to Sets.
 */
using Alnotor.Connectivity.Invoke.Exceptions;
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.Connectivity.Marcyronia.Storages;
using Alnotor.Connectivity.Utils;
using Alnotor.Infrastructure.Data;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.TrueApiService;
using Alnotor.Warehouse;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Alnotor.Connectivity.Marcyronia.Invoke;

[InvokeMethod(Name = "ПроверитьПродукты")]
internal class InvokeCheckProducts : InvokeCommon
{
    /// <summary>
    /// Maps a product-group key returned by SearchTNVED to the TemplateId written into each
    /// OrderItem. A group missing from this table is reported as an error for that GTIN.
    /// </summary>
    Dictionary<string, int> templatesId = new Dictionary<string, int>
    {
        {"lp", 10},
        {"shoes", 1},
        {"tobacco", 3},
        {"tires", 7},
        {"perfumery", 9},
        {"electronics", 8},
        {"pharma", 5},
        {"milk", 20},
        {"bicycle", 11},
        {"wheelchairs", 12},
        {"otp", 15},
        {"water", 16},
        {"beer", 18},
        {"ncp", 21},
        {"bio", 23},
        {"antiseptic", 25},
        {"petfood", 26},
        {"seafood", 27},
        {"nabeer", 28},
        {"softdrinks", 29},
        {"meat", 32},
        {"titan", 39},
        {"radio", 36},
        {"opticfiber", 44},
        {"vegetableoil", 40},
        {"chemistry", 46},
        {"conserve", 48},
        {"vetpharma", 50},
        {"construction", 53},
        {"books", 52},
        {"heater", 57},
        {"grocery", 42},
        {"cableraw", 62},
        {"autofluids", 60},
        {"polymer", 64},
    };

    /// <summary>
    /// Filled with one converted row per OrderItem only when no error was collected. It is set to
    /// an empty collection at the start of each call, so it never keeps an earlier value.
    /// </summary>
    [InvokeProperty(Name = "Data", Required = true, PropertyType = InvokePropertyType.Result, Discription = "Данные после проверки")]
    public object Data { get; set; }

    [InvokeProperty(Name = "Sets", Required = true, PropertyType = InvokePropertyType.Result, Discription = "Наборы для заказа")]
    public object Sets { get; set; }

    /// <summary>
    /// Used both in the data key of a set component (prefix, underscore, GTIN) and in that
    /// component's OrderId. This keeps component items apart from document-row items that carry the
    /// same GTIN.
    /// </summary>
    private string _setPrefix = "setItem";

    /// <summary>
    /// One code order line, keyed in the data dictionary by GTIN or by the set-prefix key. The
    /// document pass fills OrderId, GTIN, CodeQuantity, EmisionType and Status; the final pass
    /// fills Name, CisType, ProductGroup and TemplateId.
    /// </summary>
    public class OrderItem
    {
        public string OrderId { get; set; }

        public string GTIN { get; set; }

        public string Name { get; set; }

        public int CodeQuantity { get; set; }

        public int TemplateId { get; set; }

        public string EmisionType { get; set; }

        public string CisType { get; set; }

        public string ProductGroup { get; set; }

        public string Status { get; set; }
    }

    /// <summary>
    /// One line of a set's composition returned in Sets: the set GTIN, one component GTIN, and how
    /// many of that component one set holds.
    /// </summary>
    private class SetItem
    {
        public string OrderId { get; set; }

        public string GTIN { get; set; }

        public string SetItemCode { get; set; }

        public int Quantity { get; set; }
    }

    protected override void InvokeInternal(InvokeArgs args)
    {
        Data = new RowCollection();
        Sets = new RowCollection();

        var feedProduct = new List<NK_FEED_PRODUCT>();
        var setData = new List<SetItem>();
        var gtinData = new Dictionary<string, NK_FEED_PRODUCT>();
        var tnVeds = new HashSet<string>();
        var dicTnVeds = new Dictionary<string, string>();
        var sbErrors = new StringBuilder();
        var gtins = new List<string>();
        var data = new Dictionary<string, OrderItem>();
        var dicSetItems = new Dictionary<string, long>();

        // Document and EmisionType are checked in two steps. A missing argument throws
        // ArgumentException, while a present but null, wrongly typed or empty value throws a plain
        // Exception.
        if (!args.Contains("Document"))
        {
            throw new ArgumentException("В методе внешнего вызова отсутствует обязательный параметр. Параметр: Document.");
        }
        var doc = args.GetArg("Document") as Document;
        if (doc == null)
        {
            throw new Exception(
                $"Не получен обязательный параметр из метода внешнего вызова. Параметр: Document. " +
                $"Тип: Document.");
        }

        if (!args.Contains("EmisionType"))
        {
            throw new ArgumentException("В методе внешнего вызова отсутствует обязательный параметр. Параметр: EmisionType.");
        }
        var emisionType = args.GetString("EmisionType");
        if (string.IsNullOrEmpty(emisionType))
        {
            throw new Exception(
                $"Не получен обязательный параметр из метода внешнего вызова. Параметр: EmisionType. " +
                $"Тип: String.");
        }

        // SubAccount is passed to every card request. IncludeSetsItems switches on the expansion
        // of sets into component items.
        var subAccount = args.GetBool("SubAccount");
        var includeSetsItems = args.GetBool("IncludeSetsItems");

        //Проходим по всем строкам полученного документа и получаем массив нужных gTin
        foreach (var item in doc.CurrentItems)
        {
            // A row with no GTIN or a quantity of zero or less adds an error and is skipped, but
            // the remaining rows are still read.
            var existError = false;
            var curGtin = item.GetField("GTIN") as string;
            if (string.IsNullOrEmpty(curGtin))
            {
                sbErrors.Append($"Для строки документа не указан GTIN. Параметр: {"GTIN"}. UID: {item.Uid}.");
                existError = true;
            }
            if (item.CurrentQuantity <= 0)
            {
                sbErrors.Append($"Для строки документа не указано количество. Параметр: {"CurrentQuantity"} UID: {item.Uid}.");
                existError = true;
            }

            if (!existError)
            {
                // Rows with the same GTIN merge into one item, so rows of 2 and 3 units yield a
                // CodeQuantity of 5. The gtins list keeps each GTIN once, in first-seen order, for
                // the card request.
                if (!data.ContainsKey(curGtin))
                {
                    var neworderItem = new OrderItem
                    {
                        OrderId = doc.Id,
                        GTIN = curGtin,
                        CodeQuantity = Convert.ToInt32(item.CurrentQuantity),
                        EmisionType = emisionType,
                        Status = "PENDING",
                    };
                    data.Add(neworderItem.GTIN, neworderItem);
                    gtins.Add(curGtin);
                }
                else
                {
                    data[curGtin].CodeQuantity += Convert.ToInt32(item.CurrentQuantity);
                }
            }
        }

        //Если есть gTin
        if (gtins.Count > 0)
        {
            // When no row passed the checks, no service call is made and the method ends with only
            // the row errors or with empty results.
            feedProduct = MarcyroniaConnector.Service.GetProductsFeedNK(gtins, subAccount);

            // A card lacking its GTIN or the customs code it is matched by is reported and kept
            // out of gtinData, so its order item later fails with the missing-data error. Sets are
            // matched by TNVED4, other products by TNVED10.
            foreach (var product in feedProduct)
            {
                if (product.GTIN == null)
                {
                    sbErrors.Append($"Не определена GTIN по карточке товара. ID: {product.Id}.");
                    continue;
                }
                if (product.IsSet && product.TNVED4 == null)
                {
                    sbErrors.Append($"Не определена группа ТНВЭД по карточке товара, дальнейшие сопаставление с группой товара не возможно. GTIN: {product.GTIN}.");
                    continue;
                }
                if (!product.IsSet && product.TNVED10 == null)
                {
                    sbErrors.Append($"Не определена группа ТНВЭД по карточке товара, дальнейшие сопаставление с группой товара не возможно. GTIN: {product.GTIN}.");
                    continue;
                }

                if (!product.IsSet && !tnVeds.Contains(product.TNVED10))
                {
                    tnVeds.Add(product.TNVED10);
                }
                if (product.IsSet && !tnVeds.Contains(product.TNVED4))
                {
                    tnVeds.Add(product.TNVED4);
                }
                // If the service returns two cards with the same GTIN, the first one is kept.
                if (!gtinData.ContainsKey(product.GTIN))
                {
                    gtinData.Add(product.GTIN, product);
                }
            }

            // Дополнительная проверка наборов
            if (includeSetsItems)
            {
                // Only sets whose own GTIN is already an order item are expanded. A set card with
                // no composition adds an error.
                foreach (var product in feedProduct)
                {
                    if (product.IsSet)
                    {
                        if (product.SetGtin == null || product.SetGtin.Count == 0)
                        {
                            sbErrors.Append($"Не определен состав набора для GTIN: {product.GTIN}.");
                        }
                        else
                        {
                            if (data.ContainsKey(product.GTIN))
                            {
                                foreach (var setGTINinfo in product.SetGtin)
                                {
                                    string setProductGtin = setGTINinfo.GTIN;
                                    // A 13-character component GTIN is padded to 14 with a leading
                                    // zero; other lengths are kept as they are.
                                    if (setProductGtin.Length == 13) setProductGtin = "0" + setProductGtin;

                                    // The keys of dicSetItems, one per distinct component GTIN,
                                    // feed the second card request below.
                                    if (!dicSetItems.ContainsKey(setProductGtin))
                                    {
                                        dicSetItems.Add(setProductGtin, setGTINinfo.Quantity);
                                    }
                                    else
                                    {
                                        dicSetItems[setProductGtin] += setGTINinfo.Quantity;
                                    }

                                    var setDataKey = _setPrefix + "_" + setProductGtin;
                                    // A component's quantity is its per-set count times the set's
                                    // ordered quantity. A set ordered 4 times that holds 2 of a
                                    // component adds 8 codes, and the same component in another
                                    // set adds to the same item.
                                    if (!data.ContainsKey(setDataKey))
                                    {
                                        var neworderItem = new OrderItem
                                        {
                                            OrderId = _setPrefix + "_" + doc.Id,
                                            GTIN = setProductGtin,
                                            CodeQuantity = Convert.ToInt32(setGTINinfo.Quantity) * data[product.GTIN].CodeQuantity,
                                            EmisionType = emisionType,
                                            Status = "PENDING",
                                        };
                                        data.Add(setDataKey, neworderItem);
                                        gtins.Add(setProductGtin);
                                    }
                                    else
                                    {
                                        data[setDataKey].CodeQuantity += Convert.ToInt32(setGTINinfo.Quantity) * data[product.GTIN].CodeQuantity;
                                    }

                                    // One SetItem is added per component per set, without merging.
                                    // Its Quantity is the per-set count, not the multiplied total.
                                    setData.Add(new SetItem
                                    {
                                        OrderId = doc.Id,
                                        GTIN = product.GTIN,
                                        SetItemCode = setProductGtin,
                                        Quantity = Convert.ToInt32(setGTINinfo.Quantity),
                                    });
                                }
                            }
                        }
                    }
                }

                // Component cards pass the same checks as the document's cards and join the same
                // gtinData and tnVeds. This lets component items be validated in the final pass
                // like any other item.
                var setProducts = MarcyroniaConnector.Service.GetProductsFeedNK(dicSetItems.Keys.ToList(), subAccount);
                foreach (var product in setProducts)
                {
                    if (product.GTIN == null)
                    {
                        sbErrors.Append($"Не определена GTIN по карточке товара. ID: {product.Id}.");
                        continue;
                    }
                    if (product.IsSet && product.TNVED4 == null)
                    {
                        sbErrors.Append($"Не определена группа ТНВЭД по карточке товара, дальнейшие сопаставление с группой товара не возможно. GTIN: {product.GTIN}.");
                        continue;
                    }
                    if (!product.IsSet && product.TNVED10 == null)
                    {
                        sbErrors.Append($"Не определена группа ТНВЭД по карточке товара, дальнейшие сопаставление с группой товара не возможно. GTIN: {product.GTIN}.");
                        continue;
                    }

                    if (!product.IsSet && !tnVeds.Contains(product.TNVED10))
                    {
                        tnVeds.Add(product.TNVED10);
                    }
                    if (product.IsSet && !tnVeds.Contains(product.TNVED4))
                    {
                        tnVeds.Add(product.TNVED4);
                    }
                    if (!gtinData.ContainsKey(product.GTIN))
                    {
                        gtinData.Add(product.GTIN, product);
                    }
                }
            }

            //Достаем товарные группы
            var responce = MarcyroniaConnector.Service.SearchTNVED(tnVeds.ToList());
            // When SearchTNVED returns one code twice, the first product group is kept.
            foreach (var item in responce)
            {
                if (!dicTnVeds.ContainsKey(item.TNVED))
                {
                    dicTnVeds.Add(item.TNVED, item.PG);
                }
            }

            // A 4-digit code usually gets no exact match, so it takes the group of a returned code
            // that starts with it; the first match wins.
            foreach (var item in tnVeds)
            {
                if (item.Length == 4)
                {
                    foreach (var tnved in responce)
                    {
                        if (tnved.TNVED.StartsWith(item, StringComparison.Ordinal))
                        {
                            if (!dicTnVeds.ContainsKey(item))
                            {
                                dicTnVeds.Add(item, tnved.PG);
                            }
                        }
                    }
                }
            }

            // Final pass over every order item, document and component alike. Publication,
            // signature and readiness flags only add errors, so all such problems are reported
            // together. A missing card, product group or template skips the rest of the item,
            // because later lookups need it.
            foreach (var item in data)
            {
                if (!gtinData.ContainsKey(item.Value.GTIN))
                {
                    sbErrors.Append($"Отсутствуют данные по GTIN. GTIN: {item.Value.GTIN}.");
                    continue;
                }
                if (gtinData[item.Value.GTIN].Status != "published")
                {
                    sbErrors.Append($"Карточка товара не опубликована. GTIN: {item.Value.GTIN}.");
                }
                if (!gtinData[item.Value.GTIN].GoodSigned)
                {
                    sbErrors.Append($"Карточка товара не подписана. GTIN: {item.Value.GTIN}.");
                }
                if (!gtinData[item.Value.GTIN].GoodMarkFlag)
                {
                    sbErrors.Append($"Карточка товара не готова к маркировке. GTIN: {item.Value.GTIN}.");
                }
                if (!gtinData[item.Value.GTIN].GoodTurnFlag)
                {
                    sbErrors.Append($"Карточка товара не готова к вводу в оборот. GTIN: {item.Value.GTIN}.");
                }
                if (!gtinData[item.Value.GTIN].IsSet && !dicTnVeds.ContainsKey(gtinData[item.Value.GTIN].TNVED10))
                {
                    sbErrors.Append($"Отсутствуют товарная группа по ТНВЭД10. GTIN: {item.Value.GTIN}. ТНВЭД10: {gtinData[item.Value.GTIN].TNVED10}.");
                    continue;
                }
                if (gtinData[item.Value.GTIN].IsSet && !dicTnVeds.ContainsKey(gtinData[item.Value.GTIN].TNVED4))
                {
                    sbErrors.Append($"Отсутствуют товарная группа по ТНВЭД4. GTIN: {item.Value.GTIN}. ТНВЭД4: {gtinData[item.Value.GTIN].TNVED4}.");
                    continue;
                }
                if (!gtinData[item.Value.GTIN].IsSet && !templatesId.ContainsKey(dicTnVeds[gtinData[item.Value.GTIN].TNVED10]))
                {
                    sbErrors.Append($"Отсутствуют шаблон для товарной группы. GTIN: {item.Value.GTIN}. TNVED10: {dicTnVeds[gtinData[item.Value.GTIN].TNVED10]}.");
                    continue;
                }
                if (gtinData[item.Value.GTIN].IsSet && !templatesId.ContainsKey(dicTnVeds[gtinData[item.Value.GTIN].TNVED4]))
                {
                    sbErrors.Append($"Отсутствуют шаблон для товарной группы. GTIN: {item.Value.GTIN}. TNVED4: {dicTnVeds[gtinData[item.Value.GTIN].TNVED4]}.");
                    continue;
                }

                // CisType defaults to UNIT and becomes SET when IsSet is true. IsKit is checked
                // last and makes it BUNDLE even for a card that is also a set.
                item.Value.CisType = "UNIT";
                if (gtinData[item.Value.GTIN].IsSet) item.Value.CisType = "SET";
                if (gtinData[item.Value.GTIN].IsKit) item.Value.CisType = "BUNDLE";

                item.Value.Name = gtinData[item.Value.GTIN].Name;
                if (!gtinData[item.Value.GTIN].IsSet)
                {
                    item.Value.ProductGroup = dicTnVeds[gtinData[item.Value.GTIN].TNVED10];
                }
                if (gtinData[item.Value.GTIN].IsSet)
                {
                    item.Value.ProductGroup = dicTnVeds[gtinData[item.Value.GTIN].TNVED4];
                }
                // ProductGroup comes from the keys checked above, so this lookup finds a template;
                // for example, group milk gives TemplateId 20.
                item.Value.TemplateId = templatesId[item.Value.ProductGroup];
            }
        }

        // All messages are joined without separators into one exception. Data and Sets then stay
        // as the empty collections assigned at the start.
        if (sbErrors.Length > 0)
        {
            throw new Exception(sbErrors.ToString());
        }

        // Convertor turns the OrderItem and SetItem lists into the collections returned to the
        // caller.
        Data = Convertor.Instance.ConvertCollection(data.Values.ToList());
        Sets = Convertor.Instance.ConvertCollection(setData);
    }
}
