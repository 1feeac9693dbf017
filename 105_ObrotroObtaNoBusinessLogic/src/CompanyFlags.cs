/*
 * Bit-flag enum for company options; it defines only None, with value zero.
 */
using System;

namespace Obrotro.ObtaNo.BusinessLogic {
    [Flags()]
    public enum CompanyFlags {
        None = 0x00000000
    }
}
