using System;
using System.Runtime.InteropServices;

namespace SRLibWrapper
{
    class Program
    {
        [DllImport("ImageProcessAlgWrapLib.dll")]
        private static extern IntPtr PIA_CreateURMAnalysisDataProcess();
        [DllImport("ImageProcessAlgWrapLib.dll")]
        private static extern void PIA_URMAnalysisDataProcess_Release(IntPtr handPtr);

        [DllImport("ImageProcessAlgWrapLib.dll")]
        private static extern void PIA_InitURMVectors(IntPtr handle, int width, int height, int packets);
        [DllImport("ImageProcessAlgWrapLib.dll")]
        private static unsafe extern void PIA_SetURMSrc(IntPtr handle, float* srcMat, float* srcMatdir, float* srcMatvel, float* srcMatangle);

        [DllImport("ImageProcessAlgWrapLib.dll")]
        private static unsafe extern bool PIA_URMGetLastResult(IntPtr handle, double* dstMat, double* dstMatdir, double* dstMatvel, double* dstMatangle);

        [DllImport("ImageProcessAlgWrapLib.dll")]
        private static extern bool PIA_URMGetLastResultFromPackets(IntPtr handPtr, IntPtr srcMats, IntPtr srcMatdirs, IntPtr srcMatvels, IntPtr srcMatangles,
        int packets, int srcwidth, int srcheight, IntPtr dstMat, IntPtr dstMatdir, IntPtr dstMatvel, IntPtr dstMatangle);

        public static string[] SplitStringByDelimiter(string input, char delimiter, int count)
        {
            string[]sliptList = input.Split(delimiter);

            if (sliptList.Length <= count)
            {
                return sliptList;
            }

            string[] result = new string[count];
            Array.Copy(sliptList, result, count - 1);
            result[count - 1] = string.Join(delimiter.ToString(), sliptList, count - 1, sliptList.Length- count + 1);

            return result;
        }
    }
}
