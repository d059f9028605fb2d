namespace Alnotor.Warehouse.Com.Design.Multilang {
    public partial class MultiLang {

        public static string _BLIYXw_1834 {
            get {
                return ResourceManager.GetString("_BLIYXw-1834", resourceCulture);
            }
        }
        
        public static string _BLIYxw_1839 {
            get {
                return ResourceManager.GetString("_BLIYxw-1839", resourceCulture);
            }
        }
        
        public static string _BLIYyw_1840 {
            get {
                return ResourceManager.GetString("_BLIYyw-1840", resourceCulture);
            }
        }
        
        public static string _BLIyyw_1882 {
            get {
                return ResourceManager.GetString("_BLIyyw-1882", resourceCulture);
            }
        }
        
        public static string _BLIyzg_1884 {
            get {
                return ResourceManager.GetString("_BLIyzg-1884", resourceCulture);
            }
        }
        
        public static string _BLIyZQ_1875 {
            get {
                return ResourceManager.GetString("_BLIyZQ-1875", resourceCulture);
            }
        }
        
        public static string _BLIyzQ_1883 {
            get {
                return ResourceManager.GetString("_BLIyzQ-1883", resourceCulture);
            }
        }
        
        public static string _BLIz9A_1897 {
            get {
                return ResourceManager.GetString("_BLIz9A-1897", resourceCulture);
            }
        }
        
        public static string _BLIzaw_1886 {
            get {
                return ResourceManager.GetString("_BLIzaw-1886", resourceCulture);
            }
        }
        
        public static string _BLIzbQ_1887 {
            get {
                return ResourceManager.GetString("_BLIzbQ-1887", resourceCulture);
            }
        }
        
        public static string _BLIzbw_1888 {
            get {
                return ResourceManager.GetString("_BLIzbw-1888", resourceCulture);
            }
        }
        
        public static string _BLIzdw_1889 {
            get {
                return ResourceManager.GetString("_BLIzdw-1889", resourceCulture);
            }
        }
        
        public static string _BLIzjQ_1890 {
            get {
                return ResourceManager.GetString("_BLIzjQ-1890", resourceCulture);
            }
        }
        
        public static string _BLIzkQ_1891 {
            get {
                return ResourceManager.GetString("_BLIzkQ-1891", resourceCulture);
            }
        }
        
        public static string _BLIzvQ_1892 {
            get {
                return ResourceManager.GetString("_BLIzvQ-1892", resourceCulture);
            }
        }
        
        public static string _BLIzvw_1893 {
            get {
                return ResourceManager.GetString("_BLIzvw-1893", resourceCulture);
            }
        }
        
        public static string _BLIzwQ_1894 {
            get {
                return ResourceManager.GetString("_BLIzwQ-1894", resourceCulture);
            }
        }
        
        public static string _BLIzyQ_1895 {
            get {
                return ResourceManager.GetString("_BLIzyQ-1895", resourceCulture);
            }
        }
        
        public static string _BLIzzg_1896 {
            get {
                return ResourceManager.GetString("_BLIzzg-1896", resourceCulture);
            }
        }
        
        public static string _BLJa_g_2273 {
            get {
                return ResourceManager.GetString("_BLJa_g-2273", resourceCulture);
            }
        }
        
        public static string _BLJa_Q_2271 {
            get {
                return ResourceManager.GetString("_BLJa-Q-2271", resourceCulture);
            }
        }
        
        public static string _BLJa_Q_2272 {
            get {
                return ResourceManager.GetString("_BLJa_Q-2272", resourceCulture);
            }
        }
        
        public static string _BLJa7A_2269 {
            get {
                return ResourceManager.GetString("_BLJa7A-2269", resourceCulture);
            }
        }
        
        public static string _BLJa8w_2270 {
            get {
                return ResourceManager.GetString("_BLJa8w-2270", resourceCulture);
            }
        }
        
        public static string _BLJaBw_2255 {
            get {
                return ResourceManager.GetString("_BLJaBw-2255", resourceCulture);
            }
        }
        
        public static string _BLJaCg_2256 {
            get {
                return ResourceManager.GetString("_BLJaCg-2256", resourceCulture);
            }
        }
        
        public static string _BLJaDQ_2257 {
            get {
                return ResourceManager.GetString("_BLJaDQ-2257", resourceCulture);
            }
        }
        
        public static string _BLJaFA_2258 {
            get {
                return ResourceManager.GetString("_BLJaFA-2258", resourceCulture);
            }
        }
        
        public static string _BLJaGg_2259 {
            get {
                return ResourceManager.GetString("_BLJaGg-2259", resourceCulture);
            }
        }
        
        public static string _BLJakg_2263 {
            get {
                return ResourceManager.GetString("_BLJakg-2263", resourceCulture);
            }
        }
        
        public static string _BLJaQQ_2260 {
            get {
                return ResourceManager.GetString("_BLJaQQ-2260", resourceCulture);
            }
        }
        
        public static string _BLJaQw_2261 {
            get {
                return ResourceManager.GetString("_BLJaQw-2261", resourceCulture);
            }
        }
        
        public static string _BLJarQ_2264 {
            get {
                return ResourceManager.GetString("_BLJarQ-2264", resourceCulture);
            }
        }
        
        public static string _BLJasQ_2265 {
            get {
                return ResourceManager.GetString("_BLJasQ-2265", resourceCulture);
            }
        }
        
        public static string _BLJatg_2266 {
            get {
                return ResourceManager.GetString("_BLJatg-2266", resourceCulture);
            }
        }
        
        public static string _BLJaTQ_2262 {
            get {
                return ResourceManager.GetString("_BLJaTQ-2262", resourceCulture);
            }
        }
        
        public static string _BLJauA_2267 {
            get {
                return ResourceManager.GetString("_BLJauA-2267", resourceCulture);
            }
        }
        
        public static string _BLJayg_2268 {
            get {
                return ResourceManager.GetString("_BLJayg-2268", resourceCulture);
            }
        }
        
        public static string _BLJb0w_2283 {
            get {
                return ResourceManager.GetString("_BLJb0w-2283", resourceCulture);
            }
        }
        
        public static string _BLJb1Q_2284 {
            get {
                return ResourceManager.GetString("_BLJb1Q-2284", resourceCulture);
            }
        }
        
        public static string _BLJb5A_2285 {
            get {
                return ResourceManager.GetString("_BLJb5A-2285", resourceCulture);
            }
        }
        
        public static string _BLJb5Q_2286 {
            get {
                return ResourceManager.GetString("_BLJb5Q-2286", resourceCulture);
            }
        }
        
        public static string _BLJb5w_2287 {
            get {
                return ResourceManager.GetString("_BLJb5w-2287", resourceCulture);
            }
        }
        
        public static string _BLJbHg_2274 {
            get {
                return ResourceManager.GetString("_BLJbHg-2274", resourceCulture);
            }
        }
        
        public static string _BLJbiQ_2276 {
            get {
                return ResourceManager.GetString("_BLJbiQ-2276", resourceCulture);
            }
        }
        
        public static string _BLJBMg_2080 {
            get {
                return ResourceManager.GetString("_BLJBMg-2080", resourceCulture);
            }
        }
        
        public static string _BLJbOA_2275 {
            get {
                return ResourceManager.GetString("_BLJbOA-2275", resourceCulture);
            }
        }
        
        public static string _BLJbrQ_2277 {
            get {
                return ResourceManager.GetString("_BLJbrQ-2277", resourceCulture);
            }
        }
        
        public static string _BLJbsg_2278 {
            get {
                return ResourceManager.GetString("_BLJbsg-2278", resourceCulture);
            }
        }
        
        public static string _BLJbtA_2279 {
            get {
                return ResourceManager.GetString("_BLJbtA-2279", resourceCulture);
            }
        }
        
        public static string _BLJbtA_2280 {
            get {
                return ResourceManager.GetString("_BLJbtA-2280", resourceCulture);
            }
        }
        
        public static string _BLJbww_2281 {
            get {
                return ResourceManager.GetString("_BLJbww-2281", resourceCulture);
            }
        }
        
        public static string _BLJbxQ_2282 {
            get {
                return ResourceManager.GetString("_BLJbxQ-2282", resourceCulture);
            }
        }
        
        public static string _BLJC5Q_2081 {
            get {
                return ResourceManager.GetString("_BLJC5Q-2081", resourceCulture);
            }
        }
        
        public static string _BLJc8A_2316 {
            get {
                return ResourceManager.GetString("_BLJc8A-2316", resourceCulture);
            }
        }
        
        public static string _BLJcAg_2288 {
            get {
                return ResourceManager.GetString("_BLJcAg-2288", resourceCulture);
            }
        }
        
        public static string _BLJcAg_2289 {
            get {
                return ResourceManager.GetString("_BLJcAg-2289", resourceCulture);
            }
        }
        
        public static string _BLJcAg_2290 {
            get {
                return ResourceManager.GetString("_BLJcAg-2290", resourceCulture);
            }
        }
        
        public static string _BLJcAg_2291 {
            get {
                return ResourceManager.GetString("_BLJcAg-2291", resourceCulture);
            }
        }
        
        public static string _BLJcAg_2292 {
            get {
                return ResourceManager.GetString("_BLJcAg-2292", resourceCulture);
            }
        }
        
        public static string _BLJcAg_2293 {
            get {
                return ResourceManager.GetString("_BLJcAg-2293", resourceCulture);
            }
        }
        
        public static string _BLJcAg_2294 {
            get {
                return ResourceManager.GetString("_BLJcAg-2294", resourceCulture);
            }
        }
        
        public static string _BLJcAg_2295 {
            get {
                return ResourceManager.GetString("_BLJcAg-2295", resourceCulture);
            }
        }
        
        public static string _BLJcag_2308 {
            get {
                return ResourceManager.GetString("_BLJcag-2308", resourceCulture);
            }
        }
        
        public static string _BLJcDQ_2296 {
            get {
                return ResourceManager.GetString("_BLJcDQ-2296", resourceCulture);
            }
        }
        
        public static string _BLJcDw_2297 {
            get {
                return ResourceManager.GetString("_BLJcDw-2297", resourceCulture);
            }
        }
        
        public static string _BLJcDw_2298 {
            get {
                return ResourceManager.GetString("_BLJcDw-2298", resourceCulture);
            }
        }
        
        public static string _BLJcfw_2309 {
            get {
                return ResourceManager.GetString("_BLJcfw-2309", resourceCulture);
            }
        }
        
        public static string _BLJcfw_2310 {
            get {
                return ResourceManager.GetString("_BLJcfw-2310", resourceCulture);
            }
        }
        
        public static string _BLJcfw_2311 {
            get {
                return ResourceManager.GetString("_BLJcfw-2311", resourceCulture);
            }
        }
        
        public static string _BLJcHA_2299 {
            get {
                return ResourceManager.GetString("_BLJcHA-2299", resourceCulture);
            }
        }
        
        public static string _BLJcIQ_2300 {
            get {
                return ResourceManager.GetString("_BLJcIQ-2300", resourceCulture);
            }
        }
        
        public static string _BLJcLA_2301 {
            get {
                return ResourceManager.GetString("_BLJcLA-2301", resourceCulture);
            }
        }
        
        public static string _BLJcLg_2302 {
            get {
                return ResourceManager.GetString("_BLJcLg-2302", resourceCulture);
            }
        }
        
        public static string _BLJcOA_2303 {
            get {
                return ResourceManager.GetString("_BLJcOA-2303", resourceCulture);
            }
        }
        
        public static string _BLJcpA_2312 {
            get {
                return ResourceManager.GetString("_BLJcpA-2312", resourceCulture);
            }
        }
        
        public static string _BLJcpg_2313 {
            get {
                return ResourceManager.GetString("_BLJcpg-2313", resourceCulture);
            }
        }
        
        public static string _BLJcpw_2314 {
            get {
                return ResourceManager.GetString("_BLJcpw-2314", resourceCulture);
            }
        }
        
        public static string _BLJcqA_2315 {
            get {
                return ResourceManager.GetString("_BLJcqA-2315", resourceCulture);
            }
        }
        
        public static string _BLJcTA_2304 {
            get {
                return ResourceManager.GetString("_BLJcTA-2304", resourceCulture);
            }
        }
        
        public static string _BLJcWg_2305 {
            get {
                return ResourceManager.GetString("_BLJcWg-2305", resourceCulture);
            }
        }
        
        public static string _BLJcXA_2306 {
            get {
                return ResourceManager.GetString("_BLJcXA-2306", resourceCulture);
            }
        }
        
        public static string _BLJcZg_2307 {
            get {
                return ResourceManager.GetString("_BLJcZg-2307", resourceCulture);
            }
        }
        
        public static string _BLJd_w_2350 {
            get {
                return ResourceManager.GetString("_BLJd_w-2350", resourceCulture);
            }
        }
        
        public static string _BLJd2Q_2345 {
            get {
                return ResourceManager.GetString("_BLJd2Q-2345", resourceCulture);
            }
        }
        
        public static string _BLJd3Q_2346 {
            get {
                return ResourceManager.GetString("_BLJd3Q-2346", resourceCulture);
            }
        }
        
        public static string _BLJd7A_2347 {
            get {
                return ResourceManager.GetString("_BLJd7A-2347", resourceCulture);
            }
        }
        
        public static string _BLJd8A_2348 {
            get {
                return ResourceManager.GetString("_BLJd8A-2348", resourceCulture);
            }
        }
        
        public static string _BLJdAg_2317 {
            get {
                return ResourceManager.GetString("_BLJdAg-2317", resourceCulture);
            }
        }
        
        public static string _BLJDAw_2082 {
            get {
                return ResourceManager.GetString("_BLJDAw-2082", resourceCulture);
            }
        }
        
        public static string _BLJdBg_2320 {
            get {
                return ResourceManager.GetString("_BLJdBg-2320", resourceCulture);
            }
        }
        
        public static string _BLJdBQ_2318 {
            get {
                return ResourceManager.GetString("_BLJdBQ-2318", resourceCulture);
            }
        }
        
        public static string _BLJdBQ_2319 {
            get {
                return ResourceManager.GetString("_BLJdBQ-2319", resourceCulture);
            }
        }
        
        public static string _BLJdcg_2328 {
            get {
                return ResourceManager.GetString("_BLJdcg-2328", resourceCulture);
            }
        }
        
        public static string _BLJdcw_2329 {
            get {
                return ResourceManager.GetString("_BLJdcw-2329", resourceCulture);
            }
        }
        
        public static string _BLJdcw_2330 {
            get {
                return ResourceManager.GetString("_BLJdcw-2330", resourceCulture);
            }
        }
        
        public static string _BLJddQ_2331 {
            get {
                return ResourceManager.GetString("_BLJddQ-2331", resourceCulture);
            }
        }
        
        public static string _BLJdEA_2321 {
            get {
                return ResourceManager.GetString("_BLJdEA-2321", resourceCulture);
            }
        }
        
        public static string _BLJdGA_2322 {
            get {
                return ResourceManager.GetString("_BLJdGA-2322", resourceCulture);
            }
        }
        
        public static string _BLJdgA_2332 {
            get {
                return ResourceManager.GetString("_BLJdgA-2332", resourceCulture);
            }
        }
        
        public static string _BLJdgg_2333 {
            get {
                return ResourceManager.GetString("_BLJdgg-2333", resourceCulture);
            }
        }
        
        public static string _BLJdhA_2334 {
            get {
                return ResourceManager.GetString("_BLJdhA-2334", resourceCulture);
            }
        }
        
        public static string _BLJdHg_2323 {
            get {
                return ResourceManager.GetString("_BLJdHg-2323", resourceCulture);
            }
        }
        
        public static string _BLJdhw_2335 {
            get {
                return ResourceManager.GetString("_BLJdhw-2335", resourceCulture);
            }
        }
        
        public static string _BLJdJw_2324 {
            get {
                return ResourceManager.GetString("_BLJdJw-2324", resourceCulture);
            }
        }
        
        public static string _BLJdMA_2325 {
            get {
                return ResourceManager.GetString("_BLJdMA-2325", resourceCulture);
            }
        }
        
        public static string _BLJDMQ_2083 {
            get {
                return ResourceManager.GetString("_BLJDMQ-2083", resourceCulture);
            }
        }
        
        public static string _BLJdnw_2336 {
            get {
                return ResourceManager.GetString("_BLJdnw-2336", resourceCulture);
            }
        }
        
        public static string _BLJdoA_2337 {
            get {
                return ResourceManager.GetString("_BLJdoA-2337", resourceCulture);
            }
        }
        
        public static string _BLJdsA_2338 {
            get {
                return ResourceManager.GetString("_BLJdsA-2338", resourceCulture);
            }
        }
        
        public static string _BLJdSQ_2326 {
            get {
                return ResourceManager.GetString("_BLJdSQ-2326", resourceCulture);
            }
        }
        
        public static string _BLJduw_2339 {
            get {
                return ResourceManager.GetString("_BLJduw-2339", resourceCulture);
            }
        }
        
        public static string _BLJdvg_2340 {
            get {
                return ResourceManager.GetString("_BLJdvg-2340", resourceCulture);
            }
        }
        
        public static string _BLJdwg_2341 {
            get {
                return ResourceManager.GetString("_BLJdwg-2341", resourceCulture);
            }
        }
        
        public static string _BLJdxA_2342 {
            get {
                return ResourceManager.GetString("_BLJdxA-2342", resourceCulture);
            }
        }
        
        public static string _BLJdxQ_2343 {
            get {
                return ResourceManager.GetString("_BLJdxQ-2343", resourceCulture);
            }
        }
        
        public static string _BLJdXw_2327 {
            get {
                return ResourceManager.GetString("_BLJdXw-2327", resourceCulture);
            }
        }
        
        public static string _BLJdzQ_2344 {
            get {
                return ResourceManager.GetString("_BLJdzQ-2344", resourceCulture);
            }
        }
        
        public static string _BLJe_w_2377 {
            get {
                return ResourceManager.GetString("_BLJe_w-2377", resourceCulture);
            }
        }
        
        public static string _BLJe_w_2378 {
            get {
                return ResourceManager.GetString("_BLJe_w-2378", resourceCulture);
            }
        }
        
        public static string _BLJe2A_2371 {
            get {
                return ResourceManager.GetString("_BLJe2A-2371", resourceCulture);
            }
        }
        
        public static string _BLJe2w_2372 {
            get {
                return ResourceManager.GetString("_BLJe2w-2372", resourceCulture);
            }
        }
        
        public static string _BLJe4A_2373 {
            get {
                return ResourceManager.GetString("_BLJe4A-2373", resourceCulture);
            }
        }
        
        public static string _BLJE4Q_2085 {
            get {
                return ResourceManager.GetString("_BLJE4Q-2085", resourceCulture);
            }
        }
        
        public static string _BLJE5A_2086 {
            get {
                return ResourceManager.GetString("_BLJE5A-2086", resourceCulture);
            }
        }
        
        public static string _BLJe6g_2374 {
            get {
                return ResourceManager.GetString("_BLJe6g-2374", resourceCulture);
            }
        }
        
        public static string _BLJe7A_2375 {
            get {
                return ResourceManager.GetString("_BLJe7A-2375", resourceCulture);
            }
        }
        
        public static string _BLJE7g_2088 {
            get {
                return ResourceManager.GetString("_BLJE7g-2088", resourceCulture);
            }
        }
        
        public static string _BLJe7g_2376 {
            get {
                return ResourceManager.GetString("_BLJe7g-2376", resourceCulture);
            }
        }
        
        public static string _BLJE8w_2089 {
            get {
                return ResourceManager.GetString("_BLJE8w-2089", resourceCulture);
            }
        }
        
        public static string _BLJEAg_2084 {
            get {
                return ResourceManager.GetString("_BLJEAg-2084", resourceCulture);
            }
        }
        
        public static string _BLJeCQ_2351 {
            get {
                return ResourceManager.GetString("_BLJeCQ-2351", resourceCulture);
            }
        }
        
        public static string _BLJeeA_2364 {
            get {
                return ResourceManager.GetString("_BLJeeA-2364", resourceCulture);
            }
        }
        
        public static string _BLJeFw_2352 {
            get {
                return ResourceManager.GetString("_BLJeFw-2352", resourceCulture);
            }
        }
        
        public static string _BLJefw_2365 {
            get {
                return ResourceManager.GetString("_BLJefw-2365", resourceCulture);
            }
        }
        
        public static string _BLJeHA_2353 {
            get {
                return ResourceManager.GetString("_BLJeHA-2353", resourceCulture);
            }
        }
        
        public static string _BLJeIQ_2354 {
            get {
                return ResourceManager.GetString("_BLJeIQ-2354", resourceCulture);
            }
        }
        
        public static string _BLJeIw_2355 {
            get {
                return ResourceManager.GetString("_BLJeIw-2355", resourceCulture);
            }
        }
        
        public static string _BLJeJA_2356 {
            get {
                return ResourceManager.GetString("_BLJeJA-2356", resourceCulture);
            }
        }
        
        public static string _BLJemg_2366 {
            get {
                return ResourceManager.GetString("_BLJemg-2366", resourceCulture);
            }
        }
        
        public static string _BLJeNw_2357 {
            get {
                return ResourceManager.GetString("_BLJeNw-2357", resourceCulture);
            }
        }
        
        public static string _BLJeOw_2358 {
            get {
                return ResourceManager.GetString("_BLJeOw-2358", resourceCulture);
            }
        }
        
        public static string _BLJepg_2367 {
            get {
                return ResourceManager.GetString("_BLJepg-2367", resourceCulture);
            }
        }
        
        public static string _BLJepg_2368 {
            get {
                return ResourceManager.GetString("_BLJepg-2368", resourceCulture);
            }
        }
        
        public static string _BLJeRQ_2359 {
            get {
                return ResourceManager.GetString("_BLJeRQ-2359", resourceCulture);
            }
        }
        
        public static string _BLJeTQ_2360 {
            get {
                return ResourceManager.GetString("_BLJeTQ-2360", resourceCulture);
            }
        }
        
        public static string _BLJeUg_2361 {
            get {
                return ResourceManager.GetString("_BLJeUg-2361", resourceCulture);
            }
        }
        
        public static string _BLJeVQ_2362 {
            get {
                return ResourceManager.GetString("_BLJeVQ-2362", resourceCulture);
            }
        }
        
        public static string _BLJexg_2369 {
            get {
                return ResourceManager.GetString("_BLJexg-2369", resourceCulture);
            }
        }
        
        public static string _BLJeYA_2363 {
            get {
                return ResourceManager.GetString("_BLJeYA-2363", resourceCulture);
            }
        }
        
        public static string _BLJeyQ_2370 {
            get {
                return ResourceManager.GetString("_BLJeyQ-2370", resourceCulture);
            }
        }
        
        public static string _BLJf_A_2392 {
            get {
                return ResourceManager.GetString("_BLJf_A-2392", resourceCulture);
            }
        }
        
        public static string _BLJf0g_2386 {
            get {
                return ResourceManager.GetString("_BLJf0g-2386", resourceCulture);
            }
        }
        
        public static string _BLJf4Q_2387 {
            get {
                return ResourceManager.GetString("_BLJf4Q-2387", resourceCulture);
            }
        }
        
        public static string _BLJf5Q_2388 {
            get {
                return ResourceManager.GetString("_BLJf5Q-2388", resourceCulture);
            }
        }
        
        public static string _BLJf7g_2389 {
            get {
                return ResourceManager.GetString("_BLJf7g-2389", resourceCulture);
            }
        }
        
        public static string _BLJf8A_2390 {
            get {
                return ResourceManager.GetString("_BLJf8A-2390", resourceCulture);
            }
        }
        
        public static string _BLJfeA_2381 {
            get {
                return ResourceManager.GetString("_BLJfeA-2381", resourceCulture);
            }
        }
        
        public static string _BLJfqA_2382 {
            get {
                return ResourceManager.GetString("_BLJfqA-2382", resourceCulture);
            }
        }
        
        public static string _BLJfsA_2383 {
            get {
                return ResourceManager.GetString("_BLJfsA-2383", resourceCulture);
            }
        }
        
        public static string _BLJfXg_2380 {
            get {
                return ResourceManager.GetString("_BLJfXg-2380", resourceCulture);
            }
        }
        
        public static string _BLJfyQ_2384 {
            get {
                return ResourceManager.GetString("_BLJfyQ-2384", resourceCulture);
            }
        }
        
        public static string _BLJfzQ_2385 {
            get {
                return ResourceManager.GetString("_BLJfzQ-2385", resourceCulture);
            }
        }
        
        public static string _BLJG0g_2106 {
            get {
                return ResourceManager.GetString("_BLJG0g-2106", resourceCulture);
            }
        }
        
        public static string _BLJG0w_2107 {
            get {
                return ResourceManager.GetString("_BLJG0w-2107", resourceCulture);
            }
        }
        
        public static string _BLJG1A_2108 {
            get {
                return ResourceManager.GetString("_BLJG1A-2108", resourceCulture);
            }
        }
        
        public static string _BLJG1g_2110 {
            get {
                return ResourceManager.GetString("_BLJG1g-2110", resourceCulture);
            }
        }
        
        public static string _BLJG1Q_2109 {
            get {
                return ResourceManager.GetString("_BLJG1Q-2109", resourceCulture);
            }
        }
        
        public static string _BLJGiQ_2090 {
            get {
                return ResourceManager.GetString("_BLJGiQ-2090", resourceCulture);
            }
        }
        
        public static string _BLJGmA_2091 {
            get {
                return ResourceManager.GetString("_BLJGmA-2091", resourceCulture);
            }
        }
        
        public static string _BLJGqA_2092 {
            get {
                return ResourceManager.GetString("_BLJGqA-2092", resourceCulture);
            }
        }
        
        public static string _BLJGqg_2093 {
            get {
                return ResourceManager.GetString("_BLJGqg-2093", resourceCulture);
            }
        }
        
        public static string _BLJGqw_2094 {
            get {
                return ResourceManager.GetString("_BLJGqw-2094", resourceCulture);
            }
        }
        
        public static string _BLJGrQ_2095 {
            get {
                return ResourceManager.GetString("_BLJGrQ-2095", resourceCulture);
            }
        }
        
        public static string _BLJGsA_2096 {
            get {
                return ResourceManager.GetString("_BLJGsA-2096", resourceCulture);
            }
        }
        
        public static string _BLJGsg_2098 {
            get {
                return ResourceManager.GetString("_BLJGsg-2098", resourceCulture);
            }
        }
        
        public static string _BLJGsw_2099 {
            get {
                return ResourceManager.GetString("_BLJGsw-2099", resourceCulture);
            }
        }
        
        public static string _BLJGtg_2100 {
            get {
                return ResourceManager.GetString("_BLJGtg-2100", resourceCulture);
            }
        }
        
        public static string _BLJGtw_2101 {
            get {
                return ResourceManager.GetString("_BLJGtw-2101", resourceCulture);
            }
        }
        
        public static string _BLJGyg_2102 {
            get {
                return ResourceManager.GetString("_BLJGyg-2102", resourceCulture);
            }
        }
        
        public static string _BLJGyw_2103 {
            get {
                return ResourceManager.GetString("_BLJGyw-2103", resourceCulture);
            }
        }
        
        public static string _BLJGzA_2104 {
            get {
                return ResourceManager.GetString("_BLJGzA-2104", resourceCulture);
            }
        }
        
        public static string _BLJGzw_2105 {
            get {
                return ResourceManager.GetString("_BLJGzw-2105", resourceCulture);
            }
        }
        
        public static string _BLJH9Q_2139 {
            get {
                return ResourceManager.GetString("_BLJH9Q-2139", resourceCulture);
            }
        }
        
        public static string _BLJHAg_2111 {
            get {
                return ResourceManager.GetString("_BLJHAg-2111", resourceCulture);
            }
        }
        
        public static string _BLJHCA_2112 {
            get {
                return ResourceManager.GetString("_BLJHCA-2112", resourceCulture);
            }
        }
        
        public static string _BLJHCw_2113 {
            get {
                return ResourceManager.GetString("_BLJHCw-2113", resourceCulture);
            }
        }
        
        public static string _BLJHDg_2114 {
            get {
                return ResourceManager.GetString("_BLJHDg-2114", resourceCulture);
            }
        }
        
        public static string _BLJHEw_2115 {
            get {
                return ResourceManager.GetString("_BLJHEw-2115", resourceCulture);
            }
        }
        
        public static string _BLJHEw_2116 {
            get {
                return ResourceManager.GetString("_BLJHEw-2116", resourceCulture);
            }
        }
        
        public static string _BLJHkA_2128 {
            get {
                return ResourceManager.GetString("_BLJHkA-2128", resourceCulture);
            }
        }
        
        public static string _BLJHkg_2129 {
            get {
                return ResourceManager.GetString("_BLJHkg-2129", resourceCulture);
            }
        }
        
        public static string _BLJHlg_2131 {
            get {
                return ResourceManager.GetString("_BLJHlg-2131", resourceCulture);
            }
        }
        
        public static string _BLJHlQ_2130 {
            get {
                return ResourceManager.GetString("_BLJHlQ-2130", resourceCulture);
            }
        }
        
        public static string _BLJHmA_2132 {
            get {
                return ResourceManager.GetString("_BLJHmA-2132", resourceCulture);
            }
        }
        
        public static string _BLJHmQ_2133 {
            get {
                return ResourceManager.GetString("_BLJHmQ-2133", resourceCulture);
            }
        }
        
        public static string _BLJHNg_2118 {
            get {
                return ResourceManager.GetString("_BLJHNg-2118", resourceCulture);
            }
        }
        
        public static string _BLJHNQ_2117 {
            get {
                return ResourceManager.GetString("_BLJHNQ-2117", resourceCulture);
            }
        }
        
        public static string _BLJHOg_2119 {
            get {
                return ResourceManager.GetString("_BLJHOg-2119", resourceCulture);
            }
        }
        
        public static string _BLJHOw_2120 {
            get {
                return ResourceManager.GetString("_BLJHOw-2120", resourceCulture);
            }
        }
        
        public static string _BLJHPw_2121 {
            get {
                return ResourceManager.GetString("_BLJHPw-2121", resourceCulture);
            }
        }
        
        public static string _BLJHQQ_2122 {
            get {
                return ResourceManager.GetString("_BLJHQQ-2122", resourceCulture);
            }
        }
        
        public static string _BLJHQw_2123 {
            get {
                return ResourceManager.GetString("_BLJHQw-2123", resourceCulture);
            }
        }
        
        public static string _BLJHRg_2125 {
            get {
                return ResourceManager.GetString("_BLJHRg-2125", resourceCulture);
            }
        }
        
        public static string _BLJHRQ_2124 {
            get {
                return ResourceManager.GetString("_BLJHRQ-2124", resourceCulture);
            }
        }
        
        public static string _BLJHRw_2126 {
            get {
                return ResourceManager.GetString("_BLJHRw-2126", resourceCulture);
            }
        }
        
        public static string _BLJHSw_2127 {
            get {
                return ResourceManager.GetString("_BLJHSw-2127", resourceCulture);
            }
        }
        
        public static string _BLJHxA_2134 {
            get {
                return ResourceManager.GetString("_BLJHxA-2134", resourceCulture);
            }
        }
        
        public static string _BLJHyw_2135 {
            get {
                return ResourceManager.GetString("_BLJHyw-2135", resourceCulture);
            }
        }
        
        public static string _BLJHzg_2137 {
            get {
                return ResourceManager.GetString("_BLJHzg-2137", resourceCulture);
            }
        }
        
        public static string _BLJHzQ_2136 {
            get {
                return ResourceManager.GetString("_BLJHzQ-2136", resourceCulture);
            }
        }
        
        public static string _BLJIGg_2140 {
            get {
                return ResourceManager.GetString("_BLJIGg-2140", resourceCulture);
            }
        }
        
        public static string _BLJIHA_2141 {
            get {
                return ResourceManager.GetString("_BLJIHA-2141", resourceCulture);
            }
        }
        
        public static string _BLJIHg_2142 {
            get {
                return ResourceManager.GetString("_BLJIHg-2142", resourceCulture);
            }
        }
        
        public static string _BLJKLQ_2144 {
            get {
                return ResourceManager.GetString("_BLJKLQ-2144", resourceCulture);
            }
        }
        
        public static string _BLJLVA_2145 {
            get {
                return ResourceManager.GetString("_BLJLVA-2145", resourceCulture);
            }
        }
        
        public static string _BLJQiA_2147 {
            get {
                return ResourceManager.GetString("_BLJQiA-2147", resourceCulture);
            }
        }
        
        public static string _BLJQiQ_2148 {
            get {
                return ResourceManager.GetString("_BLJQiQ-2148", resourceCulture);
            }
        }
        
        public static string _BLJQJQ_2146 {
            get {
                return ResourceManager.GetString("_BLJQJQ-2146", resourceCulture);
            }
        }
        
        public static string _BLJRFw_2149 {
            get {
                return ResourceManager.GetString("_BLJRFw-2149", resourceCulture);
            }
        }
        
        public static string _BLJRgQ_2150 {
            get {
                return ResourceManager.GetString("_BLJRgQ-2150", resourceCulture);
            }
        }
    }
}
