namespace Alnotor.Warehouse.Com.Design.Multilang {
    public partial class MultiLang {
        public static string _BLJRlw_2151 {
            get {
                return ResourceManager.GetString("_BLJRlw-2151", resourceCulture);
            }
        }

        public static string _BLJRmg_2152 {
            get {
                return ResourceManager.GetString("_BLJRmg-2152", resourceCulture);
            }
        }

        public static string _BLJS4g_2168 {
            get {
                return ResourceManager.GetString("_BLJS4g-2168", resourceCulture);
            }
        }

        public static string _BLJSbQ_2161 {
            get {
                return ResourceManager.GetString("_BLJSbQ-2161", resourceCulture);
            }
        }

        public static string _BLJSbQ_2162 {
            get {
                return ResourceManager.GetString("_BLJSbQ-2162", resourceCulture);
            }
        }

        public static string _BLJSbQ_2163 {
            get {
                return ResourceManager.GetString("_BLJSbQ-2163", resourceCulture);
            }
        }

        public static string _BLJSCw_2153 {
            get {
                return ResourceManager.GetString("_BLJSCw-2153", resourceCulture);
            }
        }

        public static string _BLJSDQ_2154 {
            get {
                return ResourceManager.GetString("_BLJSDQ-2154", resourceCulture);
            }
        }

        public static string _BLJSgQ_2165 {
            get {
                return ResourceManager.GetString("_BLJSgQ-2165", resourceCulture);
            }
        }

        public static string _BLJSNA_2155 {
            get {
                return ResourceManager.GetString("_BLJSNA-2155", resourceCulture);
            }
        }

        public static string _BLJSPA_2156 {
            get {
                return ResourceManager.GetString("_BLJSPA-2156", resourceCulture);
            }
        }

        public static string _BLJSQA_2157 {
            get {
                return ResourceManager.GetString("_BLJSQA-2157", resourceCulture);
            }
        }

        public static string _BLJSrA_2166 {
            get {
                return ResourceManager.GetString("_BLJSrA-2166", resourceCulture);
            }
        }

        public static string _BLJSsw_2167 {
            get {
                return ResourceManager.GetString("_BLJSsw-2167", resourceCulture);
            }
        }

        public static string _BLJSTw_2158 {
            get {
                return ResourceManager.GetString("_BLJSTw-2158", resourceCulture);
            }
        }

        public static string _BLJSVg_2159 {
            get {
                return ResourceManager.GetString("_BLJSVg-2159", resourceCulture);
            }
        }

        public static string _BLJSXg_2160 {
            get {
                return ResourceManager.GetString("_BLJSXg-2160", resourceCulture);
            }
        }

        public static string _BLJT_Q_2177 {
            get {
                return ResourceManager.GetString("_BLJT-Q-2177", resourceCulture);
            }
        }

        public static string _BLJT9w_2176 {
            get {
                return ResourceManager.GetString("_BLJT9w-2176", resourceCulture);
            }
        }

        public static string _BLJTkw_2173 {
            get {
                return ResourceManager.GetString("_BLJTkw-2173", resourceCulture);
            }
        }

        public static string _BLJTMg_2169 {
            get {
                return ResourceManager.GetString("_BLJTMg-2169", resourceCulture);
            }
        }

        public static string _BLJTmw_2174 {
            get {
                return ResourceManager.GetString("_BLJTmw-2174", resourceCulture);
            }
        }

        public static string _BLJTnw_2175 {
            get {
                return ResourceManager.GetString("_BLJTnw-2175", resourceCulture);
            }
        }

        public static string _BLJTWQ_2171 {
            get {
                return ResourceManager.GetString("_BLJTWQ-2171", resourceCulture);
            }
        }

        public static string _BLJTXw_2172 {
            get {
                return ResourceManager.GetString("_BLJTXw-2172", resourceCulture);
            }
        }

        public static string _BLJUEQ_2178 {
            get {
                return ResourceManager.GetString("_BLJUEQ-2178", resourceCulture);
            }
        }

