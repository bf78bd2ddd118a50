// Stand-in for the COM interop of Windows' MultiLanguage library (mlang.dll), which has no
// COM to load here. It holds only what frmProgress.GuessCodePage calls, and hands the bytes
// to the UTF.Unknown package to detect their code page.
using System;
using System.Runtime.InteropServices;
using UtfUnknown;

namespace MultiLanguage
{
    // 判別された文字コードの候補
    public struct tagDetectEncodingInfo
    {
        public uint nCodePage;
    }

    public interface IMultiLanguage2
    {
        void DetectInputCodepage(uint dwFlag, uint dwPrefWinCodePage, ref sbyte pSrcStr, ref int pcSrcSize, ref tagDetectEncodingInfo lpEncoding, ref int pnScores);
    }

    public class CMultiLanguageClass : IMultiLanguage2
    {
        // pSrcStr から pcSrcSize バイトを判別し、候補を一つ lpEncoding に返す。判別できないときは候補なし（pnScores = 0）。
        public unsafe void DetectInputCodepage(uint dwFlag, uint dwPrefWinCodePage, ref sbyte pSrcStr, ref int pcSrcSize, ref tagDetectEncodingInfo lpEncoding, ref int pnScores)
        {
            byte[] data = new byte[pcSrcSize];
            fixed (sbyte* p = &pSrcStr)
            {
                Marshal.Copy((IntPtr)p, data, 0, pcSrcSize);
            }

            DetectionDetail detected = CharsetDetector.DetectFromBytes(data).Detected;
            if (detected == null || detected.Encoding == null)
            {
                pnScores = 0;
                return;
            }
            lpEncoding.nCodePage = (uint)detected.Encoding.CodePage;
            pnScores = 1;
        }
    }
}
