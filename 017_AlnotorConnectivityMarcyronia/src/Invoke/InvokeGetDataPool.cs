/*
 * Returns the code pool and its version from the DataSpoolManager singleton. The two values come
 * from separate reads: Get() first, then Version.
 */
using System;
using Alnotor.Warehouse;
using Alnotor.Connectivity.Marcyronia.Managers;
using Alnotor.Connectivity.Marcyronia.Dmc.Model;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ПолучитьПулМарок")]
    internal class InvokeGetDataPool : InvokeCommon
    {
        [InvokeProperty(Name = "Data", Required = true, PropertyType = InvokePropertyType.Result, Discription = "Пул марок")]
        public RowCollection Data { get; set; }

        [InvokeProperty(Name = "Version", Required = true, PropertyType = InvokePropertyType.Result, Discription = "Версия")]
        public string Version { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            Data = DataSpoolManager.Instance.Get();
            Version = DataSpoolManager.Instance.Version;
        }
    }
}
