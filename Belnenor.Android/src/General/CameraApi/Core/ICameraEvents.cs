/*
 * Two settable handler properties, one taking ExceptionArgs and one CameraArgs. Assigning one
 * replaces the handler it held before.
 */
using Belnenor.Android.General.CameraApi.EventArgs;
using System;

namespace Belnenor.Android.General.CameraApi.Core
{
    internal interface ICameraEvents
    {
        EventHandler<ExceptionArgs> ExceptionHandler { get; set; }
        EventHandler<CameraArgs> CameraEventHandler { get; set; }
    }
}
