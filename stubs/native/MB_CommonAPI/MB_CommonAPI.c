/*
 * Stand-in for MB_CommonAPI.dll, the Proton terminals' system library (libMB_CommonAPI.so), with the WLAN power calls
 * 080's driver makes before it reads the adapters for its id: the radio is on (11), and switching it answers done (0).
 */
int MBAPIGetWLANPower(void) { return 11; }
int MBAPISetWLANPower(int on) { (void)on; return 0; }
