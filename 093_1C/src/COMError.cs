/// <summary>
/// Groups named COM result codes as unsigned integer constants.
/// </summary>
class COMError
{
    public const uint E_UNEXPECTED = 0x8000FFFF;
    public const uint E_POINTER = 0x80004003;
    public const uint E_FAIL = 0x80004005;
    
    public const uint S_FALSE = 1;
    public const uint S_OK = 0;
}
