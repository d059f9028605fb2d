/*
 * Numbers EAN-128 application indicators so that most members hold the indicator times 8, which
 * leaves the low three bits for a suffix marker equal to AIx (1) or AIy (2).
 */
namespace Alnotor.Warehouse
{
    /// <summary>
    /// Application Indicators, represent EAN128 fields.
    /// </summary>
    public enum Ean128AI
    {
        None = 0,
        AIx = 1,
        AIy = 2,

        AI00 = 1 * 8,

        AI01 = 4 * 16 + 1 * 8,

        AI02 = 2 * 8,
        /// <summary>
        /// C# enum initializers may refer to a member declared further down, such as AI10 here.
        /// </summary>
        AI11 = AI10 + 8,

        AI13 = AI10 + 3 * 8,
        AI30 = AI10 + 20 * 8,
        AI37 = AI30 + 7 * 8,

        AI10 = 8 * 10,
        AI15 = 15 * 8,
        AI17 = 17 * 8,
        AI20 = 20 * 8,

        AI21 = 21 * 8,

        AI23x = 23 * 8 + 1,

        AI240 = 240 * 8,
        AI250 = 250 * 8,

        /// <summary>
        /// 310 * 8 + 2 gives 2482, and each later y member adds 8 per step, so AI311y is 2490.
        /// </summary>
        AI310y = 310 * 8 + 2,
        AI320y = AI310y + 10 * 8,
        AI330y = AI310y + 20 * 8,
        AI311y = AI310y + 8,

        AI390y = 390 * 8 + 2,
        AI391y = AI390y + 8,
        AI392y = AI390y + 2 * 8,
        AI393y = AI390y + 3 * 8,

        AI8006 = 8006 * 8,
        AI90 = 90 * 8,

        AI91 = AI90 + 8,
        AI92 = 92,
        AI93 = 93,
        AI94 = 94,
        AI95 = 95,
        AI96 = 96,
        AI97 = 97,
        AI98 = 98,
        AI99 = 99
    }
}
