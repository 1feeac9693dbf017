/*
 * Two user kinds; Normal is zero, so an unset UserType field reads as Normal.
 */
using System;
using Obrotro.CpsSdk;
using Obrotro.MfcomClient.WrapperTypes;

namespace Obrotro.CMI.PSE.Cmo.User
{
    /// <summary>
    /// User Type
    /// </summary>
    public enum UserType : int
    {
        Normal                  = 0,
        AnonymousUsers          = 1,
    } 
}
