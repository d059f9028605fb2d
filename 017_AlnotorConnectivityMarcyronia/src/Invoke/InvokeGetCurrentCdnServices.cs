/*
 * Fetches the current list of service nodes from the connector's Service. One row is returned per
 * node, with its name, enabled flag, time and description.
 */
using Alnotor.Warehouse;
using Alnotor.Marcyronia.SUZ.SUZV3;
using Alnotor.Marcyronia.CDN;
using Newtonsoft.Json;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Вызывается для получения списка узлов честного знака
    /// </summary>
    [InvokeMethod(Name = "Сервисы")]
    public class InvokeGetCurrentCdnServices : InvokeCommon
    {
        [InvokeProperty(Name = "Services", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Url сервиса")]
        public RowCollection Data { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {


            Data = new RowCollection();

            var res = this.MarcyroniaConnector.Service.GetCurrentCdnServices();

            for(int i = 0; i<res.Count; i++)
            {
                var row = new Row();
                row.SetField("Name", res[i].Name);
                row.SetField("Enable", res[i].Enable);
                row.SetField("Time", res[i].Time);
                row.SetField("Description", res[i].Description);

                // Only the first entry, in the order the service returns them, is flagged Current;
                // every later row gets false. An empty list yields an empty RowCollection.
                if (i == 0)
                {
                    row.SetField("Current", true);
                }
                else
                {
                    row.SetField("Current", false);
                }

                Data.Add(row);
            }
        }
    }
}
