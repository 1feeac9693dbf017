using System;

namespace Obrotro.CMI.DWExtension.Controls.PropertyPages
{
    /// <summary>
    /// Provides .Net 3.5 like functional programming support
    /// </summary>
    public delegate TR Func<T0, TR>(T0 a0);
}
