/*
 * Stand-in for DS_CommonAPI.dll of 074's Windows CE handheld (libDS_CommonAPI.so; Mono finds it beside the driver by
 * the library's name): the UHF module's radio power, which RalsanoRfidReader reads and switches, kept here (off at the
 * start), and the vibrator, which there is none of (taken as done). BOOL results, as the driver's bool marshals them.
 */
static int power;

int DSAPIGetRFPower(int *state)
{
    *state = power;
    return 1;
}

int DSAPISetRFPower(int on)
{
    power = on != 0;
    return 1;
}

int DSAPISetVibrator(int time)
{
    (void)time;
    return 1;
}
