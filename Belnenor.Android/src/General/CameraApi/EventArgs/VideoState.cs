namespace Belnenor.Android.General.CameraApi.EventArgs
{
    /// <summary>
    /// Enumeration of video processing states
    /// </summary>
    public enum VideoState
    {
        /// <summary>
        /// Start video recording
        /// </summary>
        StartRecording,

        /// <summary>
        /// Stop video recording
        /// </summary>
        StopRecording,
    }
}
