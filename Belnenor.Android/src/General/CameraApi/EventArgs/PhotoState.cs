namespace Belnenor.Android.General.CameraApi.EventArgs
{
    /// <summary>
    /// Enumeration of states for the action on the photo
    /// </summary>
    public enum PhotoState
    {
        /// <summary>
        /// The photo made
        /// </summary>
        Taked
    }
}
