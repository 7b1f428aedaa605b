/*
 * Reads rows of float maps from a text file, feeds each row into a native analysis object and
 * prints that object's last result. Main creates the native handle and initializes it with a
 * width, a height and a packet count taken from the arguments. It then passes each line's four
 * maps to PIA_SetURMSrc and asks PIA_URMGetLastResult to fill four width-by-height double buffers.
 * Every native call shares the one handle, which is released at the end. SplitStringByDelimiter
 * limits a line to four ';'-separated maps.
 */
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

        static unsafe void Main(string[] args)
        {
            // The arguments come in this order: width, height, packet count, then the input file
            // path.
            int width = int.Parse(args[0]), height = int.Parse(args[1]);
            IntPtr handle = PIA_CreateURMAnalysisDataProcess();
            PIA_InitURMVectors(handle, width, height, int.Parse(args[2]));
            foreach (string line in System.IO.File.ReadLines(args[3]))
            {
                // Each line holds four ';'-separated lists of comma-separated floats, so
                // "1,2;3;4;5" gives maps of 2, 1, 1 and 1 values.
                float[][] maps = Array.ConvertAll(SplitStringByDelimiter(line, ';', 4), map => Array.ConvertAll(map.Split(','), float.Parse));
                // Pinning stops the arrays from moving while the native call reads them through
                // these pointers.
                fixed (float* density = maps[0], direction = maps[1], velocity = maps[2], angle = maps[3])
                {
                    PIA_SetURMSrc(handle, density, direction, velocity, angle);
                }
            }
            // There are four output maps, each sized width * height to match the dimensions passed
            // to PIA_InitURMVectors.
            double[][] results = Array.ConvertAll(new int[4], _ => new double[width * height]);
            fixed (double* density = results[0], direction = results[1], velocity = results[2], angle = results[3])
            {
                Console.WriteLine(PIA_URMGetLastResult(handle, density, direction, velocity, angle)
                    ? string.Join("\n", Array.ConvertAll(results, map => string.Join(",", map)))
                    : "No result: fewer packets than PACKETS");
            }
            PIA_URMAnalysisDataProcess_Release(handle);
        }

        public static string[] SplitStringByDelimiter(string input, char delimiter, int count)
        {
            string[]splitList = input.Split(delimiter);

            if (splitList.Length <= count)
            {
                return splitList;
            }

            string[] result = new string[count];
            Array.Copy(splitList, result, count - 1);
            // The parts from the last kept index onward are joined back with the delimiter, so
            // "a;b;c;d;e" with count 4 gives a, b, c and "d;e".
            result[count - 1] = string.Join(delimiter.ToString(), splitList, count - 1, splitList.Length- count + 1);

            return result;
        }
    }
}
