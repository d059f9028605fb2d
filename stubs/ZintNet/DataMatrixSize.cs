// Stand-in for ZintNet's DataMatrixSize enum. 131's DataMatrixGS1BarcodeCreator casts the index of its size list
// ("auto", "10x10" ... "144x144", then the rectangular "8x18" ... "26x64", rows x columns) to this enum, so the
// values follow that order; ZintNetLib reads the symbol's rows and columns back from the member's name. 061's
// DataMatrixSizeConverter calls the first member Auto: one member under both names.
namespace ZintNet
{
    public enum DataMatrixSize
    {
        AUTO, Auto = AUTO,
        DM10X10, DM12X12, DM14X14, DM16X16, DM18X18, DM20X20, DM22X22, DM24X24, DM26X26, DM32X32, DM36X36,
        DM40X40, DM44X44, DM48X48, DM52X52, DM64X64, DM72X72, DM80X80, DM88X88, DM96X96, DM104X104, DM120X120,
        DM132X132, DM144X144,
        DM8X18, DM8X32, DM12X26, DM12X36, DM16X36, DM16X48,
        DM8X48, DM8X64, DM12X64, DM16X64, DM24X48, DM24X64, DM26X40, DM26X48, DM26X64,
    }
}
