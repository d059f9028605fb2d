/*
 * Looks up marking code information for one CIS or a CISES list and returns the converted result
 * as CisInfo. The optional Deep flag chooses between a plain and a deep service query.
 */
using System;
using System.Collections.Generic;
using Alnotor.Warehouse;
using Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Вызывается для получения данных о марке у честного знака
    /// </summary>
    [InvokeMethod(Name = "ПолучитьИнформациюКИ")]
    internal class InvokeGetCisInfo : InvokeCommon
    {
        [InvokeProperty(Name = "CisInfo", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Информация о КИ/КИЗ/КИТУ")]
        public object Data { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            // The branch order sets precedence. When both CISES and CIS are present, CISES wins. A
            // missing Deep counts as false, so the plain queries run first and the deep ones are
            // reached only when Deep is true.
            if (args.Contains("CISES"))
            {
                if (!args.Contains("Deep") || !args.GetBool("Deep"))
                {
                    List<string> cises = this.MarcyroniaConnector.DocumentConverter.GetCises(args);
                    List<CISInfo> cs = this.MarcyroniaConnector.Service.GetCisInfo(cises);

                    Data = Convertor.Instance.ConvertCollection(cs);

                    return;
                }
            }

            if (args.Contains("CIS"))
            {
                if (!args.Contains("Deep") || !args.GetBool("Deep"))
                {
                    string cis = this.MarcyroniaConnector.DocumentConverter.GetCis(args);
                    CISInfo p = this.MarcyroniaConnector.Service.GetCisInfo(cis);

                    Data = Convertor.Instance.Convert(p);

                    return;
                }
            }

            if (args.Contains("CISES") && args.Contains("Deep") && args.GetBool("Deep"))
            {
                List<string> cises = this.MarcyroniaConnector.DocumentConverter.GetCises(args);
                List<CISInfo> cs = this.MarcyroniaConnector.Service.GetCisInfoDeep(cises);

                Data = Convertor.Instance.ConvertCollection(cs);

                return;
            }

            if (args.Contains("CIS") && args.Contains("Deep") && args.GetBool("Deep"))
            {
                string cis = this.MarcyroniaConnector.DocumentConverter.GetCis(args);
                // The deep query for a single CIS returns a list, so the result is converted as a
                // collection here, unlike the plain single-CIS case.
                List<CISInfo> ps = this.MarcyroniaConnector.Service.GetCisInfoDeep(cis);

                Data = Convertor.Instance.ConvertCollection(ps);

                return;
            }

            // Reached only when neither CIS nor CISES is present.
            throw new NotSupportedException("По переданным параметрам метода не найдена корректная функция для получения информации о КИ");
        }
    }
}