        public static string _BLJUFA_2179 {
            get {
                return ResourceManager.GetString("_BLJUFA-2179", resourceCulture);
            }
        }

        public static string _BLJUFg_2180 {
            get {
                return ResourceManager.GetString("_BLJUFg-2180", resourceCulture);
            }
        }

        public static string _BLJUiA_2183 {
            get {
                return ResourceManager.GetString("_BLJUiA-2183", resourceCulture);
            }
        }

        public static string _BLJUkQ_2184 {
            get {
                return ResourceManager.GetString("_BLJUkQ-2184", resourceCulture);
            }
        }

        public static string _BLJUlQ_2185 {
            get {
                return ResourceManager.GetString("_BLJUlQ-2185", resourceCulture);
            }
        }

        public static string _BLJUVg_2181 {
            get {
                return ResourceManager.GetString("_BLJUVg-2181", resourceCulture);
            }
        }

        public static string _BLJUVg_2182 {
            get {
                return ResourceManager.GetString("_BLJUVg-2182", resourceCulture);
            }
        }

        public static string _BLJVaA_2194 {
            get {
                return ResourceManager.GetString("_BLJVaA-2194", resourceCulture);
            }
        }

        public static string _BLJVaw_2195 {
            get {
                return ResourceManager.GetString("_BLJVaw-2195", resourceCulture);
            }
        }

        public static string _BLJVbg_2196 {
            get {
                return ResourceManager.GetString("_BLJVbg-2196", resourceCulture);
            }
        }

        public static string _BLJVLg_2193 {
            get {
                return ResourceManager.GetString("_BLJVLg-2193", resourceCulture);
            }
        }

        public static string _BLJVqQ_2197 {
            get {
                return ResourceManager.GetString("_BLJVqQ-2197", resourceCulture);
            }
        }

        public static string _BLJVtQ_2199 {
            get {
                return ResourceManager.GetString("_BLJVtQ-2199", resourceCulture);
            }
        }

        public static string _BLJVxg_2200 {
            get {
                return ResourceManager.GetString("_BLJVxg-2200", resourceCulture);
            }
        }

        public static string _BLJW5g_2207 {
            get {
                return ResourceManager.GetString("_BLJW5g-2207", resourceCulture);
            }
        }

        public static string _BLJW6A_2208 {
            get {
                return ResourceManager.GetString("_BLJW6A-2208", resourceCulture);
            }
        }

        public static string _BLJW6A_2209 {
            get {
                return ResourceManager.GetString("_BLJW6A-2209", resourceCulture);
            }
        }

        public static string _BLJW6g_2210 {
            get {
                return ResourceManager.GetString("_BLJW6g-2210", resourceCulture);
            }
        }

        public static string _BLJWaw_2202 {
            get {
                return ResourceManager.GetString("_BLJWaw-2202", resourceCulture);
            }
        }

        public static string _BLJWbA_2203 {
            get {
                return ResourceManager.GetString("_BLJWbA-2203", resourceCulture);
            }
        }

        public static string _BLJWbw_2204 {
            get {
                return ResourceManager.GetString("_BLJWbw-2204", resourceCulture);
            }
        }

        public static string _BLJWcA_2205 {
            get {
                return ResourceManager.GetString("_BLJWcA-2205", resourceCulture);
            }
        }

        public static string _BLJWcg_2206 {
            get {
                return ResourceManager.GetString("_BLJWcg-2206", resourceCulture);
            }
        }

        public static string _BLJWXA_2201 {
            get {
                return ResourceManager.GetString("_BLJWXA-2201", resourceCulture);
            }
        }

        public static string _BLJX6A_2233 {
            get {
                return ResourceManager.GetString("_BLJX6A-2233", resourceCulture);
            }
        }

        public static string _BLJX8g_2234 {
            get {
                return ResourceManager.GetString("_BLJX8g-2234", resourceCulture);
            }
        }

        public static string _BLJX9w_2235 {
            get {
                return ResourceManager.GetString("_BLJX9w-2235", resourceCulture);
            }
        }

