/*
 * Java comparator that orders Android Size objects by their area.
 */
using System;
using Android.Util;
using Java.Lang;
using Java.Util;
using Size = Android.Util.Size;

namespace Belnenor.Android.General.CameraApi.Core
{
    public class CompareSizesByArea : Java.Lang.Object, IComparator
    {
        public int Compare(Java.Lang.Object lhs, Java.Lang.Object rhs)
        {
            if (lhs is Size && rhs is Size)
            {
                var lhsSize = (Size) lhs;
                var rhsSize = (Size) rhs;
                // Areas are computed as long so large sizes cannot overflow int, and Signum turns
                // the difference into -1, 0 or 1: 1920x1080 against 1280x720 gives 1.
                return Long.Signum((long) lhsSize.Height * lhsSize.Width -
                                   (long) rhsSize.Width * rhsSize.Height);
            }

            // Pairs that are not both Size compare as equal.
            return 0;
        }
    }
}
