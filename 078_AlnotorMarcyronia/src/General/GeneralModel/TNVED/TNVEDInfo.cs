/*
 * A TN VED code paired with its text description, both plain strings with no format checks.
 */
using Alnotor.Marcyronia.Json;

namespace Alnotor.Marcyronia.General.GeneralModel.TNVED
{
    public class TNVEDInfo
    {

        [Newtonsoft.Json.JsonProperty(PropertyName = "code")]
        public string Code { get; set; }//Код ТН ВЭД

        [Newtonsoft.Json.JsonProperty(PropertyName = "description")]
        public string Description { get; set; }//Описание
    }
}
