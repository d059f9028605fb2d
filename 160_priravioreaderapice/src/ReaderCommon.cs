/*
 * Enums for the reader API; ModelType's order must match Reader.ModelNames, which GetModelType
 * indexes by enum value.
 */
namespace priravio.reader.api.ce
{
    public enum ModelType { NONE = 0, PRIRAVIO900MA, PRIRAVIO900EA, PRIRAVIO900F, PRIRAVIO900F2, MAX };
    public enum Algorithm { FIXEDQ, DYNAMICQ, DYNAMICQ_ADJUST, DYNAMICQ_THRESH, MAX };
    public enum CloseType { None, Close, FormClose, Timeout, FtpFileError, FtpSocketError };
    public enum ConnectionSetting
    {
        Type, Address, SubnetMask, Gateway, Port, LinkType, Baudrate,
    };
}
