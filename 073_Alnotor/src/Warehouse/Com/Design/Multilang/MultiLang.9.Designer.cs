namespace Alnotor.Warehouse.Com.Design.Multilang {
    /// <summary>
    ///   A strongly-typed resource class for looking up localized strings, etc.
    /// </summary>
    public partial class MultiLang {
        
        public static string _BN53TQ_2539 {
            get {
                return ResourceManager.GetString("_BN53TQ-2539", resourceCulture);
            }
        }
        
        public static string _BN54_A_2543 {
            get {
                return ResourceManager.GetString("_BN54_A-2543", resourceCulture);
            }
        }
        
        public static string _BN54_g_2542 {
            get {
                return ResourceManager.GetString("_BN54-g-2542", resourceCulture);
            }
        }
        
        public static string _BN54cQ_2541 {
            get {
                return ResourceManager.GetString("_BN54cQ-2541", resourceCulture);
            }
        }
        
        public static string _BN54Kw_2540 {
            get {
                return ResourceManager.GetString("_BN54Kw-2540", resourceCulture);
            }
        }
        
        public static string _BN55_g_2552 {
            get {
                return ResourceManager.GetString("_BN55-g-2552", resourceCulture);
            }
        }
        
        public static string _BN55fA_2546 {
            get {
                return ResourceManager.GetString("_BN55fA-2546", resourceCulture);
            }
        }
        
        public static string _BN55og_2547 {
            get {
                return ResourceManager.GetString("_BN55og-2547", resourceCulture);
            }
        }
        
        public static string _BN55pA_2548 {
            get {
                return ResourceManager.GetString("_BN55pA-2548", resourceCulture);
            }
        }
        
        public static string _BN55Wg_2544 {
            get {
                return ResourceManager.GetString("_BN55Wg-2544", resourceCulture);
            }
        }
        
        public static string _BN55Ww_2545 {
            get {
                return ResourceManager.GetString("_BN55Ww-2545", resourceCulture);
            }
        }
        
        public static string _BN55yg_2549 {
            get {
                return ResourceManager.GetString("_BN55yg-2549", resourceCulture);
            }
        }
        
        public static string _BN55zA_2550 {
            get {
                return ResourceManager.GetString("_BN55zA-2550", resourceCulture);
            }
        }
        
        public static string _BN55zg_2551 {
            get {
                return ResourceManager.GetString("_BN55zg-2551", resourceCulture);
            }
        }
        
        public static string _BN56fg_2553 {
            get {
                return ResourceManager.GetString("_BN56fg-2553", resourceCulture);
            }
        }
        
        public static string _BN56lA_2554 {
            get {
                return ResourceManager.GetString("_BN56lA-2554", resourceCulture);
            }
        }
        
        public static string _BN56pA_2555 {
            get {
                return ResourceManager.GetString("_BN56pA-2555", resourceCulture);
            }
        }
        
        public static string _BNf_ag_2523 {
            get {
                return ResourceManager.GetString("_BNf-ag-2523", resourceCulture);
            }
        }
        
        public static string _BNgbpQ_2525 {
            get {
                return ResourceManager.GetString("_BNgbpQ-2525", resourceCulture);
            }
        }
        
        public static string _BNgcJA_2526 {
            get {
                return ResourceManager.GetString("_BNgcJA-2526", resourceCulture);
            }
        }
        
        public static string _BNgcPg_2527 {
            get {
                return ResourceManager.GetString("_BNgcPg-2527", resourceCulture);
            }
        }
        
        public static string _BNgedw_2528 {
            get {
                return ResourceManager.GetString("_BNgedw-2528", resourceCulture);
            }
        }
        
        public static string _BNggoA_2529 {
            get {
                return ResourceManager.GetString("_BNggoA-2529", resourceCulture);
            }
        }
        
        public static string _BNggoQ_2530 {
            get {
                return ResourceManager.GetString("_BNggoQ-2530", resourceCulture);
            }
        }
        
        public static string _BNghAQ_2531 {
            get {
                return ResourceManager.GetString("_BNghAQ-2531", resourceCulture);
            }
        }
        
        public static string _BNgikA_2532 {
            get {
                return ResourceManager.GetString("_BNgikA-2532", resourceCulture);
            }
        }
        
        public static string _BNgZww_2524 {
            get {
                return ResourceManager.GetString("_BNgZww-2524", resourceCulture);
            }
        }
        
        public static string _BNLKdg_2522 {
            get {
                return ResourceManager.GetString("_BNLKdg-2522", resourceCulture);
            }
        }
        
        public static string _BNLKdg_2523 {
            get {
                return ResourceManager.GetString("_BNLKdg-2523", resourceCulture);
            }
        }
        
        public static string _BT2MBA_2582 {
            get {
                return ResourceManager.GetString("_BT2MBA-2582", resourceCulture);
            }
        }
        
        public static string _BT3AzA_2584 {
            get {
                return ResourceManager.GetString("_BT3AzA-2584", resourceCulture);
            }
        }
        
        public static string _BT3BTw_2585 {
            get {
                return ResourceManager.GetString("_BT3BTw-2585", resourceCulture);
            }
        }
        
        public static string _BT3C2g_2587 {
            get {
                return ResourceManager.GetString("_BT3C2g-2587", resourceCulture);
            }
        }
        
        public static string _BT3C8w_2588 {
            get {
                return ResourceManager.GetString("_BT3C8w-2588", resourceCulture);
            }
        }
        
        public static string _BT3CnA_2586 {
            get {
                return ResourceManager.GetString("_BT3CnA-2586", resourceCulture);
            }
        }
        
        public static string _BTrsmQ_2574 {
            get {
                return ResourceManager.GetString("_BTrsmQ-2574", resourceCulture);
            }
        }
        
        public static string _BTrsvA_2575 {
            get {
                return ResourceManager.GetString("_BTrsvA-2575", resourceCulture);
            }
        }
        
        public static string _BTrtcg_2579 {
            get {
                return ResourceManager.GetString("_BTrtcg-2579", resourceCulture);
            }
        }
        
        public static string _BTrtiQ_2580 {
            get {
                return ResourceManager.GetString("_BTrtiQ-2580", resourceCulture);
            }
        }
        
        public static string _BTrtLw_2576 {
            get {
                return ResourceManager.GetString("_BTrtLw-2576", resourceCulture);
            }
        }
        
        public static string _BTrtQg_2577 {
            get {
                return ResourceManager.GetString("_BTrtQg-2577", resourceCulture);
            }
        }
        
        public static string _BTrtVg_2578 {
            get {
                return ResourceManager.GetString("_BTrtVg-2578", resourceCulture);
            }
        }
        
        public static string _BTrW_A_2564 {
            get {
                return ResourceManager.GetString("_BTrW_A-2564", resourceCulture);
            }
        }
        
        public static string _BTrW_A_2565 {
            get {
                return ResourceManager.GetString("_BTrW_A-2565", resourceCulture);
            }
        }
        
        public static string _BTrW_A_2566 {
            get {
                return ResourceManager.GetString("_BTrW_A-2566", resourceCulture);
            }
        }
        
        public static string _BTrW_A_2567 {
            get {
                return ResourceManager.GetString("_BTrW_A-2567", resourceCulture);
            }
        }
        
        public static string _BTrW_A_2568 {
            get {
                return ResourceManager.GetString("_BTrW_A-2568", resourceCulture);
            }
        }
        
        public static string _BTrW_A_2569 {
            get {
                return ResourceManager.GetString("_BTrW_A-2569", resourceCulture);
            }
        }
        
        public static string _BTrW_A_2570 {
            get {
                return ResourceManager.GetString("_BTrW_A-2570", resourceCulture);
            }
        }
        
        public static string _BTrW_A_2571 {
            get {
                return ResourceManager.GetString("_BTrW_A-2571", resourceCulture);
            }
        }
        
        public static string _BTrW_A_2572 {
            get {
                return ResourceManager.GetString("_BTrW_A-2572", resourceCulture);
            }
        }
        
        public static string _BTrWXA_2556 {
            get {
                return ResourceManager.GetString("_BTrWXA-2556", resourceCulture);
            }
        }
        
        public static string _BTrWXA_2557 {
            get {
                return ResourceManager.GetString("_BTrWXA-2557", resourceCulture);
            }
        }
        
        public static string _BTrWXA_2558 {
            get {
                return ResourceManager.GetString("_BTrWXA-2558", resourceCulture);
            }
        }
        
        public static string _BTrWXA_2559 {
            get {
                return ResourceManager.GetString("_BTrWXA-2559", resourceCulture);
            }
        }
        
        public static string _BTrWXA_2560 {
            get {
                return ResourceManager.GetString("_BTrWXA-2560", resourceCulture);
            }
        }
        
        public static string _BTrWXA_2561 {
            get {
                return ResourceManager.GetString("_BTrWXA-2561", resourceCulture);
            }
        }
        
        public static string _BTrWyw_2562 {
            get {
                return ResourceManager.GetString("_BTrWyw-2562", resourceCulture);
            }
        }
        
        public static string _BTrWyw_2563 {
            get {
                return ResourceManager.GetString("_BTrWyw-2563", resourceCulture);
            }
        }
        
        public static string _BTrXvw_2573 {
            get {
                return ResourceManager.GetString("_BTrXvw-2573", resourceCulture);
            }
        }
        
        public static string _BTw4fA_2573 {
            get {
                return ResourceManager.GetString("_BTw4fA-2573", resourceCulture);
            }
        }
        
        public static string _BYS_iw_2589 {
            get {
                return ResourceManager.GetString("_BYS-iw-2589", resourceCulture);
            }
        }
        
        public static string _BYS_kg_2590 {
            get {
                return ResourceManager.GetString("_BYS-kg-2590", resourceCulture);
            }
        }
        
        public static string _BYS_lg_2592 {
            get {
                return ResourceManager.GetString("_BYS-lg-2592", resourceCulture);
            }
        }
        
        public static string _BYS_lQ_2591 {
            get {
                return ResourceManager.GetString("_BYS-lQ-2591", resourceCulture);
            }
        }
        
        public static string _BYS_lw_2593 {
            get {
                return ResourceManager.GetString("_BYS-lw-2593", resourceCulture);
            }
        }
    }
}