        public static string _BLJXcA_2226 {
            get {
                return ResourceManager.GetString("_BLJXcA-2226", resourceCulture);
            }
        }

        public static string _BLJXcQ_2227 {
            get {
                return ResourceManager.GetString("_BLJXcQ-2227", resourceCulture);
            }
        }

        public static string _BLJXFQ_2211 {
            get {
                return ResourceManager.GetString("_BLJXFQ-2211", resourceCulture);
            }
        }

        public static string _BLJXFw_2212 {
            get {
                return ResourceManager.GetString("_BLJXFw-2212", resourceCulture);
            }
        }

        public static string _BLJXFw_2213 {
            get {
                return ResourceManager.GetString("_BLJXFw-2213", resourceCulture);
            }
        }

        public static string _BLJXFw_2214 {
            get {
                return ResourceManager.GetString("_BLJXFw-2214", resourceCulture);
            }
        }

        public static string _BLJXKA_2215 {
            get {
                return ResourceManager.GetString("_BLJXKA-2215", resourceCulture);
            }
        }

        public static string _BLJXlg_2228 {
            get {
                return ResourceManager.GetString("_BLJXlg-2228", resourceCulture);
            }
        }

        public static string _BLJXMA_2216 {
            get {
                return ResourceManager.GetString("_BLJXMA-2216", resourceCulture);
            }
        }

        public static string _BLJXmA_2229 {
            get {
                return ResourceManager.GetString("_BLJXmA-2229", resourceCulture);
            }
        }

        public static string _BLJXmQ_2230 {
            get {
                return ResourceManager.GetString("_BLJXmQ-2230", resourceCulture);
            }
        }

        public static string _BLJXmQ_2231 {
            get {
                return ResourceManager.GetString("_BLJXmQ-2231", resourceCulture);
            }
        }

        public static string _BLJXMw_2217 {
            get {
                return ResourceManager.GetString("_BLJXMw-2217", resourceCulture);
            }
        }

        public static string _BLJXOg_2218 {
            get {
                return ResourceManager.GetString("_BLJXOg-2218", resourceCulture);
            }
        }

        public static string _BLJXQQ_2219 {
            get {
                return ResourceManager.GetString("_BLJXQQ-2219", resourceCulture);
            }
        }

        public static string _BLJXQw_2220 {
            get {
                return ResourceManager.GetString("_BLJXQw-2220", resourceCulture);
            }
        }

        public static string _BLJXQw_2221 {
            get {
                return ResourceManager.GetString("_BLJXQw-2221", resourceCulture);
            }
        }

        public static string _BLJXsA_2232 {
            get {
                return ResourceManager.GetString("_BLJXsA-2232", resourceCulture);
            }
        }

        public static string _BLJXVA_2222 {
            get {
                return ResourceManager.GetString("_BLJXVA-2222", resourceCulture);
            }
        }

        public static string _BLJXWQ_2223 {
            get {
                return ResourceManager.GetString("_BLJXWQ-2223", resourceCulture);
            }
        }

        public static string _BLJXWQ_2224 {
            get {
                return ResourceManager.GetString("_BLJXWQ-2224", resourceCulture);
            }
        }

        public static string _BLJXWQ_2225 {
            get {
                return ResourceManager.GetString("_BLJXWQ-2225", resourceCulture);
            }
        }

        public static string _BLJY_A_2242 {
            get {
                return ResourceManager.GetString("_BLJY-A-2242", resourceCulture);
            }
        }

        public static string _BLJY6A_2239 {
            get {
                return ResourceManager.GetString("_BLJY6A-2239", resourceCulture);
            }
        }

        public static string _BLJY7g_2240 {
            get {
                return ResourceManager.GetString("_BLJY7g-2240", resourceCulture);
            }
        }

        public static string _BLJY8A_2241 {
            get {
                return ResourceManager.GetString("_BLJY8A-2241", resourceCulture);
            }
        }

        public static string _BLJYDw_2236 {
            get {
                return ResourceManager.GetString("_BLJYDw-2236", resourceCulture);
            }
        }

