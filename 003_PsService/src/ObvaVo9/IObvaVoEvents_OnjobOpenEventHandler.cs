using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

#pragma warning disable

namespace ObvaVo9 {
    // This stub was generated from a typelibinfo.
    // ComTypes.TYPELIBATTR typelibAttr.guid: 60A9C20E-DE24-420D-B22E-C43286CC9AA6

    [Serializable()]
    [TypeIdentifier("60a9c20e-de24-420d-b22e-c43286cc9aa6", "ObvaVo9.IObvaVoEvents_OnJobOpenEventHandler")]
    public delegate void IObvaVoEvents_OnJobOpenEventHandler();
}
