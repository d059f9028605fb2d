namespace Alnotor.Warehouse.Com.Design.Multilang {
    public partial class MultiLang {
        
        public static string _BLIKbA_1408 {
            get {
                return ResourceManager.GetString("_BLIKbA-1408", resourceCulture);
            }
        }
        
        public static string _BLIKbA_1409 {
            get {
                return ResourceManager.GetString("_BLIKbA-1409", resourceCulture);
            }
        }
        
        public static string _BLIKbQ_1410 {
            get {
                return ResourceManager.GetString("_BLIKbQ-1410", resourceCulture);
            }
        }
        
        public static string _BLIKbQ_1411 {
            get {
                return ResourceManager.GetString("_BLIKbQ-1411", resourceCulture);
            }
        }
        
        public static string _BLIKbQ_1412 {
            get {
                return ResourceManager.GetString("_BLIKbQ-1412", resourceCulture);
            }
        }
        
        public static string _BLIKbQ_1413 {
            get {
                return ResourceManager.GetString("_BLIKbQ-1413", resourceCulture);
            }
        }
        
        public static string _BLIKbQ_1414 {
            get {
                return ResourceManager.GetString("_BLIKbQ-1414", resourceCulture);
            }
        }
        
        public static string _BLIKbQ_1415 {
            get {
                return ResourceManager.GetString("_BLIKbQ-1415", resourceCulture);
            }
        }
        
        public static string _BLIKbQ_1416 {
            get {
                return ResourceManager.GetString("_BLIKbQ-1416", resourceCulture);
            }
        }
        
        public static string _BLIKbQ_1417 {
            get {
                return ResourceManager.GetString("_BLIKbQ-1417", resourceCulture);
            }
        }
        
        public static string _BLIKbQ_1419 {
            get {
                return ResourceManager.GetString("_BLIKbQ-1419", resourceCulture);
            }
        }
        
        public static string _BLIKbQ_1420 {
            get {
                return ResourceManager.GetString("_BLIKbQ-1420", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1421 {
            get {
                return ResourceManager.GetString("_BLIKcA-1421", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1422 {
            get {
                return ResourceManager.GetString("_BLIKcA-1422", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1423 {
            get {
                return ResourceManager.GetString("_BLIKcA-1423", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1424 {
            get {
                return ResourceManager.GetString("_BLIKcA-1424", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1425 {
            get {
                return ResourceManager.GetString("_BLIKcA-1425", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1426 {
            get {
                return ResourceManager.GetString("_BLIKcA-1426", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1427 {
            get {
                return ResourceManager.GetString("_BLIKcA-1427", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1428 {
            get {
                return ResourceManager.GetString("_BLIKcA-1428", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1429 {
            get {
                return ResourceManager.GetString("_BLIKcA-1429", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1431 {
            get {
                return ResourceManager.GetString("_BLIKcA-1431", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1432 {
            get {
                return ResourceManager.GetString("_BLIKcA-1432", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1433 {
            get {
                return ResourceManager.GetString("_BLIKcA-1433", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1434 {
            get {
                return ResourceManager.GetString("_BLIKcA-1434", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1435 {
            get {
                return ResourceManager.GetString("_BLIKcA-1435", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1436 {
            get {
                return ResourceManager.GetString("_BLIKcA-1436", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1437 {
            get {
                return ResourceManager.GetString("_BLIKcA-1437", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1438 {
            get {
                return ResourceManager.GetString("_BLIKcA-1438", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1439 {
            get {
                return ResourceManager.GetString("_BLIKcA-1439", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1440 {
            get {
                return ResourceManager.GetString("_BLIKcA-1440", resourceCulture);
            }
        }
        
        public static string _BLIKcA_1441 {
            get {
                return ResourceManager.GetString("_BLIKcA-1441", resourceCulture);
            }
        }
        
        public static string _BLIKcg_1444 {
            get {
                return ResourceManager.GetString("_BLIKcg-1444", resourceCulture);
            }
        }
        
        public static string _BLIKcg_1445 {
            get {
                return ResourceManager.GetString("_BLIKcg-1445", resourceCulture);
            }
        }
        
        public static string _BLIKcg_1446 {
            get {
                return ResourceManager.GetString("_BLIKcg-1446", resourceCulture);
            }
        }
        
        public static string _BLIKcg_1447 {
            get {
                return ResourceManager.GetString("_BLIKcg-1447", resourceCulture);
            }
        }
        
        public static string _BLIKcg_1448 {
            get {
                return ResourceManager.GetString("_BLIKcg-1448", resourceCulture);
            }
        }
        
        public static string _BLIKcg_1449 {
            get {
                return ResourceManager.GetString("_BLIKcg-1449", resourceCulture);
            }
        }
        
        public static string _BLIKcg_1450 {
            get {
                return ResourceManager.GetString("_BLIKcg-1450", resourceCulture);
            }
        }
        
        public static string _BLIKcg_1451 {
            get {
                return ResourceManager.GetString("_BLIKcg-1451", resourceCulture);
            }
        }
        
        public static string _BLIKcg_1452 {
            get {
                return ResourceManager.GetString("_BLIKcg-1452", resourceCulture);
            }
        }
        
        public static string _BLIKcg_1453 {
            get {
                return ResourceManager.GetString("_BLIKcg-1453", resourceCulture);
            }
        }
        
        public static string _BLIKcQ_1442 {
            get {
                return ResourceManager.GetString("_BLIKcQ-1442", resourceCulture);
            }
        }
        
        public static string _BLIKcQ_1443 {
            get {
                return ResourceManager.GetString("_BLIKcQ-1443", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1454 {
            get {
                return ResourceManager.GetString("_BLIKcw-1454", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1455 {
            get {
                return ResourceManager.GetString("_BLIKcw-1455", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1456 {
            get {
                return ResourceManager.GetString("_BLIKcw-1456", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1457 {
            get {
                return ResourceManager.GetString("_BLIKcw-1457", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1458 {
            get {
                return ResourceManager.GetString("_BLIKcw-1458", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1459 {
            get {
                return ResourceManager.GetString("_BLIKcw-1459", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1460 {
            get {
                return ResourceManager.GetString("_BLIKcw-1460", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1461 {
            get {
                return ResourceManager.GetString("_BLIKcw-1461", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1462 {
            get {
                return ResourceManager.GetString("_BLIKcw-1462", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1463 {
            get {
                return ResourceManager.GetString("_BLIKcw-1463", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1464 {
            get {
                return ResourceManager.GetString("_BLIKcw-1464", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1465 {
            get {
                return ResourceManager.GetString("_BLIKcw-1465", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1466 {
            get {
                return ResourceManager.GetString("_BLIKcw-1466", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1467 {
            get {
                return ResourceManager.GetString("_BLIKcw-1467", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1468 {
            get {
                return ResourceManager.GetString("_BLIKcw-1468", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1469 {
            get {
                return ResourceManager.GetString("_BLIKcw-1469", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1470 {
            get {
                return ResourceManager.GetString("_BLIKcw-1470", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1471 {
            get {
                return ResourceManager.GetString("_BLIKcw-1471", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1472 {
            get {
                return ResourceManager.GetString("_BLIKcw-1472", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1473 {
            get {
                return ResourceManager.GetString("_BLIKcw-1473", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1474 {
            get {
                return ResourceManager.GetString("_BLIKcw-1474", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1475 {
            get {
                return ResourceManager.GetString("_BLIKcw-1475", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1476 {
            get {
                return ResourceManager.GetString("_BLIKcw-1476", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1477 {
            get {
                return ResourceManager.GetString("_BLIKcw-1477", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1480 {
            get {
                return ResourceManager.GetString("_BLIKcw-1480", resourceCulture);
            }
        }
        
        public static string _BLIKcw_1481 {
            get {
                return ResourceManager.GetString("_BLIKcw-1481", resourceCulture);
            }
        }
        
        public static string _BLIKdA_1482 {
            get {
                return ResourceManager.GetString("_BLIKdA-1482", resourceCulture);
            }
        }
        
        public static string _BLIKdA_1483 {
            get {
                return ResourceManager.GetString("_BLIKdA-1483", resourceCulture);
            }
        }
        
        public static string _BLIKdA_1484 {
            get {
                return ResourceManager.GetString("_BLIKdA-1484", resourceCulture);
            }
        }
        
        public static string _BLIKdA_1485 {
            get {
                return ResourceManager.GetString("_BLIKdA-1485", resourceCulture);
            }
        }
        
        public static string _BLIKdA_1486 {
            get {
                return ResourceManager.GetString("_BLIKdA-1486", resourceCulture);
            }
        }
        
        public static string _BLIKdA_1487 {
            get {
                return ResourceManager.GetString("_BLIKdA-1487", resourceCulture);
            }
        }
        
        public static string _BLIKdA_1488 {
            get {
                return ResourceManager.GetString("_BLIKdA-1488", resourceCulture);
            }
        }
        
        public static string _BLIKdA_1489 {
            get {
                return ResourceManager.GetString("_BLIKdA-1489", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1504 {
            get {
                return ResourceManager.GetString("_BLIKdg-1504", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1505 {
            get {
                return ResourceManager.GetString("_BLIKdg-1505", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1506 {
            get {
                return ResourceManager.GetString("_BLIKdg-1506", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1507 {
            get {
                return ResourceManager.GetString("_BLIKdg-1507", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1508 {
            get {
                return ResourceManager.GetString("_BLIKdg-1508", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1509 {
            get {
                return ResourceManager.GetString("_BLIKdg-1509", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1510 {
            get {
                return ResourceManager.GetString("_BLIKdg-1510", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1511 {
            get {
                return ResourceManager.GetString("_BLIKdg-1511", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1512 {
            get {
                return ResourceManager.GetString("_BLIKdg-1512", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1513 {
            get {
                return ResourceManager.GetString("_BLIKdg-1513", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1514 {
            get {
                return ResourceManager.GetString("_BLIKdg-1514", resourceCulture);
            }
        }
        
        public static string _BLIKdg_1515 {
            get {
                return ResourceManager.GetString("_BLIKdg-1515", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1490 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1490", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1491 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1491", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1492 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1492", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1493 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1493", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1494 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1494", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1495 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1495", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1496 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1496", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1497 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1497", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1498 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1498", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1499 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1499", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1500 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1500", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1501 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1501", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1502 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1502", resourceCulture);
            }
        }
        
        public static string _BLIKdQ_1503 {
            get {
                return ResourceManager.GetString("_BLIKdQ-1503", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1516 {
            get {
                return ResourceManager.GetString("_BLIKdw-1516", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1518 {
            get {
                return ResourceManager.GetString("_BLIKdw-1518", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1521 {
            get {
                return ResourceManager.GetString("_BLIKdw-1521", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1523 {
            get {
                return ResourceManager.GetString("_BLIKdw-1523", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1525 {
            get {
                return ResourceManager.GetString("_BLIKdw-1525", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1527 {
            get {
                return ResourceManager.GetString("_BLIKdw-1527", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1528 {
            get {
                return ResourceManager.GetString("_BLIKdw-1528", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1529 {
            get {
                return ResourceManager.GetString("_BLIKdw-1529", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1530 {
            get {
                return ResourceManager.GetString("_BLIKdw-1530", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1532 {
            get {
                return ResourceManager.GetString("_BLIKdw-1532", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1534 {
            get {
                return ResourceManager.GetString("_BLIKdw-1534", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1536 {
            get {
                return ResourceManager.GetString("_BLIKdw-1536", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1537 {
            get {
                return ResourceManager.GetString("_BLIKdw-1537", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1538 {
            get {
                return ResourceManager.GetString("_BLIKdw-1538", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1539 {
            get {
                return ResourceManager.GetString("_BLIKdw-1539", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1540 {
            get {
                return ResourceManager.GetString("_BLIKdw-1540", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1541 {
            get {
                return ResourceManager.GetString("_BLIKdw-1541", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1542 {
            get {
                return ResourceManager.GetString("_BLIKdw-1542", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1543 {
            get {
                return ResourceManager.GetString("_BLIKdw-1543", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1544 {
            get {
                return ResourceManager.GetString("_BLIKdw-1544", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1545 {
            get {
                return ResourceManager.GetString("_BLIKdw-1545", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1546 {
            get {
                return ResourceManager.GetString("_BLIKdw-1546", resourceCulture);
            }
        }
        
        public static string _BLIKdw_1547 {
            get {
                return ResourceManager.GetString("_BLIKdw-1547", resourceCulture);
            }
        }
        
        public static string _BLIKeA_1548 {
            get {
                return ResourceManager.GetString("_BLIKeA-1548", resourceCulture);
            }
        }
        
        public static string _BLIKeA_1549 {
            get {
                return ResourceManager.GetString("_BLIKeA-1549", resourceCulture);
            }
        }
        
        public static string _BLIKeA_1550 {
            get {
                return ResourceManager.GetString("_BLIKeA-1550", resourceCulture);
            }
        }
        
        public static string _BLIKeA_1551 {
            get {
                return ResourceManager.GetString("_BLIKeA-1551", resourceCulture);
            }
        }
        
        public static string _BLIKeA_1552 {
            get {
                return ResourceManager.GetString("_BLIKeA-1552", resourceCulture);
            }
        }
        
        public static string _BLIKeA_1553 {
            get {
                return ResourceManager.GetString("_BLIKeA-1553", resourceCulture);
            }
        }
        
        public static string _BLIKeg_1566 {
            get {
                return ResourceManager.GetString("_BLIKeg-1566", resourceCulture);
            }
        }
        
        public static string _BLIKeg_1567 {
            get {
                return ResourceManager.GetString("_BLIKeg-1567", resourceCulture);
            }
        }
        
        public static string _BLIKeg_1568 {
            get {
                return ResourceManager.GetString("_BLIKeg-1568", resourceCulture);
            }
        }
        
        public static string _BLIKeg_1569 {
            get {
                return ResourceManager.GetString("_BLIKeg-1569", resourceCulture);
            }
        }
        
        public static string _BLIKeg_1570 {
            get {
                return ResourceManager.GetString("_BLIKeg-1570", resourceCulture);
            }
        }
        
        public static string _BLIKeg_1571 {
            get {
                return ResourceManager.GetString("_BLIKeg-1571", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1554 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1554", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1555 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1555", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1556 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1556", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1557 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1557", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1558 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1558", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1559 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1559", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1560 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1560", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1561 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1561", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1562 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1562", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1564 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1564", resourceCulture);
            }
        }
        
        public static string _BLIKeQ_1565 {
            get {
                return ResourceManager.GetString("_BLIKeQ-1565", resourceCulture);
            }
        }
        
        public static string _BLIKew_1572 {
            get {
                return ResourceManager.GetString("_BLIKew-1572", resourceCulture);
            }
        }
        
        public static string _BLIKew_1573 {
            get {
                return ResourceManager.GetString("_BLIKew-1573", resourceCulture);
            }
        }
        
        public static string _BLIKew_1574 {
            get {
                return ResourceManager.GetString("_BLIKew-1574", resourceCulture);
            }
        }
        
        public static string _BLIKew_1575 {
            get {
                return ResourceManager.GetString("_BLIKew-1575", resourceCulture);
            }
        }
        
        public static string _BLIKew_1576 {
            get {
                return ResourceManager.GetString("_BLIKew-1576", resourceCulture);
            }
        }
        
        public static string _BLIKew_1577 {
            get {
                return ResourceManager.GetString("_BLIKew-1577", resourceCulture);
            }
        }
        
        public static string _BLIKew_1578 {
            get {
                return ResourceManager.GetString("_BLIKew-1578", resourceCulture);
            }
        }
        
        public static string _BLIKew_1579 {
            get {
                return ResourceManager.GetString("_BLIKew-1579", resourceCulture);
            }
        }
        
        public static string _BLIKew_1580 {
            get {
                return ResourceManager.GetString("_BLIKew-1580", resourceCulture);
            }
        }
        
        public static string _BLIKew_1581 {
            get {
                return ResourceManager.GetString("_BLIKew-1581", resourceCulture);
            }
        }
        
        public static string _BLIKew_1582 {
            get {
                return ResourceManager.GetString("_BLIKew-1582", resourceCulture);
            }
        }
        
        public static string _BLIKew_1583 {
            get {
                return ResourceManager.GetString("_BLIKew-1583", resourceCulture);
            }
        }
        
        public static string _BLIKew_1584 {
            get {
                return ResourceManager.GetString("_BLIKew-1584", resourceCulture);
            }
        }
        
        public static string _BLIKew_1585 {
            get {
                return ResourceManager.GetString("_BLIKew-1585", resourceCulture);
            }
        }
        
        public static string _BLIKew_1586 {
            get {
                return ResourceManager.GetString("_BLIKew-1586", resourceCulture);
            }
        }
        
        public static string _BLIKew_1587 {
            get {
                return ResourceManager.GetString("_BLIKew-1587", resourceCulture);
            }
        }
        
        public static string _BLIKew_1588 {
            get {
                return ResourceManager.GetString("_BLIKew-1588", resourceCulture);
            }
        }
        
        public static string _BLIKew_1589 {
            get {
                return ResourceManager.GetString("_BLIKew-1589", resourceCulture);
            }
        }
        
        public static string _BLIKew_1590 {
            get {
                return ResourceManager.GetString("_BLIKew-1590", resourceCulture);
            }
        }
        
        public static string _BLIKew_1591 {
            get {
                return ResourceManager.GetString("_BLIKew-1591", resourceCulture);
            }
        }
        
        public static string _BLIKew_1592 {
            get {
                return ResourceManager.GetString("_BLIKew-1592", resourceCulture);
            }
        }
        
        public static string _BLIKew_1593 {
            get {
                return ResourceManager.GetString("_BLIKew-1593", resourceCulture);
            }
        }
        
        public static string _BLIKew_1594 {
            get {
                return ResourceManager.GetString("_BLIKew-1594", resourceCulture);
            }
        }
        
        public static string _BLIKew_1595 {
            get {
                return ResourceManager.GetString("_BLIKew-1595", resourceCulture);
            }
        }
        
        public static string _BLIKew_1596 {
            get {
                return ResourceManager.GetString("_BLIKew-1596", resourceCulture);
            }
        }
        
        public static string _BLIKew_1597 {
            get {
                return ResourceManager.GetString("_BLIKew-1597", resourceCulture);
            }
        }
        
        public static string _BLIKew_1598 {
            get {
                return ResourceManager.GetString("_BLIKew-1598", resourceCulture);
            }
        }
        
        public static string _BLIKew_1599 {
            get {
                return ResourceManager.GetString("_BLIKew-1599", resourceCulture);
            }
        }
        
        public static string _BLIKew_1600 {
            get {
                return ResourceManager.GetString("_BLIKew-1600", resourceCulture);
            }
        }
        
        public static string _BLIKew_1601 {
            get {
                return ResourceManager.GetString("_BLIKew-1601", resourceCulture);
            }
        }
        
        public static string _BLIKew_1602 {
            get {
                return ResourceManager.GetString("_BLIKew-1602", resourceCulture);
            }
        }
        
        public static string _BLIKew_1603 {
            get {
                return ResourceManager.GetString("_BLIKew-1603", resourceCulture);
            }
        }
        
        public static string _BLIKew_1604 {
            get {
                return ResourceManager.GetString("_BLIKew-1604", resourceCulture);
            }
        }
        
        public static string _BLIKew_1605 {
            get {
                return ResourceManager.GetString("_BLIKew-1605", resourceCulture);
            }
        }
        
        public static string _BLIKew_1606 {
            get {
                return ResourceManager.GetString("_BLIKew-1606", resourceCulture);
            }
        }
        
        public static string _BLIKew_1607 {
            get {
                return ResourceManager.GetString("_BLIKew-1607", resourceCulture);
            }
        }
        
        public static string _BLIKew_1608 {
            get {
                return ResourceManager.GetString("_BLIKew-1608", resourceCulture);
            }
        }
        
        public static string _BLIKew_1609 {
            get {
                return ResourceManager.GetString("_BLIKew-1609", resourceCulture);
            }
        }
        
        public static string _BLIKew_1610 {
            get {
                return ResourceManager.GetString("_BLIKew-1610", resourceCulture);
            }
        }
        
        public static string _BLIKew_1611 {
            get {
                return ResourceManager.GetString("_BLIKew-1611", resourceCulture);
            }
        }
        
        public static string _BLIKew_1612 {
            get {
                return ResourceManager.GetString("_BLIKew-1612", resourceCulture);
            }
        }
        
        public static string _BLIKew_1613 {
            get {
                return ResourceManager.GetString("_BLIKew-1613", resourceCulture);
            }
        }
        
        public static string _BLIKew_1614 {
            get {
                return ResourceManager.GetString("_BLIKew-1614", resourceCulture);
            }
        }
        
        public static string _BLIKew_1615 {
            get {
                return ResourceManager.GetString("_BLIKew-1615", resourceCulture);
            }
        }
        
        public static string _BLIKew_1616 {
            get {
                return ResourceManager.GetString("_BLIKew-1616", resourceCulture);
            }
        }
        
        public static string _BLIKew_1617 {
            get {
                return ResourceManager.GetString("_BLIKew-1617", resourceCulture);
            }
        }
        
        public static string _BLIKew_1618 {
            get {
                return ResourceManager.GetString("_BLIKew-1618", resourceCulture);
            }
        }
        
        public static string _BLIKew_1619 {
            get {
                return ResourceManager.GetString("_BLIKew-1619", resourceCulture);
            }
        }
        
        public static string _BLIKew_1620 {
            get {
                return ResourceManager.GetString("_BLIKew-1620", resourceCulture);
            }
        }
        
        public static string _BLIKew_1621 {
            get {
                return ResourceManager.GetString("_BLIKew-1621", resourceCulture);
            }
        }
        
        public static string _BLIKew_1622 {
            get {
                return ResourceManager.GetString("_BLIKew-1622", resourceCulture);
            }
        }
        
        public static string _BLIKew_1623 {
            get {
                return ResourceManager.GetString("_BLIKew-1623", resourceCulture);
            }
        }
        
        public static string _BLIKfA_1624 {
            get {
                return ResourceManager.GetString("_BLIKfA-1624", resourceCulture);
            }
        }
        
        public static string _BLIKfA_1625 {
            get {
                return ResourceManager.GetString("_BLIKfA-1625", resourceCulture);
            }
        }
        
        public static string _BLIKfg_1698 {
            get {
                return ResourceManager.GetString("_BLIKfg-1698", resourceCulture);
            }
        }
        
        public static string _BLIKfg_1699 {
            get {
                return ResourceManager.GetString("_BLIKfg-1699", resourceCulture);
            }
        }
        
        public static string _BLIKfg_1700 {
            get {
                return ResourceManager.GetString("_BLIKfg-1700", resourceCulture);
            }
        }
        
        public static string _BLIKfg_1701 {
            get {
                return ResourceManager.GetString("_BLIKfg-1701", resourceCulture);
            }
        }
        
        public static string _BLIKfg_1702 {
            get {
                return ResourceManager.GetString("_BLIKfg-1702", resourceCulture);
            }
        }
        
        public static string _BLIKfg_1704 {
            get {
                return ResourceManager.GetString("_BLIKfg-1704", resourceCulture);
            }
        }
        
        public static string _BLIKfg_1706 {
            get {
                return ResourceManager.GetString("_BLIKfg-1706", resourceCulture);
            }
        }
        
        public static string _BLIKfg_1708 {
            get {
                return ResourceManager.GetString("_BLIKfg-1708", resourceCulture);
            }
        }
        
        public static string _BLIKfg_1710 {
            get {
                return ResourceManager.GetString("_BLIKfg-1710", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1626 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1626", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1627 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1627", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1628 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1628", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1629 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1629", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1630 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1630", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1632 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1632", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1633 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1633", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1634 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1634", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1635 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1635", resourceCulture);
            }
        }
        
        public static string _BLIKfQ_1636 {
            get {
                return ResourceManager.GetString("_BLIKfQ-1636", resourceCulture);
            }
        }
    }
}