        public static string _BLJYEg_2238 {
            get {
                return ResourceManager.GetString("_BLJYEg-2238", resourceCulture);
            }
        }

        public static string _BLJYEQ_2237 {
            get {
                return ResourceManager.GetString("_BLJYEQ-2237", resourceCulture);
            }
        }

        public static string _BLJZBA_2243 {
            get {
                return ResourceManager.GetString("_BLJZBA-2243", resourceCulture);
            }
        }

        public static string _BLJZBw_2244 {
            get {
                return ResourceManager.GetString("_BLJZBw-2244", resourceCulture);
            }
        }

        public static string _BLJZCA_2245 {
            get {
                return ResourceManager.GetString("_BLJZCA-2245", resourceCulture);
            }
        }

        public static string _BLJZCg_2246 {
            get {
                return ResourceManager.GetString("_BLJZCg-2246", resourceCulture);
            }
        }

        public static string _BLJZCw_2247 {
            get {
                return ResourceManager.GetString("_BLJZCw-2247", resourceCulture);
            }
        }

        public static string _BLJZDg_2248 {
            get {
                return ResourceManager.GetString("_BLJZDg-2248", resourceCulture);
            }
        }

        public static string _BLJZkQ_2253 {
            get {
                return ResourceManager.GetString("_BLJZkQ-2253", resourceCulture);
            }
        }

        public static string _BLJZvA_2254 {
            get {
                return ResourceManager.GetString("_BLJZvA-2254", resourceCulture);
            }
        }

        public static string _BLJZXg_2249 {
            get {
                return ResourceManager.GetString("_BLJZXg-2249", resourceCulture);
            }
        }

        public static string _BLJZZw_2250 {
            get {
                return ResourceManager.GetString("_BLJZZw-2250", resourceCulture);
            }
        }

        public static string _BLJZZw_2251 {
            get {
                return ResourceManager.GetString("_BLJZZw-2251", resourceCulture);
            }
        }

        public static string _BLJZZw_2252 {
            get {
                return ResourceManager.GetString("_BLJZZw-2252", resourceCulture);
            }
        }

        public static string _BLLl_A_2393 {
            get {
                return ResourceManager.GetString("_BLLl_A-2393", resourceCulture);
            }
        }

        public static string _BLLm_Q_2432 {
            get {
                return ResourceManager.GetString("_BLLm_Q-2432", resourceCulture);
            }
        }

        public static string _BLLm0g_2428 {
            get {
                return ResourceManager.GetString("_BLLm0g-2428", resourceCulture);
            }
        }

        public static string _BLLm4w_2429 {
            get {
                return ResourceManager.GetString("_BLLm4w-2429", resourceCulture);
            }
        }

        public static string _BLLm6A_2430 {
            get {
                return ResourceManager.GetString("_BLLm6A-2430", resourceCulture);
            }
        }

        public static string _BLLm6Q_2431 {
            get {
                return ResourceManager.GetString("_BLLm6Q-2431", resourceCulture);
            }
        }

        public static string _BLLmAg_2394 {
            get {
                return ResourceManager.GetString("_BLLmAg-2394", resourceCulture);
            }
        }

        public static string _BLLmBA_2395 {
            get {
                return ResourceManager.GetString("_BLLmBA-2395", resourceCulture);
            }
        }

        public static string _BLLmbg_2420 {
            get {
                return ResourceManager.GetString("_BLLmbg-2420", resourceCulture);
            }
        }

        public static string _BLLmBw_2396 {
            get {
                return ResourceManager.GetString("_BLLmBw-2396", resourceCulture);
            }
        }

        public static string _BLLmbw_2421 {
            get {
                return ResourceManager.GetString("_BLLmbw-2421", resourceCulture);
            }
        }

        public static string _BLLmCQ_2397 {
            get {
                return ResourceManager.GetString("_BLLmCQ-2397", resourceCulture);
            }
        }

        public static string _BLLmCw_2398 {
            get {
                return ResourceManager.GetString("_BLLmCw-2398", resourceCulture);
            }
        }

        public static string _BLLmcw_2422 {
            get {
                return ResourceManager.GetString("_BLLmcw-2422", resourceCulture);
            }
        }

