/*
 * Picks an index into a list of camera sizes by how close an entry is to a target, and returns -1
 * for a null or empty list.
 */
using System;
using System.Collections.Generic;

namespace Belnenor.Android.General.CameraApi.Core
{
    public static class CameraSizeHelper
    {
        private const int PerfectWidth = 2048;
        private const float PerfectRatio = 0.75f;

        public static int SelectSizeIndex(List<CameraSize> sizes)
        {
            if (sizes == null || sizes.Count == 0)
            {
                return -1;
            }

            var index = 0;

            var entryIndex = 0;
            var difference = int.MaxValue;
            foreach (var entry in sizes)
            {
                // The width closest to 2048 wins; when distances are equal the earlier entry
                // stays, since only a strictly smaller difference replaces it.
                var entryDifference = Math.Abs(entry.Width - PerfectWidth);
                if (entryDifference < difference)
                {
                    difference = entryDifference;
                    index = entryIndex;
                }

                entryIndex++;
            }

            return index;
        }

        public static int SelectSizeIndex(List<CameraSize> sizes, int preferedHeight)
        {
            if (sizes == null || sizes.Count == 0)
            {
                return -1;
            }

            var index = 0;

            var entryIndex = 0;
            var difference = int.MaxValue;
            var minRatioDifference = float.MaxValue;
            foreach (var entry in sizes)
            {
                var entryDifference = Math.Abs(entry.Height - preferedHeight);
                // A strictly closer height takes the index and records how far its height-to-width
                // ratio is from 0.75.
                if (entryDifference < difference)
                {
                    difference = entryDifference;
                    index = entryIndex;
                    minRatioDifference = Math.Abs(PerfectRatio - (float)entry.Height / entry.Width);
                }

                // Among equally close heights, a ratio nearer 0.75 (4:3) wins: for target 720,
                // 1280x720 (ratio 0.5625) is taken first and 960x720 (ratio 0.75) then replaces
                // it. Right after a replacement this test cannot pass.
                if (entryDifference == difference && Math.Abs(PerfectRatio - (float)entry.Height / entry.Width) < minRatioDifference)
                {
                    index = entryIndex;
                    minRatioDifference = Math.Abs(PerfectRatio - (float)entry.Height / entry.Width);
                }

                entryIndex++;
            }

            return index;
        }
    }
}
