// ATOL Online's answer to getToken, in no part: written from AtolOnlineApi, its caller.
using ZalvaVik.AtolOnlineDataCashRegister.Models;
using Newtonsoft.Json;

namespace ZalvaVik.AtolOnlineDataCashRegister.DTO.Response
{
    public class TokenResponse
    {
        [JsonProperty("token")]
        public string Token { get; set; }
        [JsonProperty("error")]
        public Error Error { get; set; }
    }
}