        public static string _BLLmdg_2423 {
            get {
                return ResourceManager.GetString("_BLLmdg-2423", resourceCulture);
            }
        }

        public static string _BLLmDQ_2399 {
            get {
                return ResourceManager.GetString("_BLLmDQ-2399", resourceCulture);
            }
        }

        public static string _BLLmDw_2400 {
            get {
                return ResourceManager.GetString("_BLLmDw-2400", resourceCulture);
            }
        }

        public static string _BLLmEg_2401 {
            get {
                return ResourceManager.GetString("_BLLmEg-2401", resourceCulture);
            }
        }

        public static string _BLLmFg_2402 {
            get {
                return ResourceManager.GetString("_BLLmFg-2402", resourceCulture);
            }
        }

        public static string _BLLmGw_2403 {
            get {
                return ResourceManager.GetString("_BLLmGw-2403", resourceCulture);
            }
        }

        public static string _BLLmHA_2404 {
            get {
                return ResourceManager.GetString("_BLLmHA-2404", resourceCulture);
            }
        }

        public static string _BLLmHw_2405 {
            get {
                return ResourceManager.GetString("_BLLmHw-2405", resourceCulture);
            }
        }

        public static string _BLLmIw_2406 {
            get {
                return ResourceManager.GetString("_BLLmIw-2406", resourceCulture);
            }
        }

        public static string _BLLmJg_2407 {
            get {
                return ResourceManager.GetString("_BLLmJg-2407", resourceCulture);
            }
        }

        public static string _BLLmmw_2424 {
            get {
                return ResourceManager.GetString("_BLLmmw-2424", resourceCulture);
            }
        }

        public static string _BLLmOg_2409 {
            get {
                return ResourceManager.GetString("_BLLmOg-2409", resourceCulture);
            }
        }

        public static string _BLLmOQ_2408 {
            get {
                return ResourceManager.GetString("_BLLmOQ-2408", resourceCulture);
            }
        }

        public static string _BLLmPw_2410 {
            get {
                return ResourceManager.GetString("_BLLmPw-2410", resourceCulture);
            }
        }

        public static string _BLLmRw_2411 {
            get {
                return ResourceManager.GetString("_BLLmRw-2411", resourceCulture);
            }
        }

        public static string _BLLmSA_2412 {
            get {
                return ResourceManager.GetString("_BLLmSA-2412", resourceCulture);
            }
        }

        public static string _BLLmsQ_2425 {
            get {
                return ResourceManager.GetString("_BLLmsQ-2425", resourceCulture);
            }
        }

        public static string _BLLmUg_2413 {
            get {
                return ResourceManager.GetString("_BLLmUg-2413", resourceCulture);
            }
        }

        public static string _BLLmVA_2414 {
            get {
                return ResourceManager.GetString("_BLLmVA-2414", resourceCulture);
            }
        }

        public static string _BLLmWw_2415 {
            get {
                return ResourceManager.GetString("_BLLmWw-2415", resourceCulture);
            }
        }

        public static string _BLLmXw_2416 {
            get {
                return ResourceManager.GetString("_BLLmXw-2416", resourceCulture);
            }
        }

        public static string _BLLmYA_2417 {
            get {
                return ResourceManager.GetString("_BLLmYA-2417", resourceCulture);
            }
        }

        public static string _BLLmyQ_2426 {
            get {
                return ResourceManager.GetString("_BLLmyQ-2426", resourceCulture);
            }
        }

        public static string _BLLmYw_2418 {
            get {
                return ResourceManager.GetString("_BLLmYw-2418", resourceCulture);
            }
        }

        public static string _BLLmzA_2427 {
            get {
                return ResourceManager.GetString("_BLLmzA-2427", resourceCulture);
            }
        }

        public static string _BLLmZg_2419 {
            get {
                return ResourceManager.GetString("_BLLmZg-2419", resourceCulture);
            }
        }

        public static string _BLLn7g_2471 {
            get {
                return ResourceManager.GetString("_BLLn7g-2471", resourceCulture);
            }
        }

