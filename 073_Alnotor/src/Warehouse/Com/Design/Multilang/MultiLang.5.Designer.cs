namespace Alnotor.Warehouse.Com.Design.Multilang {
    public partial class MultiLang {
        
        public static string _BLIKXw_511 {
            get {
                return ResourceManager.GetString("_BLIKXw-511", resourceCulture);
            }
        }
        
        public static string _BLIKXw_512 {
            get {
                return ResourceManager.GetString("_BLIKXw-512", resourceCulture);
            }
        }
        
        public static string _BLIKXw_513 {
            get {
                return ResourceManager.GetString("_BLIKXw-513", resourceCulture);
            }
        }
        
        public static string _BLIKXw_514 {
            get {
                return ResourceManager.GetString("_BLIKXw-514", resourceCulture);
            }
        }
        
        public static string _BLIKXw_515 {
            get {
                return ResourceManager.GetString("_BLIKXw-515", resourceCulture);
            }
        }
        
        public static string _BLIKXw_516 {
            get {
                return ResourceManager.GetString("_BLIKXw-516", resourceCulture);
            }
        }
        
        public static string _BLIKXw_517 {
            get {
                return ResourceManager.GetString("_BLIKXw-517", resourceCulture);
            }
        }
        
        public static string _BLIKXw_518 {
            get {
                return ResourceManager.GetString("_BLIKXw-518", resourceCulture);
            }
        }
        
        public static string _BLIKXw_519 {
            get {
                return ResourceManager.GetString("_BLIKXw-519", resourceCulture);
            }
        }
        
        public static string _BLIKXw_52 {
            get {
                return ResourceManager.GetString("_BLIKXw-52", resourceCulture);
            }
        }
        
        public static string _BLIKXw_520 {
            get {
                return ResourceManager.GetString("_BLIKXw-520", resourceCulture);
            }
        }
        
        public static string _BLIKXw_521 {
            get {
                return ResourceManager.GetString("_BLIKXw-521", resourceCulture);
            }
        }
        
        public static string _BLIKXw_522 {
            get {
                return ResourceManager.GetString("_BLIKXw-522", resourceCulture);
            }
        }
        
        public static string _BLIKXw_523 {
            get {
                return ResourceManager.GetString("_BLIKXw-523", resourceCulture);
            }
        }
        
        public static string _BLIKXw_524 {
            get {
                return ResourceManager.GetString("_BLIKXw-524", resourceCulture);
            }
        }
        
        public static string _BLIKXw_525 {
            get {
                return ResourceManager.GetString("_BLIKXw-525", resourceCulture);
            }
        }
        
        public static string _BLIKXw_526 {
            get {
                return ResourceManager.GetString("_BLIKXw-526", resourceCulture);
            }
        }
        
        public static string _BLIKXw_527 {
            get {
                return ResourceManager.GetString("_BLIKXw-527", resourceCulture);
            }
        }
        
        public static string _BLIKXw_528 {
            get {
                return ResourceManager.GetString("_BLIKXw-528", resourceCulture);
            }
        }
        
        public static string _BLIKXw_529 {
            get {
                return ResourceManager.GetString("_BLIKXw-529", resourceCulture);
            }
        }
        
        public static string _BLIKXw_53 {
            get {
                return ResourceManager.GetString("_BLIKXw-53", resourceCulture);
            }
        }
        
        public static string _BLIKXw_530 {
            get {
                return ResourceManager.GetString("_BLIKXw-530", resourceCulture);
            }
        }
        
        public static string _BLIKXw_531 {
            get {
                return ResourceManager.GetString("_BLIKXw-531", resourceCulture);
            }
        }
        
        public static string _BLIKXw_532 {
            get {
                return ResourceManager.GetString("_BLIKXw-532", resourceCulture);
            }
        }
        
        public static string _BLIKXw_533 {
            get {
                return ResourceManager.GetString("_BLIKXw-533", resourceCulture);
            }
        }
        
        public static string _BLIKXw_534 {
            get {
                return ResourceManager.GetString("_BLIKXw-534", resourceCulture);
            }
        }
        
        public static string _BLIKXw_535 {
            get {
                return ResourceManager.GetString("_BLIKXw-535", resourceCulture);
            }
        }
        
        public static string _BLIKXw_536 {
            get {
                return ResourceManager.GetString("_BLIKXw-536", resourceCulture);
            }
        }
        
        public static string _BLIKXw_537 {
            get {
                return ResourceManager.GetString("_BLIKXw-537", resourceCulture);
            }
        }
        
        public static string _BLIKXw_538 {
            get {
                return ResourceManager.GetString("_BLIKXw-538", resourceCulture);
            }
        }
        
        public static string _BLIKXw_539 {
            get {
                return ResourceManager.GetString("_BLIKXw-539", resourceCulture);
            }
        }
        
        public static string _BLIKXw_54 {
            get {
                return ResourceManager.GetString("_BLIKXw-54", resourceCulture);
            }
        }
        
        public static string _BLIKXw_540 {
            get {
                return ResourceManager.GetString("_BLIKXw-540", resourceCulture);
            }
        }
        
        public static string _BLIKXw_541 {
            get {
                return ResourceManager.GetString("_BLIKXw-541", resourceCulture);
            }
        }
        
        public static string _BLIKXw_542 {
            get {
                return ResourceManager.GetString("_BLIKXw-542", resourceCulture);
            }
        }
        
        public static string _BLIKXw_543 {
            get {
                return ResourceManager.GetString("_BLIKXw-543", resourceCulture);
            }
        }
        
        public static string _BLIKXw_544 {
            get {
                return ResourceManager.GetString("_BLIKXw-544", resourceCulture);
            }
        }
        
        public static string _BLIKXw_545 {
            get {
                return ResourceManager.GetString("_BLIKXw-545", resourceCulture);
            }
        }
        
        public static string _BLIKXw_546 {
            get {
                return ResourceManager.GetString("_BLIKXw-546", resourceCulture);
            }
        }
        
        public static string _BLIKXw_547 {
            get {
                return ResourceManager.GetString("_BLIKXw-547", resourceCulture);
            }
        }
        
        public static string _BLIKXw_548 {
            get {
                return ResourceManager.GetString("_BLIKXw-548", resourceCulture);
            }
        }
        
        public static string _BLIKXw_549 {
            get {
                return ResourceManager.GetString("_BLIKXw-549", resourceCulture);
            }
        }
        
        public static string _BLIKXw_55 {
            get {
                return ResourceManager.GetString("_BLIKXw-55", resourceCulture);
            }
        }
        
        public static string _BLIKXw_550 {
            get {
                return ResourceManager.GetString("_BLIKXw-550", resourceCulture);
            }
        }
        
        public static string _BLIKXw_551 {
            get {
                return ResourceManager.GetString("_BLIKXw-551", resourceCulture);
            }
        }
        
        public static string _BLIKXw_552 {
            get {
                return ResourceManager.GetString("_BLIKXw-552", resourceCulture);
            }
        }
        
        public static string _BLIKXw_553 {
            get {
                return ResourceManager.GetString("_BLIKXw-553", resourceCulture);
            }
        }
        
        public static string _BLIKXw_554 {
            get {
                return ResourceManager.GetString("_BLIKXw-554", resourceCulture);
            }
        }
        
        public static string _BLIKXw_555 {
            get {
                return ResourceManager.GetString("_BLIKXw-555", resourceCulture);
            }
        }
        
        public static string _BLIKXw_556 {
            get {
                return ResourceManager.GetString("_BLIKXw-556", resourceCulture);
            }
        }
        
        public static string _BLIKXw_557 {
            get {
                return ResourceManager.GetString("_BLIKXw-557", resourceCulture);
            }
        }
        
        public static string _BLIKXw_558 {
            get {
                return ResourceManager.GetString("_BLIKXw-558", resourceCulture);
            }
        }
        
        public static string _BLIKXw_559 {
            get {
                return ResourceManager.GetString("_BLIKXw-559", resourceCulture);
            }
        }
        
        public static string _BLIKXw_56 {
            get {
                return ResourceManager.GetString("_BLIKXw-56", resourceCulture);
            }
        }
        
        public static string _BLIKXw_560 {
            get {
                return ResourceManager.GetString("_BLIKXw-560", resourceCulture);
            }
        }
        
        public static string _BLIKXw_561 {
            get {
                return ResourceManager.GetString("_BLIKXw-561", resourceCulture);
            }
        }
        
        public static string _BLIKXw_562 {
            get {
                return ResourceManager.GetString("_BLIKXw-562", resourceCulture);
            }
        }
        
        public static string _BLIKXw_563 {
            get {
                return ResourceManager.GetString("_BLIKXw-563", resourceCulture);
            }
        }
        
        public static string _BLIKXw_564 {
            get {
                return ResourceManager.GetString("_BLIKXw-564", resourceCulture);
            }
        }
        
        public static string _BLIKXw_565 {
            get {
                return ResourceManager.GetString("_BLIKXw-565", resourceCulture);
            }
        }
        
        public static string _BLIKXw_566 {
            get {
                return ResourceManager.GetString("_BLIKXw-566", resourceCulture);
            }
        }
        
        public static string _BLIKXw_567 {
            get {
                return ResourceManager.GetString("_BLIKXw-567", resourceCulture);
            }
        }
        
        public static string _BLIKXw_568 {
            get {
                return ResourceManager.GetString("_BLIKXw-568", resourceCulture);
            }
        }
        
        public static string _BLIKXw_569 {
            get {
                return ResourceManager.GetString("_BLIKXw-569", resourceCulture);
            }
        }

        public static string _BLIKXw_57 {
            get {
                return ResourceManager.GetString("_BLIKXw-57", resourceCulture);
            }
        }
        
        public static string _BLIKXw_570 {
            get {
                return ResourceManager.GetString("_BLIKXw-570", resourceCulture);
            }
        }
        
        public static string _BLIKXw_571 {
            get {
                return ResourceManager.GetString("_BLIKXw-571", resourceCulture);
            }
        }
        
        public static string _BLIKXw_572 {
            get {
                return ResourceManager.GetString("_BLIKXw-572", resourceCulture);
            }
        }
        
        public static string _BLIKXw_573 {
            get {
                return ResourceManager.GetString("_BLIKXw-573", resourceCulture);
            }
        }
        
        public static string _BLIKXw_574 {
            get {
                return ResourceManager.GetString("_BLIKXw-574", resourceCulture);
            }
        }
        
        public static string _BLIKXw_575 {
            get {
                return ResourceManager.GetString("_BLIKXw-575", resourceCulture);
            }
        }
        
        public static string _BLIKXw_576 {
            get {
                return ResourceManager.GetString("_BLIKXw-576", resourceCulture);
            }
        }
        
        public static string _BLIKXw_577 {
            get {
                return ResourceManager.GetString("_BLIKXw-577", resourceCulture);
            }
        }
        
        public static string _BLIKXw_578 {
            get {
                return ResourceManager.GetString("_BLIKXw-578", resourceCulture);
            }
        }
        
        public static string _BLIKXw_579 {
            get {
                return ResourceManager.GetString("_BLIKXw-579", resourceCulture);
            }
        }
        
        public static string _BLIKXw_58 {
            get {
                return ResourceManager.GetString("_BLIKXw-58", resourceCulture);
            }
        }
        
        public static string _BLIKXw_580 {
            get {
                return ResourceManager.GetString("_BLIKXw-580", resourceCulture);
            }
        }
        
        public static string _BLIKXw_581 {
            get {
                return ResourceManager.GetString("_BLIKXw-581", resourceCulture);
            }
        }
        
        public static string _BLIKXw_582 {
            get {
                return ResourceManager.GetString("_BLIKXw-582", resourceCulture);
            }
        }
        
        public static string _BLIKXw_583 {
            get {
                return ResourceManager.GetString("_BLIKXw-583", resourceCulture);
            }
        }
        
        public static string _BLIKXw_584 {
            get {
                return ResourceManager.GetString("_BLIKXw-584", resourceCulture);
            }
        }
        
        public static string _BLIKXw_585 {
            get {
                return ResourceManager.GetString("_BLIKXw-585", resourceCulture);
            }
        }
        
        public static string _BLIKXw_586 {
            get {
                return ResourceManager.GetString("_BLIKXw-586", resourceCulture);
            }
        }
        
        public static string _BLIKXw_587 {
            get {
                return ResourceManager.GetString("_BLIKXw-587", resourceCulture);
            }
        }
        
        public static string _BLIKXw_588 {
            get {
                return ResourceManager.GetString("_BLIKXw-588", resourceCulture);
            }
        }
        
        public static string _BLIKXw_589 {
            get {
                return ResourceManager.GetString("_BLIKXw-589", resourceCulture);
            }
        }
        
        public static string _BLIKXw_59 {
            get {
                return ResourceManager.GetString("_BLIKXw-59", resourceCulture);
            }
        }
        
        public static string _BLIKXw_590 {
            get {
                return ResourceManager.GetString("_BLIKXw-590", resourceCulture);
            }
        }
        
        public static string _BLIKXw_591 {
            get {
                return ResourceManager.GetString("_BLIKXw-591", resourceCulture);
            }
        }
        
        public static string _BLIKXw_592 {
            get {
                return ResourceManager.GetString("_BLIKXw-592", resourceCulture);
            }
        }
        
        public static string _BLIKXw_593 {
            get {
                return ResourceManager.GetString("_BLIKXw-593", resourceCulture);
            }
        }
        
        public static string _BLIKXw_594 {
            get {
                return ResourceManager.GetString("_BLIKXw-594", resourceCulture);
            }
        }
        
        public static string _BLIKXw_595 {
            get {
                return ResourceManager.GetString("_BLIKXw-595", resourceCulture);
            }
        }
        
        public static string _BLIKXw_596 {
            get {
                return ResourceManager.GetString("_BLIKXw-596", resourceCulture);
            }
        }
        
        public static string _BLIKXw_597 {
            get {
                return ResourceManager.GetString("_BLIKXw-597", resourceCulture);
            }
        }
        
        public static string _BLIKXw_598 {
            get {
                return ResourceManager.GetString("_BLIKXw-598", resourceCulture);
            }
        }
        
        public static string _BLIKXw_599 {
            get {
                return ResourceManager.GetString("_BLIKXw-599", resourceCulture);
            }
        }
        
        public static string _BLIKXw_6 {
            get {
                return ResourceManager.GetString("_BLIKXw-6", resourceCulture);
            }
        }
        
        public static string _BLIKXw_60 {
            get {
                return ResourceManager.GetString("_BLIKXw-60", resourceCulture);
            }
        }
        
        public static string _BLIKXw_600 {
            get {
                return ResourceManager.GetString("_BLIKXw-600", resourceCulture);
            }
        }
        
        public static string _BLIKXw_601 {
            get {
                return ResourceManager.GetString("_BLIKXw-601", resourceCulture);
            }
        }
        
        public static string _BLIKXw_602 {
            get {
                return ResourceManager.GetString("_BLIKXw-602", resourceCulture);
            }
        }
        
        public static string _BLIKXw_603 {
            get {
                return ResourceManager.GetString("_BLIKXw-603", resourceCulture);
            }
        }
        
        public static string _BLIKXw_604 {
            get {
                return ResourceManager.GetString("_BLIKXw-604", resourceCulture);
            }
        }
        
        public static string _BLIKXw_605 {
            get {
                return ResourceManager.GetString("_BLIKXw-605", resourceCulture);
            }
        }
        
        public static string _BLIKXw_606 {
            get {
                return ResourceManager.GetString("_BLIKXw-606", resourceCulture);
            }
        }
        
        public static string _BLIKXw_607 {
            get {
                return ResourceManager.GetString("_BLIKXw-607", resourceCulture);
            }
        }
        
        public static string _BLIKXw_608 {
            get {
                return ResourceManager.GetString("_BLIKXw-608", resourceCulture);
            }
        }
        
        public static string _BLIKXw_609 {
            get {
                return ResourceManager.GetString("_BLIKXw-609", resourceCulture);
            }
        }
        
        public static string _BLIKXw_61 {
            get {
                return ResourceManager.GetString("_BLIKXw-61", resourceCulture);
            }
        }
        
        public static string _BLIKXw_610 {
            get {
                return ResourceManager.GetString("_BLIKXw-610", resourceCulture);
            }
        }
        
        public static string _BLIKXw_611 {
            get {
                return ResourceManager.GetString("_BLIKXw-611", resourceCulture);
            }
        }
        
        public static string _BLIKXw_612 {
            get {
                return ResourceManager.GetString("_BLIKXw-612", resourceCulture);
            }
        }
        
        public static string _BLIKXw_613 {
            get {
                return ResourceManager.GetString("_BLIKXw-613", resourceCulture);
            }
        }
        
        public static string _BLIKXw_614 {
            get {
                return ResourceManager.GetString("_BLIKXw-614", resourceCulture);
            }
        }
        
        public static string _BLIKXw_615 {
            get {
                return ResourceManager.GetString("_BLIKXw-615", resourceCulture);
            }
        }
        
        public static string _BLIKXw_616 {
            get {
                return ResourceManager.GetString("_BLIKXw-616", resourceCulture);
            }
        }
        
        public static string _BLIKXw_617 {
            get {
                return ResourceManager.GetString("_BLIKXw-617", resourceCulture);
            }
        }
        
        public static string _BLIKXw_618 {
            get {
                return ResourceManager.GetString("_BLIKXw-618", resourceCulture);
            }
        }
        
        public static string _BLIKXw_619 {
            get {
                return ResourceManager.GetString("_BLIKXw-619", resourceCulture);
            }
        }
        
        public static string _BLIKXw_62 {
            get {
                return ResourceManager.GetString("_BLIKXw-62", resourceCulture);
            }
        }
        
        public static string _BLIKXw_620 {
            get {
                return ResourceManager.GetString("_BLIKXw-620", resourceCulture);
            }
        }
        
        public static string _BLIKXw_621 {
            get {
                return ResourceManager.GetString("_BLIKXw-621", resourceCulture);
            }
        }
        
        public static string _BLIKXw_622 {
            get {
                return ResourceManager.GetString("_BLIKXw-622", resourceCulture);
            }
        }
        
        public static string _BLIKXw_623 {
            get {
                return ResourceManager.GetString("_BLIKXw-623", resourceCulture);
            }
        }
        
        public static string _BLIKXw_624 {
            get {
                return ResourceManager.GetString("_BLIKXw-624", resourceCulture);
            }
        }
        
        public static string _BLIKXw_625 {
            get {
                return ResourceManager.GetString("_BLIKXw-625", resourceCulture);
            }
        }
        
        public static string _BLIKXw_626 {
            get {
                return ResourceManager.GetString("_BLIKXw-626", resourceCulture);
            }
        }
        
        public static string _BLIKXw_627 {
            get {
                return ResourceManager.GetString("_BLIKXw-627", resourceCulture);
            }
        }
        
        public static string _BLIKXw_628 {
            get {
                return ResourceManager.GetString("_BLIKXw-628", resourceCulture);
            }
        }
        
        public static string _BLIKXw_629 {
            get {
                return ResourceManager.GetString("_BLIKXw-629", resourceCulture);
            }
        }
        
        public static string _BLIKXw_63 {
            get {
                return ResourceManager.GetString("_BLIKXw-63", resourceCulture);
            }
        }
        
        public static string _BLIKXw_630 {
            get {
                return ResourceManager.GetString("_BLIKXw-630", resourceCulture);
            }
        }
        
        public static string _BLIKXw_631 {
            get {
                return ResourceManager.GetString("_BLIKXw-631", resourceCulture);
            }
        }
        
        public static string _BLIKXw_632 {
            get {
                return ResourceManager.GetString("_BLIKXw-632", resourceCulture);
            }
        }
        
        public static string _BLIKXw_633 {
            get {
                return ResourceManager.GetString("_BLIKXw-633", resourceCulture);
            }
        }
        
        public static string _BLIKXw_634 {
            get {
                return ResourceManager.GetString("_BLIKXw-634", resourceCulture);
            }
        }
        
        public static string _BLIKXw_635 {
            get {
                return ResourceManager.GetString("_BLIKXw-635", resourceCulture);
            }
        }
        
        public static string _BLIKXw_636 {
            get {
                return ResourceManager.GetString("_BLIKXw-636", resourceCulture);
            }
        }
        
        public static string _BLIKXw_637 {
            get {
                return ResourceManager.GetString("_BLIKXw-637", resourceCulture);
            }
        }

        public static string _BLIKXw_638 {
            get {
                return ResourceManager.GetString("_BLIKXw-638", resourceCulture);
            }
        }
        
        public static string _BLIKXw_639 {
            get {
                return ResourceManager.GetString("_BLIKXw-639", resourceCulture);
            }
        }
        
        public static string _BLIKXw_64 {
            get {
                return ResourceManager.GetString("_BLIKXw-64", resourceCulture);
            }
        }
        
        public static string _BLIKXw_640 {
            get {
                return ResourceManager.GetString("_BLIKXw-640", resourceCulture);
            }
        }
        
        public static string _BLIKXw_641 {
            get {
                return ResourceManager.GetString("_BLIKXw-641", resourceCulture);
            }
        }
        
        public static string _BLIKXw_642 {
            get {
                return ResourceManager.GetString("_BLIKXw-642", resourceCulture);
            }
        }
        
        public static string _BLIKXw_643 {
            get {
                return ResourceManager.GetString("_BLIKXw-643", resourceCulture);
            }
        }
        
        public static string _BLIKXw_644 {
            get {
                return ResourceManager.GetString("_BLIKXw-644", resourceCulture);
            }
        }
        
        public static string _BLIKXw_645 {
            get {
                return ResourceManager.GetString("_BLIKXw-645", resourceCulture);
            }
        }
        
        public static string _BLIKXw_646 {
            get {
                return ResourceManager.GetString("_BLIKXw-646", resourceCulture);
            }
        }
        
        public static string _BLIKXw_647 {
            get {
                return ResourceManager.GetString("_BLIKXw-647", resourceCulture);
            }
        }
        
        public static string _BLIKXw_648 {
            get {
                return ResourceManager.GetString("_BLIKXw-648", resourceCulture);
            }
        }
        
        public static string _BLIKXw_649 {
            get {
                return ResourceManager.GetString("_BLIKXw-649", resourceCulture);
            }
        }
        
        public static string _BLIKXw_65 {
            get {
                return ResourceManager.GetString("_BLIKXw-65", resourceCulture);
            }
        }
        
        public static string _BLIKXw_650 {
            get {
                return ResourceManager.GetString("_BLIKXw-650", resourceCulture);
            }
        }
        
        public static string _BLIKXw_651 {
            get {
                return ResourceManager.GetString("_BLIKXw-651", resourceCulture);
            }
        }
        
        public static string _BLIKXw_652 {
            get {
                return ResourceManager.GetString("_BLIKXw-652", resourceCulture);
            }
        }
        
        public static string _BLIKXw_653 {
            get {
                return ResourceManager.GetString("_BLIKXw-653", resourceCulture);
            }
        }
        
        public static string _BLIKXw_654 {
            get {
                return ResourceManager.GetString("_BLIKXw-654", resourceCulture);
            }
        }
        
        public static string _BLIKXw_655 {
            get {
                return ResourceManager.GetString("_BLIKXw-655", resourceCulture);
            }
        }
        
        public static string _BLIKXw_656 {
            get {
                return ResourceManager.GetString("_BLIKXw-656", resourceCulture);
            }
        }
        
        public static string _BLIKXw_657 {
            get {
                return ResourceManager.GetString("_BLIKXw-657", resourceCulture);
            }
        }
        
        public static string _BLIKXw_658 {
            get {
                return ResourceManager.GetString("_BLIKXw-658", resourceCulture);
            }
        }
        
        public static string _BLIKXw_659 {
            get {
                return ResourceManager.GetString("_BLIKXw-659", resourceCulture);
            }
        }
        
        public static string _BLIKXw_66 {
            get {
                return ResourceManager.GetString("_BLIKXw-66", resourceCulture);
            }
        }
        
        public static string _BLIKXw_660 {
            get {
                return ResourceManager.GetString("_BLIKXw-660", resourceCulture);
            }
        }
        
        public static string _BLIKXw_661 {
            get {
                return ResourceManager.GetString("_BLIKXw-661", resourceCulture);
            }
        }
        
        public static string _BLIKXw_662 {
            get {
                return ResourceManager.GetString("_BLIKXw-662", resourceCulture);
            }
        }
        
        public static string _BLIKXw_663 {
            get {
                return ResourceManager.GetString("_BLIKXw-663", resourceCulture);
            }
        }
        
        public static string _BLIKXw_664 {
            get {
                return ResourceManager.GetString("_BLIKXw-664", resourceCulture);
            }
        }
        
        public static string _BLIKXw_665 {
            get {
                return ResourceManager.GetString("_BLIKXw-665", resourceCulture);
            }
        }
        
        public static string _BLIKXw_666 {
            get {
                return ResourceManager.GetString("_BLIKXw-666", resourceCulture);
            }
        }
        
        public static string _BLIKXw_667 {
            get {
                return ResourceManager.GetString("_BLIKXw-667", resourceCulture);
            }
        }
        
        public static string _BLIKXw_668 {
            get {
                return ResourceManager.GetString("_BLIKXw-668", resourceCulture);
            }
        }
        
        public static string _BLIKXw_669 {
            get {
                return ResourceManager.GetString("_BLIKXw-669", resourceCulture);
            }
        }
        
        public static string _BLIKXw_67 {
            get {
                return ResourceManager.GetString("_BLIKXw-67", resourceCulture);
            }
        }
        
        public static string _BLIKXw_670 {
            get {
                return ResourceManager.GetString("_BLIKXw-670", resourceCulture);
            }
        }
        
        public static string _BLIKXw_671 {
            get {
                return ResourceManager.GetString("_BLIKXw-671", resourceCulture);
            }
        }
        
        public static string _BLIKXw_672 {
            get {
                return ResourceManager.GetString("_BLIKXw-672", resourceCulture);
            }
        }
        
        public static string _BLIKXw_673 {
            get {
                return ResourceManager.GetString("_BLIKXw-673", resourceCulture);
            }
        }
        
        public static string _BLIKXw_674 {
            get {
                return ResourceManager.GetString("_BLIKXw-674", resourceCulture);
            }
        }
        
        public static string _BLIKXw_675 {
            get {
                return ResourceManager.GetString("_BLIKXw-675", resourceCulture);
            }
        }
        
        public static string _BLIKXw_676 {
            get {
                return ResourceManager.GetString("_BLIKXw-676", resourceCulture);
            }
        }
        
        public static string _BLIKXw_677 {
            get {
                return ResourceManager.GetString("_BLIKXw-677", resourceCulture);
            }
        }
        
        public static string _BLIKXw_678 {
            get {
                return ResourceManager.GetString("_BLIKXw-678", resourceCulture);
            }
        }
        
        public static string _BLIKXw_679 {
            get {
                return ResourceManager.GetString("_BLIKXw-679", resourceCulture);
            }
        }
        
        public static string _BLIKXw_68 {
            get {
                return ResourceManager.GetString("_BLIKXw-68", resourceCulture);
            }
        }
        
        public static string _BLIKXw_680 {
            get {
                return ResourceManager.GetString("_BLIKXw-680", resourceCulture);
            }
        }
        
        public static string _BLIKXw_681 {
            get {
                return ResourceManager.GetString("_BLIKXw-681", resourceCulture);
            }
        }
        
        public static string _BLIKXw_682 {
            get {
                return ResourceManager.GetString("_BLIKXw-682", resourceCulture);
            }
        }
        
        public static string _BLIKXw_683 {
            get {
                return ResourceManager.GetString("_BLIKXw-683", resourceCulture);
            }
        }
        
        public static string _BLIKXw_684 {
            get {
                return ResourceManager.GetString("_BLIKXw-684", resourceCulture);
            }
        }
        
        public static string _BLIKXw_685 {
            get {
                return ResourceManager.GetString("_BLIKXw-685", resourceCulture);
            }
        }
        
        public static string _BLIKXw_686 {
            get {
                return ResourceManager.GetString("_BLIKXw-686", resourceCulture);
            }
        }
        
        public static string _BLIKXw_687 {
            get {
                return ResourceManager.GetString("_BLIKXw-687", resourceCulture);
            }
        }
        
        public static string _BLIKXw_688 {
            get {
                return ResourceManager.GetString("_BLIKXw-688", resourceCulture);
            }
        }
        
        public static string _BLIKXw_689 {
            get {
                return ResourceManager.GetString("_BLIKXw-689", resourceCulture);
            }
        }
        
        public static string _BLIKXw_69 {
            get {
                return ResourceManager.GetString("_BLIKXw-69", resourceCulture);
            }
        }
        
        public static string _BLIKXw_690 {
            get {
                return ResourceManager.GetString("_BLIKXw-690", resourceCulture);
            }
        }
        
        public static string _BLIKXw_691 {
            get {
                return ResourceManager.GetString("_BLIKXw-691", resourceCulture);
            }
        }
        
        public static string _BLIKXw_692 {
            get {
                return ResourceManager.GetString("_BLIKXw-692", resourceCulture);
            }
        }
        
        public static string _BLIKXw_693 {
            get {
                return ResourceManager.GetString("_BLIKXw-693", resourceCulture);
            }
        }
        
        public static string _BLIKXw_694 {
            get {
                return ResourceManager.GetString("_BLIKXw-694", resourceCulture);
            }
        }
        
        public static string _BLIKXw_695 {
            get {
                return ResourceManager.GetString("_BLIKXw-695", resourceCulture);
            }
        }
        
        public static string _BLIKXw_696 {
            get {
                return ResourceManager.GetString("_BLIKXw-696", resourceCulture);
            }
        }
        
        public static string _BLIKXw_697 {
            get {
                return ResourceManager.GetString("_BLIKXw-697", resourceCulture);
            }
        }
        
        public static string _BLIKXw_698 {
            get {
                return ResourceManager.GetString("_BLIKXw-698", resourceCulture);
            }
        }
        
        public static string _BLIKXw_699 {
            get {
                return ResourceManager.GetString("_BLIKXw-699", resourceCulture);
            }
        }
        
        public static string _BLIKXw_7 {
            get {
                return ResourceManager.GetString("_BLIKXw-7", resourceCulture);
            }
        }
        
        public static string _BLIKXw_70 {
            get {
                return ResourceManager.GetString("_BLIKXw-70", resourceCulture);
            }
        }
        
        public static string _BLIKXw_700 {
            get {
                return ResourceManager.GetString("_BLIKXw-700", resourceCulture);
            }
        }
        
        public static string _BLIKXw_701 {
            get {
                return ResourceManager.GetString("_BLIKXw-701", resourceCulture);
            }
        }
        
        public static string _BLIKXw_702 {
            get {
                return ResourceManager.GetString("_BLIKXw-702", resourceCulture);
            }
        }
        
        public static string _BLIKXw_703 {
            get {
                return ResourceManager.GetString("_BLIKXw-703", resourceCulture);
            }
        }
        
        public static string _BLIKXw_704 {
            get {
                return ResourceManager.GetString("_BLIKXw-704", resourceCulture);
            }
        }
        
        public static string _BLIKXw_705 {
            get {
                return ResourceManager.GetString("_BLIKXw-705", resourceCulture);
            }
        }
        
        public static string _BLIKXw_706 {
            get {
                return ResourceManager.GetString("_BLIKXw-706", resourceCulture);
            }
        }
        
        public static string _BLIKXw_707 {
            get {
                return ResourceManager.GetString("_BLIKXw-707", resourceCulture);
            }
        }
        
        public static string _BLIKXw_708 {
            get {
                return ResourceManager.GetString("_BLIKXw-708", resourceCulture);
            }
        }
        
        public static string _BLIKXw_709 {
            get {
                return ResourceManager.GetString("_BLIKXw-709", resourceCulture);
            }
        }
        
        public static string _BLIKXw_71 {
            get {
                return ResourceManager.GetString("_BLIKXw-71", resourceCulture);
            }
        }
        
        public static string _BLIKXw_710 {
            get {
                return ResourceManager.GetString("_BLIKXw-710", resourceCulture);
            }
        }
        
        public static string _BLIKXw_711 {
            get {
                return ResourceManager.GetString("_BLIKXw-711", resourceCulture);
            }
        }
        
        public static string _BLIKXw_712 {
            get {
                return ResourceManager.GetString("_BLIKXw-712", resourceCulture);
            }
        }
        
        public static string _BLIKXw_713 {
            get {
                return ResourceManager.GetString("_BLIKXw-713", resourceCulture);
            }
        }
        
        public static string _BLIKXw_714 {
            get {
                return ResourceManager.GetString("_BLIKXw-714", resourceCulture);
            }
        }
        
        public static string _BLIKXw_715 {
            get {
                return ResourceManager.GetString("_BLIKXw-715", resourceCulture);
            }
        }
        
        public static string _BLIKXw_716 {
            get {
                return ResourceManager.GetString("_BLIKXw-716", resourceCulture);
            }
        }
        
        public static string _BLIKXw_717 {
            get {
                return ResourceManager.GetString("_BLIKXw-717", resourceCulture);
            }
        }
        
        public static string _BLIKXw_718 {
            get {
                return ResourceManager.GetString("_BLIKXw-718", resourceCulture);
            }
        }
    }
}
