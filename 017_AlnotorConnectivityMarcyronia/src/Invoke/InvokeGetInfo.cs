/*
 * Answers the general ПолучитьИнформацию lookup by picking one query based on which keys the
 * arguments hold. ApiKey selects a codes check, GTINs or GTIN select product info, and CISES or
 * CIS select code info, plain or deep. The first matching branch sets Data and returns, so the
 * order of the checks decides which key wins when several are given together. A call with none of
 * them ends in NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Log;
using Alnotor.Warehouse;

using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct;
using Alnotor.Marcyronia.ISMP.ISMPModel.CISRequest;
using Alnotor.Marcyronia.General;
using Alnotor.Marcyronia.CDN;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Вызывается для получения данных о марке у честного знака
    /// </summary>
    /// <code lang="python">
    ///def ПолучитьИнформациюПоШтрихкоду(self, Штрихкод, ПоказатьScriptor):
    ///    args = InvokeArgs()
    ///    args.Имя = ''
    ///    args.MethodName = "ПолучитьИнформацию"
    ///
    ///    if len(Штрихкод) == 13:        
    ///        args.Add('GTIN', Штрихкод)
    ///        ПоказатьScriptor(args, "Вызов ПолучитьИнформацию")
    ///        args = ВызватьВРоутереЧерезТо(args)
    ///
    ///        data = {}
    ///        
    ///        try:
    ///            data = JSON.decode(args.Result) 
    ///        except:        
    ///            pass
    ///        
    ///        return (args.ReturnCode, data, args.ErrorText)
    ///
    ///    if len(Штрихкод) == 18:
    ///        args.Add('CIS', Штрихкод)             
    ///        args.Add('Deep', True)   
    ///        ПоказатьScriptor(args, "Вызов ПолучитьИнформацию")
    ///        args = ВызватьВРоутереЧерезТо(args)
    ///        
    ///        try:
    ///            data = JSON.decode(args.ResultList.ToString().replace("{...}", ""))
    ///        except Exception as e:
    ///            data = JSON.dump(ПоказатьScriptor(e, "e"))         
    ///            pass        
    ///        
    ///        return (args.ReturnCode, data, args.ErrorText)
    ///
    /// </code>
    [InvokeMethod(Name = "ПолучитьИнформацию")]
    internal class InvokeGetInfo : InvokeCommon
    {
        [InvokeProperty(Name = "Data", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Информация о Продукте/КИ/КИЗ/КИТУ/Касовый метод")]
        public object Data { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            // ApiKey takes priority over every other key. The whole argument set becomes a
            // CodesRequest, and only the Codes part of the response is returned.
            if (args.Contains("ApiKey"))
            {
                CodesRequest request = this.MarcyroniaConnector.DocumentConverter.GetCodesRequestDocument(args);
                CodesResponceRoot result = this.MarcyroniaConnector.Service.CodesCheck(request);

                Data = Convertor.Instance.ConvertCollection(result.Codes);
                return;
            }

            // GTINs is checked before GTIN, so a call carrying both gets the list lookup.
            if (args.Contains("GTINs"))
            {
                List<string> gtins = this.MarcyroniaConnector.DocumentConverter.GetGTINs(args);
                List<ProductInfo> ps = this.MarcyroniaConnector.Service.GetProductInfo(gtins);

                Data = Convertor.Instance.ConvertCollection(ps);

                return;
            }

            if (args.Contains("GTIN"))
            {
                string gtin = this.MarcyroniaConnector.DocumentConverter.GetGTIN(args);
                ProductInfo p = this.MarcyroniaConnector.Service.GetProductInfo(gtin);

                Data = Convertor.Instance.Convert(p);

                return;
            }

            if (args.Contains("CISES"))
            {
                // Deep counts as false when absent. With Deep true, the plain code branches are
                // skipped and control reaches the deep branches below.
                if (!args.Contains("Deep") || !args.GetBool("Deep"))
                {
                    List<string> cies = this.MarcyroniaConnector.DocumentConverter.GetCises(args);
                    List<CISInfo> cs = this.MarcyroniaConnector.Service.GetCisInfo(cies);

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

            // As in the plain branches, CISES is tried before CIS.
            if (args.Contains("CISES") && args.Contains("Deep") && args.GetBool("Deep"))
            {

                List<string> cies = this.MarcyroniaConnector.DocumentConverter.GetCises(args);
                List<CISInfo> cs = this.MarcyroniaConnector.Service.GetCisInfoDeep(cies);

                Data = Convertor.Instance.ConvertCollection(cs);

                return;
            }

            if (args.Contains("CIS") && args.Contains("Deep") && args.GetBool("Deep"))
            {
                string cis = this.MarcyroniaConnector.DocumentConverter.GetCis(args);
                // The deep lookup for one CIS returns a list of CISInfo, so Data is a converted
                // collection even though only one code was asked for.
                List<CISInfo> ps = this.MarcyroniaConnector.Service.GetCisInfoDeep(cis);

                Data = Convertor.Instance.ConvertCollection(ps);

                return;
            }

            // Reached only when none of ApiKey, GTINs, GTIN, CISES or CIS is present.
            throw new NotSupportedException("По переданным параметрам метода не найдена корректная функция для получения информации о штрихкоде");
        }
    }
}