        public static string _BLLncg_2441 {
            get {
                return ResourceManager.GetString("_BLLncg-2441", resourceCulture);
            }
        }

        public static string _BLLnIA_2433 {
            get {
                return ResourceManager.GetString("_BLLnIA-2433", resourceCulture);
            }
        }

        public static string _BLLnJw_2434 {
            get {
                return ResourceManager.GetString("_BLLnJw-2434", resourceCulture);
            }
        }

        public static string _BLLnjw_2442 {
            get {
                return ResourceManager.GetString("_BLLnjw-2442", resourceCulture);
            }
        }

        public static string _BLLnlg_2444 {
            get {
                return ResourceManager.GetString("_BLLnlg-2444", resourceCulture);
            }
        }

        public static string _BLLnPA_2435 {
            get {
                return ResourceManager.GetString("_BLLnPA-2435", resourceCulture);
            }
        }

        public static string _BLLnpA_2445 {
            get {
                return ResourceManager.GetString("_BLLnpA-2445", resourceCulture);
            }
        }

        public static string _BLLnpg_2446 {
            get {
                return ResourceManager.GetString("_BLLnpg-2446", resourceCulture);
            }
        }

        public static string _BLLnpg_2447 {
            get {
                return ResourceManager.GetString("_BLLnpg-2447", resourceCulture);
            }
        }

        public static string _BLLnpg_2448 {
            get {
                return ResourceManager.GetString("_BLLnpg-2448", resourceCulture);
            }
        }

        public static string _BLLnpg_2449 {
            get {
                return ResourceManager.GetString("_BLLnpg-2449", resourceCulture);
            }
        }

        public static string _BLLnpg_2450 {
            get {
                return ResourceManager.GetString("_BLLnpg-2450", resourceCulture);
            }
        }

        public static string _BLLnpg_2451 {
            get {
                return ResourceManager.GetString("_BLLnpg-2451", resourceCulture);
            }
        }

        public static string _BLLnpg_2452 {
            get {
                return ResourceManager.GetString("_BLLnpg-2452", resourceCulture);
            }
        }

        public static string _BLLnpg_2453 {
            get {
                return ResourceManager.GetString("_BLLnpg-2453", resourceCulture);
            }
        }

        public static string _BLLnpg_2454 {
            get {
                return ResourceManager.GetString("_BLLnpg-2454", resourceCulture);
            }
        }

        public static string _BLLnpg_2455 {
            get {
                return ResourceManager.GetString("_BLLnpg-2455", resourceCulture);
            }
        }

        public static string _BLLnpg_2456 {
            get {
                return ResourceManager.GetString("_BLLnpg-2456", resourceCulture);
            }
        }

        public static string _BLLnpg_2457 {
            get {
                return ResourceManager.GetString("_BLLnpg-2457", resourceCulture);
            }
        }

        public static string _BLLnpg_2458 {
            get {
                return ResourceManager.GetString("_BLLnpg-2458", resourceCulture);
            }
        }

        public static string _BLLnpg_2459 {
            get {
                return ResourceManager.GetString("_BLLnpg-2459", resourceCulture);
            }
        }

        public static string _BLLnpg_2460 {
            get {
                return ResourceManager.GetString("_BLLnpg-2460", resourceCulture);
            }
        }

        public static string _BLLnpg_2461 {
            get {
                return ResourceManager.GetString("_BLLnpg-2461", resourceCulture);
            }
        }

        public static string _BLLnpg_2462 {
            get {
                return ResourceManager.GetString("_BLLnpg-2462", resourceCulture);
            }
        }

        public static string _BLLnpg_2463 {
            get {
                return ResourceManager.GetString("_BLLnpg-2463", resourceCulture);
            }
        }

        public static string _BLLnpg_2464 {
            get {
                return ResourceManager.GetString("_BLLnpg-2464", resourceCulture);
            }
        }

        public static string _BLLnpg_2465 {
            get {
                return ResourceManager.GetString("_BLLnpg-2465", resourceCulture);
            }
        }

