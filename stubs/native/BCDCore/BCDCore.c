/* Stand-in for BCDCore.dll, the Honeywell Dolphin 5100 scan engine library: the two calls 117's driver makes
   itself (continuous mode, a symbology's transmit flags); no engine is attached, so they only keep the settings. */
static int continuous, flags[64];

void BcdSetContinuousMode(int on) { continuous = on; }

void BcdSetBarFlag(int barType, int param, int enable)
{
    if (barType >= 0 && barType < 64)
        flags[barType] = enable ? (flags[barType] | param) : (flags[barType] & ~param);
}
