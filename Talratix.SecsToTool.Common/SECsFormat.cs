using Talratix.SecsToTool.ComponentModel;

namespace Talratix.SecsToTool.Common
{
    /// <summary>
    /// SECS-II item formats. Each member that SECSFormats also has takes its value, so a model
    /// format converts by a cast; List, Binary and Boolean are other spellings of the same values.
    /// </summary>
    public enum SECsFormat
    {
        ASCII = SECSFormats.Ascii,
        BINARY = SECSFormats.Binary,
        BOOLEAN = SECSFormats.Boolean,
        F4 = SECSFormats.F4,
        F8 = SECSFormats.F8,
        I1 = SECSFormats.I1,
        I2 = SECSFormats.I2,
        I4 = SECSFormats.I4,
        I8 = SECSFormats.I8,
        LIST = SECSFormats.List,
        U1 = SECSFormats.U1,
        U2 = SECSFormats.U2,
        U4 = SECSFormats.U4,
        U8 = SECSFormats.U8,
        CHARACTER,
        UNKNOWN,
        List = LIST,
        Binary = BINARY,
        Boolean = BOOLEAN
    }
}