        public static string _BLLnpg_2466 {
            get {
                return ResourceManager.GetString("_BLLnpg-2466", resourceCulture);
            }
        }

        public static string _BLLnQA_2436 {
            get {
                return ResourceManager.GetString("_BLLnQA-2436", resourceCulture);
            }
        }

        public static string _BLLnrw_2467 {
            get {
                return ResourceManager.GetString("_BLLnrw-2467", resourceCulture);
            }
        }

        public static string _BLLnsg_2468 {
            get {
                return ResourceManager.GetString("_BLLnsg-2468", resourceCulture);
            }
        }

        public static string _BLLnTQ_2437 {
            get {
                return ResourceManager.GetString("_BLLnTQ-2437", resourceCulture);
            }
        }

        public static string _BLLnug_2469 {
            get {
                return ResourceManager.GetString("_BLLnug-2469", resourceCulture);
            }
        }

        public static string _BLLnvA_2470 {
            get {
                return ResourceManager.GetString("_BLLnvA-2470", resourceCulture);
            }
        }

        public static string _BLLnVg_2438 {
            get {
                return ResourceManager.GetString("_BLLnVg-2438", resourceCulture);
            }
        }

        public static string _BLLnWw_2439 {
            get {
                return ResourceManager.GetString("_BLLnWw-2439", resourceCulture);
            }
        }

        public static string _BLLnYg_2440 {
            get {
                return ResourceManager.GetString("_BLLnYg-2440", resourceCulture);
            }
        }

        public static string _BLLoaQ_2472 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2472", resourceCulture);
            }
        }

        public static string _BLLoaQ_2473 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2473", resourceCulture);
            }
        }

        public static string _BLLoaQ_2474 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2474", resourceCulture);
            }
        }

        public static string _BLLoaQ_2475 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2475", resourceCulture);
            }
        }

        public static string _BLLoaQ_2476 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2476", resourceCulture);
            }
        }

        public static string _BLLoaQ_2477 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2477", resourceCulture);
            }
        }

        public static string _BLLoaQ_2478 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2478", resourceCulture);
            }
        }

        public static string _BLLoaQ_2479 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2479", resourceCulture);
            }
        }

        public static string _BLLoaQ_2480 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2480", resourceCulture);
            }
        }

        public static string _BLLoaQ_2481 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2481", resourceCulture);
            }
        }

        public static string _BLLoaQ_2482 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2482", resourceCulture);
            }
        }

        public static string _BLLoaQ_2483 {
            get {
                return ResourceManager.GetString("_BLLoaQ-2483", resourceCulture);
            }
        }

        public static string _BLLpBw_2484 {
            get {
                return ResourceManager.GetString("_BLLpBw-2484", resourceCulture);
            }
        }

        public static string _BLLpcQ_2497 {
            get {
                return ResourceManager.GetString("_BLLpcQ-2497", resourceCulture);
            }
        }

        public static string _BLLpdA_2498 {
            get {
                return ResourceManager.GetString("_BLLpdA-2498", resourceCulture);
            }
        }

        public static string _BLLpeA_2499 {
            get {
                return ResourceManager.GetString("_BLLpeA-2499", resourceCulture);
            }
        }

        public static string _BLLpEg_2485 {
            get {
                return ResourceManager.GetString("_BLLpEg-2485", resourceCulture);
            }
        }

        public static string _BLLpig_2500 {
            get {
                return ResourceManager.GetString("_BLLpig-2500", resourceCulture);
            }
        }

        public static string _BLLpjw_2501 {
            get {
                return ResourceManager.GetString("_BLLpjw-2501", resourceCulture);
            }
        }

        public static string _BLLpMQ_2486 {
            get {
                return ResourceManager.GetString("_BLLpMQ-2486", resourceCulture);
            }
        }

        public static string _BLLpmw_2502 {
            get {
                return ResourceManager.GetString("_BLLpmw-2502", resourceCulture);
            }
        }

        public static string _BLLpOg_2488 {
            get {
                return ResourceManager.GetString("_BLLpOg-2488", resourceCulture);
            }
        }

        public static string _BLLpOg_2489 {
            get {
                return ResourceManager.GetString("_BLLpOg-2489", resourceCulture);
            }
        }

        public static string _BLLpOQ_2487 {
            get {
                return ResourceManager.GetString("_BLLpOQ-2487", resourceCulture);
            }
        }

        public static string _BLLpPg_2490 {
            get {
                return ResourceManager.GetString("_BLLpPg-2490", resourceCulture);
            }
        }

        public static string _BLLpQA_2491 {
            get {
                return ResourceManager.GetString("_BLLpQA-2491", resourceCulture);
            }
        }

        public static string _BLLpQg_2492 {
            get {
                return ResourceManager.GetString("_BLLpQg-2492", resourceCulture);
            }
        }

        public static string _BLLpRA_2493 {
            get {
                return ResourceManager.GetString("_BLLpRA-2493", resourceCulture);
            }
        }

        public static string _BLLpuA_2503 {
            get {
                return ResourceManager.GetString("_BLLpuA-2503", resourceCulture);
            }
        }

        public static string _BLLpWA_2494 {
            get {
                return ResourceManager.GetString("_BLLpWA-2494", resourceCulture);
            }
        }

        public static string _BLLpwA_2504 {
            get {
                return ResourceManager.GetString("_BLLpwA-2504", resourceCulture);
            }
        }

        public static string _BLLpwA_2505 {
            get {
                return ResourceManager.GetString("_BLLpwA-2505", resourceCulture);
            }
        }

        public static string _BLLpWg_2495 {
            get {
                return ResourceManager.GetString("_BLLpWg-2495", resourceCulture);
            }
        }

        public static string _BLLpYg_2496 {
            get {
                return ResourceManager.GetString("_BLLpYg-2496", resourceCulture);
            }
        }

        public static string _BLZJAw_2506 {
            get {
                return ResourceManager.GetString("_BLZJAw-2506", resourceCulture);
            }
        }

        public static string _BLZJfA_2513 {
            get {
                return ResourceManager.GetString("_BLZJfA-2513", resourceCulture);
            }
        }

        public static string _BLZJMw_2507 {
            get {
                return ResourceManager.GetString("_BLZJMw-2507", resourceCulture);
            }
        }

        public static string _BLZJNg_2509 {
            get {
                return ResourceManager.GetString("_BLZJNg-2509", resourceCulture);
            }
        }

        public static string _BLZJNQ_2508 {
            get {
                return ResourceManager.GetString("_BLZJNQ-2508", resourceCulture);
            }
        }

        public static string _BLZJRg_2511 {
            get {
                return ResourceManager.GetString("_BLZJRg-2511", resourceCulture);
            }
        }

        public static string _BLZJRQ_2510 {
            get {
                return ResourceManager.GetString("_BLZJRQ-2510", resourceCulture);
            }
        }

        public static string _BLZJRw_2512 {
            get {
                return ResourceManager.GetString("_BLZJRw-2512", resourceCulture);
            }
        }

        public static string _BMHcbA_2521 {
            get {
                return ResourceManager.GetString("_BMHcbA-2521", resourceCulture);
            }
        }

        public static string _BN1psA_2533 {
            get {
                return ResourceManager.GetString("_BN1psA-2533", resourceCulture);
            }
        }

        public static string _BN1pSw_2532 {
            get {
                return ResourceManager.GetString("_BN1pSw-2532", resourceCulture);
            }
        }

        public static string _BN1r5A_2534 {
            get {
                return ResourceManager.GetString("_BN1r5A-2534", resourceCulture);
            }
        }

        public static string _BN521g_2538 {
            get {
                return ResourceManager.GetString("_BN521g-2538", resourceCulture);
            }
        }

        public static string _BN521Q_2537 {
            get {
                return ResourceManager.GetString("_BN521Q-2537", resourceCulture);
            }
        }

        public static string _BN52dw_2536 {
            get {
                return ResourceManager.GetString("_BN52dw-2536", resourceCulture);
            }
        }
    }
}
